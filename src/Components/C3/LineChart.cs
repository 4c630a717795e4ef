/*
 * Line chart with type line. Chart writes no type-specific block for it, so GetProperties yields
 * nothing.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class LineChart : Chart
    {
        /// <summary>
        /// Unlike the arc charts, it passes zoom, axis, grid, point and line settings through.
        /// </summary>
        public LineChart(Column[] columns, Size size = null, Padding padding = null, Legend legend = null, Tooltip tooltip = null, Zoom zoom = null, Axis axis = null, Grid grid = null, PointSettings pointSettings = null, LineSettings lineSettings = null) : base(columns, size, padding, legend, tooltip, zoom, axis, grid, pointSettings, lineSettings)
        {
        }

        public override string Type => "line";

        public override IEnumerable<string> GetProperties()
        {
            yield break;
        }
    }
}
