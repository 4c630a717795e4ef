/*
 * Legend options. Only the set properties are emitted, and an inset position can carry a nested
 * inset block whose anchor names are rewritten in hyphenated form.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class Legend : PropertyObject
    {
        public bool? Show { get; init; }
        public bool? Hide { get; init; }
        public Legend.Positions? Position { get; init; }
        public LegendInset Inset { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            if (Show.HasValue) yield return BoolProp("show", Show.Value);
            if (Hide.HasValue) yield return BoolProp("hide", Hide.Value);
            // This writes the enum member name, quoted: bottom, right or inset.
            if (Position.HasValue) yield return StringProp("position", Position.ToString());
            if (Inset != null) yield return PropertyProp("inset", Inset);
        }

        public enum Positions { bottom, right, inset }
    }

    public class LegendInset : PropertyObject
    {
        public Anchors? Anchor { get; init; }
        public decimal? X { get; init; }
        public decimal? Y { get; init; }
        public decimal? Steps { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            // Inserting hyphens turns topleft into top-left and bottomright into bottom-right.
            // Each member contains exactly one of the two words, so only one replacement applies.
            if (Anchor.HasValue) yield return StringProp("anchor",
                Anchor.Value.ToString()
                .Replace("bottom", "bottom-")
                .Replace("top", "top-"));

            if (X.HasValue) yield return DecimalProp("x", X.Value);
            if (Y.HasValue) yield return DecimalProp("y", Y.Value);
            // Steps is emitted under the key step, so a value of 3 becomes step: 3.00.
            if (Steps.HasValue) yield return DecimalProp("step", Steps.Value);
        }

        public enum Anchors { topleft, topright, bottomleft, bottomright }
    }
}
