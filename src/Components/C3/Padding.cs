/*
 * Chart padding. Each side is optional and gets two decimals, and a padding object with no sides
 * set yields an empty block.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class Padding : PropertyObject
    {
        public decimal? Left { get; init; }
        public decimal? Top { get; init; }
        public decimal? Right { get; init; }
        public decimal? Bottom { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            // For example, a Left of 10 is written as left: 10.00.
            if (Left.HasValue) yield return DecimalProp("left", Left.Value);
            if (Top.HasValue) yield return DecimalProp("top", Top.Value);
            if (Right.HasValue) yield return DecimalProp("right", Right.Value);
            if (Bottom.HasValue) yield return DecimalProp("bottom", Bottom.Value);
        }
    }
}
