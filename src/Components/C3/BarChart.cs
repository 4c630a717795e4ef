/*
 * Bar chart options. The chart type is fixed to bar, and the optional width and zero-based flag
 * form the bar block that Chart places in its output.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class BarChart : Chart
    {
        public BarChart(Column[] columns, Size size = null, Padding padding = null, Legend legend = null,
            Tooltip tooltip = null, Zoom zoom = null, Axis axis = null, Grid grid = null, PointSettings pointSettings = null,
            LineSettings lineSettings = null, decimal? width = null, bool? zerobased = null) 
            : base(columns, size, padding, legend, tooltip, zoom, axis, grid, pointSettings, lineSettings)
        {
            Width = width;
            Zerobased = zerobased;
        }

        public override string Type => "bar";
        public decimal? Width { get; }
        public bool? Zerobased { get; }

        /// <summary>
        /// Only set values are emitted, and decimals get two fixed places, so a width of 0.5 is
        /// written as width: 0.50.
        /// </summary>
        public override IEnumerable<string> GetProperties()
        {
            if (Width.HasValue) yield return DecimalProp("width", Width.Value);
            if (Zerobased.HasValue) yield return BoolProp("zerobased", Zerobased.Value);
        }
    }
}
