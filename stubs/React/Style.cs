// Stand-in for the framework's ALBELOR.UI.React.Style: a CSS class (one or more class names) with
// optional declarations made through Style.Create. Written from the library's call sites.
using System.Collections;
using System.Globalization;
using System.Text;

namespace ALBELOR.UI.React;

public class Style
{
    private readonly string[] ClassNames;

    /// <summary>Declarations of a Style.Create style, and nested (selector, declarations) blocks.</summary>
    internal List<KeyValuePair<string, string>> Declarations { get; } = new();
    internal List<KeyValuePair<string, Style>> Nested { get; } = new();

    public Style(string className) => ClassNames = [className];

    private Style(string[] classNames) => ClassNames = classNames;

    internal string? Name { get; set; }

    /// <summary>The rules defined with this style as their selector; the last one is mixed in.</summary>
    internal List<CSS.Rule> Definitions { get; } = new();

    /// <summary>The class attribute value: every class name, separated by spaces.</summary>
    public string? CSSName => Names.Length == 0 ? null : string.Join(' ', Names);

    public string? Selector => Names.Length == 0 ? null : "." + string.Join('.', Names);

    private string[] Names => Name != null ? [Name] : ClassNames;

    /// <summary>
    /// Takes an anonymous object or an IDictionary&lt;string, object&gt;: camelCase names become CSS
    /// properties, numbers become px, and a key holding an object is a nested selector.
    /// </summary>
    public static Style Create(object definition)
    {
        var style = new Style(Array.Empty<string>());
        style.Add(definition);
        return style;
    }

    private void Add(object definition)
    {
        IEnumerable<KeyValuePair<string, object?>> entries = definition is IDictionary dictionary
            ? dictionary.Keys.Cast<object>().Select(k => new KeyValuePair<string, object?>(k.ToString()!, dictionary[k]))
            : definition.GetType().GetProperties().Select(p => new KeyValuePair<string, object?>(p.Name, p.GetValue(definition)));

        foreach (var (key, value) in entries)
        {
            switch (value)
            {
                case null:
                    break;
                case string s:
                    Declarations.Add(new(ToCssName(key), s));
                    break;
                case int or long or decimal or double or float:
                    Declarations.Add(new(ToCssName(key), Convert.ToString(value, CultureInfo.InvariantCulture) + "px"));
                    break;
                default:
                    Nested.Add(new(key, Create(value)));
                    break;
            }
        }
    }

    internal static string ToCssName(string name)
    {
        var builder = new StringBuilder();
        foreach (var c in name)
        {
            if (char.IsUpper(c))
                builder.Append('-').Append(char.ToLowerInvariant(c));
            else
                builder.Append(c);
        }
        return builder.ToString();
    }

    public static Style Combine(Style a, Style b)
    {
        var style = new Style(Array.Empty<string>());
        style.Declarations.AddRange(a.Declarations.Concat(b.Declarations));
        style.Nested.AddRange(a.Nested.Concat(b.Nested));
        return style;
    }

    /// <summary>Joins the class lists; a null side gives the other side.</summary>
    public static Style? operator &(Style? a, Style? b)
    {
        if (a is null) return b;
        if (b is null) return a;
        return new Style(a.Names.Concat(b.Names).Distinct().ToArray());
    }

    /// <summary>The CSS text of a Style.Create style, or an empty string for a plain class.</summary>
    internal string ToCss()
    {
        var builder = new StringBuilder();
        void Write(string selector, Style style)
        {
            if (style.Declarations.Count > 0)
                builder.Append(selector).Append(" { ").Append(string.Concat(style.Declarations.Select(d => $"{d.Key}: {d.Value}; "))).Append("}\n");
            foreach (var (nestedSelector, nested) in style.Nested)
                Write(nestedSelector.Contains('&') ? nestedSelector.Replace("&", selector) : selector + " " + nestedSelector, nested);
        }
        if (Selector != null)
            Write(Selector, this);
        return builder.ToString();
    }

    public override string ToString() => CSSName ?? string.Empty;
}
