/*
 * Builds the grid block. Grid nests optional x and y sections, which share BaseGrid's show flag
 * and its list of reference lines. Each GridLine becomes one object literal inside that list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ALBELOR.MUI.Components.C3
{
    public class Grid : PropertyObject
    {
        public Grid(GridX xGrid = null, GridY yGrid = null)
        {
            XGrid = xGrid;
            YGrid = yGrid;
        }

        public GridX XGrid { get; }
        public GridY YGrid { get; }

        public override IEnumerable<string> GetProperties()
        {
            if (XGrid != null) yield return PropertyProp("x", XGrid);
            if (YGrid != null) yield return PropertyProp("y", YGrid);
        }
    }

    public class GridX : BaseGrid
    {
        public GridX(bool? show = null, GridLine[] lines = null) : base(show, lines)
        {
        }
    }

    public class GridY : BaseGrid
    {
        public GridY(bool? show = null, GridLine[] lines = null) : base(show, lines)
        {
        }
    }

    public abstract class BaseGrid : PropertyObject
    {
        protected BaseGrid(bool? show, GridLine[] lines)
        {
            Show = show;
            Lines = lines;
        }

        public bool? Show { get; }

        public GridLine[] Lines { get; }

        /// <summary>
        /// A null Lines omits the entry, while an empty array still emits lines: [].
        /// </summary>
        public override IEnumerable<string> GetProperties()
        {
            if (Show.HasValue) yield return BoolProp("show", Show.Value);
            // Lines are joined with plain commas. A GridLine with Value 5 and Text "Max" gives
            // lines: [{value: 5,text: 'Max'}].
            if (Lines != null) yield return "lines: [" + ToPropertyString(Lines.Select(l => "{" + ToPropertyString(l.GetProperties(), linebreak: false) + "}")) + "]";
        }
    }

    public class GridLine : PropertyObject
    {
        public object Value { get; init; }
        public string Text { get; init; }
        public Positions? Position { get; init; }
        public string Class { get; init; }

        public override IEnumerable<string> GetProperties()
        {
            // String values are quoted and escaped. Other values are written unquoted in the
            // invariant culture, so 2.5m becomes 2.5.
            if (Value != null) yield return ObjectProp("value", Value);
            if (Text != null) yield return StringProp("text", Text);
            // The enum member name is used as it stands, giving 'start', 'middle' or 'end'.
            if (Position.HasValue) yield return StringProp("position", Position.Value.ToString());
            if (Class != null) yield return StringProp("class", Class);
        }

        public enum Positions { start, middle, end }
    }
}
