/*
 * Configures a chart whose Type is "area": every shared setting goes to Chart, and one optional
 * zerobased flag is added.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3;

public class AreaChart : Chart
{
    public AreaChart(
        Column[] columns,
        Size size = null, Padding padding = null, Legend legend = null, Tooltip tooltip = null, Zoom zoom = null,
        Axis axis = null, Grid grid = null, PointSettings pointSettings = null, LineSettings lineSettings = null, bool? zerobased = null)
      : base(columns, size, padding, legend, tooltip, zoom, axis, grid, pointSettings, lineSettings)
    {
        Zerobased = zerobased;
    }

    public override string Type => "area";

    public bool? Zerobased { get; }
    /// <summary>
    /// Yields nothing when Zerobased is null, so the option is left out instead of being written as
    /// false.
    /// </summary>
    public override IEnumerable<string> GetProperties()
    {
        if (Zerobased.HasValue)
            yield return BoolProp("zerobased", Zerobased.Value);
    }
}
