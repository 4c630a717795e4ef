/*
 * Point options. Show and radius map directly, while the focus-expand settings and the select
 * radius are wrapped in nested focus and select objects.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class PointSettings : PropertyObject
    {
        public bool? Show { get; init; }
        public decimal? Radius { get; init; }
        public ExpandableRadius FocusExpand { get; init; }
        public decimal? SelectRadius { get; init; }
        
        // r, focus.expand, select.r

        public override IEnumerable<string> GetProperties()
        {
            if(Show.HasValue) yield return BoolProp("show", Show.Value);
            if(Radius.HasValue ) yield return DecimalProp("r", Radius.Value);
            // With Enabled true and Radius 4, this yields focus: {expand: { enabled: true,r: 4.00
            // }}.
            if (FocusExpand != null) yield return "focus: {" + PropertyProp("expand", FocusExpand) + "}";
            // A select radius of 6 gives select: {r: 6.00}.
            if (SelectRadius.HasValue) yield return "select: {" + DecimalProp("r", SelectRadius.Value) + "}";
        }
    }

    public class ExpandableRadius: PropertyObject
    {
        /// <summary>
        /// Both values are optional, and an instance with neither set produces expand: {  }.
        /// </summary>
        public ExpandableRadius(bool? enabled = null, decimal? radius = null)
        {
            Enabled = enabled;
            Radius = radius;
        }

        public bool? Enabled { get; }
        public decimal? Radius { get; }

        public override IEnumerable<string> GetProperties()
        {
            if (Enabled.HasValue) yield return BoolProp("enabled", Enabled.Value);
            if (Radius.HasValue) yield return DecimalProp("r", Radius.Value);
        }
    }
}
