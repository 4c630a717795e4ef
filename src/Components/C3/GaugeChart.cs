/*
 * Gauge chart options. Like the donut chart, it drops zoom, axis, grid, point and line settings.
 * Its gauge block lists expand and label first, then min, max, units and width when they are set.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class GaugeChart : ArcChart
    {
        public GaugeChart(Column[] columns, Size size = null, Padding padding = null, Legend legend = null, Tooltip tooltip = null, bool? expand = null, Label label = null, decimal? min = null, decimal? max = null, string units = null, decimal? width = null) : base(columns, size, padding, legend, tooltip, null, null, null, null, null, expand, label)
        {
            Min = min;
            Max = max;
            Units = units;
            Width = width;
        }

        public override string Type => "gauge";

        public decimal? Min { get; }

        public decimal? Max { get; }

        public string Units { get; }

        public decimal? Width { get; } // Gauge width


        public override IEnumerable<string> GetProperties()
        {
            foreach (var prop in base.GetProperties())
                yield return prop;

            // Min and max get two decimals, so a max of 100 becomes max: 100.00. Units is quoted
            // and escaped.
            if (Min.HasValue) yield return DecimalProp("min", Min.Value);
            if (Max.HasValue) yield return DecimalProp("max", Max.Value);
            if (Units != null) yield return StringProp("units", Units);
            if (Width.HasValue) yield return DecimalProp("width", Width.Value);
        }
    }
}
