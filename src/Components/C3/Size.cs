/*
 * Chart size. Width and height are each optional and get two decimals, so a height of 240 is
 * written as height: 240.00.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class Size : PropertyObject
    {
        public decimal? Width { get; init; }
        public decimal? Height { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            if (Width.HasValue) yield return DecimalProp( "width", Width.Value);
            if (Height.HasValue) yield return DecimalProp("height", Height.Value);
        }
    }
}
