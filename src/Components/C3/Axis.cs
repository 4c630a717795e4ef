/*
 * Groups a chart's axis settings: an optional rotated flag and up to three axis objects.
 * GetProperties yields them in the fixed order rotated, x, y, y2, each only when set, with the
 * axes nested through PropertyProp.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3;

public class Axis : PropertyObject
{
    public bool? Rotated { get; init; }
    public AxisX XAxis { get; init; }
    public AxisY YAxis { get; init; }
    public AxisY2 Y2Axis { get; init; }

    public override IEnumerable<string> GetProperties()
    {
        if (Rotated.HasValue)
            yield return BoolProp("rotated", Rotated.Value);
        if (XAxis != null)
            yield return PropertyProp("x", XAxis);
        if (YAxis != null)
            yield return PropertyProp("y", YAxis);
        if (Y2Axis != null)
            yield return PropertyProp("y2", Y2Axis);
    }
}
