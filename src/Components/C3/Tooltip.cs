/*
 * Tooltip options. Each of the three flags is emitted only when set, so a Tooltip with none set
 * becomes tooltip: {  }.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class Tooltip : PropertyObject
    {
        public bool? Show { get; init; }
        public bool? Grouped { get; init; }
        public bool? Horizontal { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            if (Show.HasValue) yield return BoolProp("show", Show.Value);
            if (Grouped.HasValue) yield return BoolProp("grouped", Grouped.Value);
            if (Horizontal.HasValue) yield return BoolProp("horizontal", Horizontal.Value);
        }
    }
}
