/*
 * Describes the y2 axis options and a y axis that shares them. AxisY2 yields the BaseAxis options
 * first, then inverted, center, default range, inner, padding and tick, each only when set. AxisY
 * inherits all of that unchanged, and GetProperties never writes its own Type property.
 */
using System;
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3;

public class AxisY2 : BaseAxis
{
    public bool? Inverted { get; init; }
    public decimal? Center { get; init; }
    public (decimal min, decimal max)? Default { get; init; }
    /// <summary>
    /// Show ticks inside and inner side of ticks
    /// </summary>
    public bool? Inner { get; init; }
    public AxisPaddingY Padding { get; init; }
    public TickY2 Tick { get; init; }

    public override IEnumerable<string> GetProperties()
    {
        foreach (var p in base.GetProperties()) yield return p;
        if (Inverted.HasValue)
            yield return BoolProp("inverted", Inverted.Value);
        if (Center.HasValue)
            yield return DecimalProp("center", Center.Value);
        // The default range uses two decimals in the invariant culture; for example, (0, 100)
        // gives default: [0.00, 100.00].
        if (Default.HasValue)
            yield return FormattableString.Invariant($"default: [{Default.Value.min:F2}, {Default.Value.max:F2}]");
        if (Inner.HasValue)
            yield return BoolProp("inner", Inner.Value);
        if (Padding != null)
            yield return PropertyProp("padding", Padding);
        if (Tick != null)
            yield return PropertyProp("tick", Tick);
    }

}

public class AxisY : AxisY2
{
    /// <summary>
    /// Hides no emitted option; this property has no setter and GetProperties never reads it.
    /// </summary>
    public new string Type { get; }

    public override IEnumerable<string> GetProperties()
    {
        foreach (var p in base.GetProperties()) yield return p;
    }
}
