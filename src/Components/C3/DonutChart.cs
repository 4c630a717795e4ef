/*
 * Donut chart options. Zoom, axis, grid, point and line settings are passed as null, so those
 * blocks never appear. The donut block holds the base's expand and label entries, followed by
 * title and width.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class DonutChart : ArcChart
    {
        public DonutChart(Column[] columns, Size size = null, Padding padding = null, Legend legend = null,
            Tooltip tooltip = null, bool? expand = null, LabelWithThreshold label = null, string title = null,
            decimal? width = null) : base(columns, size, padding, legend, tooltip, null, null, null, null, null, expand, label)
        {
            Title = title;
            Width = width;
        }

        public override string Type => "donut";

        public string Title { get; }
        public decimal? Width { get; }

        public override IEnumerable<string> GetProperties()
        {
            foreach (var prop in base.GetProperties())
                yield return prop;

            // Title is written as a quoted, escaped string, and width gets two fixed decimals.
            if (Title != null) yield return StringProp("title", Title);
            if (Width.HasValue) yield return DecimalProp("width", Width.Value);
        }
    }
}
