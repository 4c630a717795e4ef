/*
 * Base for every options object. Subclasses yield name: value fragments through GetProperties and
 * use the helpers here to format values as JavaScript literals. ToPropertyString joins the
 * fragments, and PropertyProp nests a child object's fragments in braces.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALBELOR.MUI.Components.C3
{
    public abstract class PropertyObject
    {
        const string TRUE = "true";
        const string FALSE = "false";

        public abstract IEnumerable<string> GetProperties();

        protected string BoolProp(string name, bool b)
        {
            return name + ": " + (b ? TRUE : FALSE);
        }

        protected string DecimalProp(string name, decimal d)
        {
            // The value always gets two decimals in the invariant culture, so 12.5 becomes 12.50
            // whatever the locale.
            return FormattableString.Invariant($"{name}: {d:F2}");
        }

        protected string IntProp(string name, int i)
        {
            return FormattableString.Invariant($"{name}: {i}");
        }

        protected string StringProp(string name, string s)
        {
            // Produces a single-quoted literal in which HTML-sensitive characters are written as
            // unicode escapes.
            return name + ": " + JsonConvert.ToString(s, '\'', StringEscapeHandling.EscapeHtml);
        }

        protected string ObjectProp(string name, object obj)
        {
            if (obj is string text)
                return name + ": " + JsonConvert.ToString(text, '\'', StringEscapeHandling.EscapeHtml);
            else
                return name + ": " + FormattableString.Invariant($"{obj}");
        }

        protected string FuncProp(string name, string s)
        {
            // The value is inserted raw, so it must already be valid JavaScript.
            return name + ": " + s;
        }

        protected string PropertyProp(string name, PropertyObject o, bool linebreak = false)
        {
            return name + ": { " + ToPropertyString(o.GetProperties(), linebreak) + " }";
        }

        protected string ToPropertyString(IEnumerable<string> properties, bool linebreak = false)
        {
            return string.Join(linebreak ? ",\n" : ",", properties);
        }
    }
}
