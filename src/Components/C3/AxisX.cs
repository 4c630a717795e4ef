/*
 * Builds the configuration strings for a chart's x axis and for axis padding. AxisX yields the
 * shared BaseAxis options first and then its own, each only when set. AxisPaddingX and
 * AxisPaddingY hold optional left/right and top/bottom margins, which AxisX and AxisY2 nest under
 * a padding key. Decimal pairs are written with the invariant culture, so the output does not
 * depend on the server locale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ALBELOR.MUI.Components.C3;

public class AxisX : BaseAxis
{
    public AxisXType Type { get; init; }
    public bool? Localtime { get; init; }
    public string[] Categories { get; init; }
    public decimal? Height { get; init; }
    public (decimal min, decimal max)? Extent { get; init; }
    public AxisPaddingX Padding { get; init; }
    public TickX Tick { get; init; }

    public override IEnumerable<string> GetProperties()
    {
        foreach (var p in base.GetProperties()) yield return p;

        // Default is never written, so the chart keeps its own axis type; any other value is
        // written by its enum name in single quotes.
        if (Type != AxisXType.Default)
            yield return $"type: '{Type}'";
        if (Localtime.HasValue)
            yield return BoolProp("localtime", Localtime.Value);
        // Each category becomes a single-quoted JSON string with quotes and HTML-sensitive
        // characters escaped before the list is assembled.
        if (Categories != null)
            yield return "categories: [" + ToPropertyString(Categories.Select(c => JsonConvert.ToString(c, '\'', StringEscapeHandling.EscapeHtml)), false) + "]";
        if (Height.HasValue)
            yield return DecimalProp("height", Height.Value);
        // Both ends are written with two decimals in the invariant culture; for example, (1, 2.5)
        // becomes extent: [1.00, 2.50].
        if (Extent.HasValue)
            yield return FormattableString.Invariant($"extent: [{Extent.Value.min:F2}, {Extent.Value.max:F2}]");
        if (Padding != null)
            yield return PropertyProp("padding", Padding);
        if (Tick != null)
            yield return PropertyProp("tick", Tick);
    }
}

public class AxisPaddingX : PropertyObject
{
    public AxisPaddingX(decimal? left = null, decimal? right = null)
    {
        Left = left;
        Right = right;
    }

    public decimal? Left { get; }
    public decimal? Right { get; }

    public override IEnumerable<string> GetProperties()
    {
        if (Left.HasValue)
            yield return DecimalProp("left", Left.Value);
        if (Right.HasValue)
            yield return DecimalProp("right", Right.Value);
    }
}

public class AxisPaddingY : PropertyObject
{
    public AxisPaddingY(decimal? top = null, decimal? bottom = null)
    {
        Top = top;
        Bottom = bottom;
    }

    public decimal? Top { get; }
    public decimal? Bottom { get; }

    public override IEnumerable<string> GetProperties()
    {
        if (Top.HasValue)
            yield return DecimalProp("top", Top.Value);
        if (Bottom.HasValue)
            yield return DecimalProp("bottom", Bottom.Value);
    }
}
