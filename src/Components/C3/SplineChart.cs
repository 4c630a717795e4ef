/*
 * Spline chart with the same options as the line chart and type spline. Like the line chart, it
 * has no type-specific block, and GetProperties yields nothing.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    // same as LineChart
    public class SplineChart : Chart
    {
        public SplineChart(Column[] columns, Size size = null, Padding padding = null, Legend legend = null, Tooltip tooltip = null, Zoom zoom = null, Axis axis = null, Grid grid = null, PointSettings pointSettings = null, LineSettings lineSettings = null) : base(columns, size, padding, legend, tooltip, zoom, axis, grid, pointSettings, lineSettings)
        {
        }

        /// <summary>
        /// Written as type: 'spline' at the end of the data block.
        /// </summary>
        public override string Type => "spline";

        public override IEnumerable<string> GetProperties()
        {
            yield break;
        }
    }
}
