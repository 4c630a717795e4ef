/*
 * Shared base for the pie, donut and gauge charts. It keeps the expand flag and the label settings
 * and writes them as the first entries of the chart's type-specific block.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public abstract class ArcChart : Chart
    {
        protected ArcChart(Column[] columns, Size size, Padding padding, Legend legend, Tooltip tooltip, Zoom zoom, Axis axis, Grid grid, PointSettings pointSettings, LineSettings lineSettings, bool? expand, Label label) : base(columns, size, padding, legend, tooltip, zoom, axis, grid, pointSettings, lineSettings)
        {
            Expand = expand;
            Label = label;
        }

        public bool? Expand { get; }
        public Label Label { get; }

        /// <summary>
        /// Each entry is skipped when it is unset. Label becomes a nested object.
        /// </summary>
        public override IEnumerable<string> GetProperties()
        {
            if (Expand.HasValue) yield return BoolProp("expand", Expand.Value);
            if (Label != null) yield return PropertyProp("label", Label);
        }
    }
}
