/*
 * Zoom options. Each setting is written only when set, with the type written as its enum name and
 * the extent as a quoted string.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class Zoom : PropertyObject
    {
        public bool? Enabled { get; init; }
        public Types? Type { get; init; }
        public bool? Rescale { get; init; }
        public string Extent { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            if (Enabled.HasValue) yield return BoolProp("enabled", Enabled.Value);
            if (Type.HasValue) yield return StringProp("type", Type.Value.ToString());
            if (Rescale.HasValue) yield return BoolProp("rescale", Rescale.Value);
            // Extent is passed through as text, so [1, 10] is written as the string '[1, 10]'.
            if (Extent != null) yield return StringProp("extent", Extent);
        }

        public enum Types { scroll, drag }
    }
}
