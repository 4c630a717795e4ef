/*
 * X-axis tick options. The inherited TickY2 entries come first, followed by the x-only settings,
 * each emitted only when set.
 */
using System;
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class TickX : TickY2
    {
        public bool? Centered { get; init; }
        public bool? Culling { get; init; }
        public int? CullingMax { get; init; }
        public bool? Fit { get; init; }
        public decimal? Rotate { get; init; }
        public bool? MultiLine { get; init; }
        public int? MultiLineMax { get; init; }
        public string Width { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            foreach (var prop in base.GetProperties())
            {
                yield return prop;
            }

            if (Centered.HasValue) yield return BoolProp("centered", Centered.Value);
            // CullingMax takes over when it is set. Culling true with CullingMax 5 yields only
            // culling: { max: 5 }, and the plain flag is dropped.
            if (Culling.HasValue && !CullingMax.HasValue) yield return BoolProp("culling", Culling.Value);
            if (CullingMax.HasValue) yield return FormattableString.Invariant($"culling: {{ max: {CullingMax} }}");
            if (Fit.HasValue) yield return BoolProp("fit", Fit.Value);
            // Rotation gets two decimals, so 45 is written as rotate: 45.00.
            if (Rotate.HasValue) yield return DecimalProp("rotate", Rotate.Value);
            if (MultiLine.HasValue) yield return BoolProp("multiline", MultiLine.Value);
            if (MultiLineMax.HasValue) yield return IntProp("multilineMax", MultiLineMax.Value);
            // Width is a string, so it is emitted quoted and escaped.
            if (Width != null) yield return StringProp("width", Width);
        }
    }
}
