/*
 * Describes the tick options of a y or y2 axis. TickY2 yields format, outer, values and count,
 * each only when set. TickY adds two text properties that GetProperties never writes, so it emits
 * exactly what TickY2 does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Versioning;

namespace ALBELOR.MUI.Components.C3;

public class TickY2 : PropertyObject
{
    public string Format { get; init; }
    public bool? Outer { get; init; }
    public decimal[] Values { get; init; }
    public int? Count { get; init; }

    public override IEnumerable<string> GetProperties()
    {
        // The format text goes through FuncProp rather than StringProp, the helper this code uses
        // for plain text such as label text.
        if (Format != null)
            yield return FuncProp("format", Format);
        if (Outer.HasValue)
            yield return BoolProp("outer", Outer.Value);
        if (Values != null)
            yield return FormattableString.Invariant($"values: [{ToPropertyString(Values.Select(v => v.ToString("F2", CultureInfo.InvariantCulture)), false)}]");
        if (Count.HasValue)
            yield return IntProp("count", Count.Value);
    }
}

public class TickY : TickY2
{
    /// <summary>
    /// Using D3 - JS library Not supported in React
    /// </summary>
    public string TimeInterval { get; }
    /// <summary>
    /// Using D3 - external JS library Not supported in React
    /// </summary>
    public string TimeValue { get; }

    public override IEnumerable<string> GetProperties()
    {
        foreach (var p in base.GetProperties()) yield return p;
    }
}
