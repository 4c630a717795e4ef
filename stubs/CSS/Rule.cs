// Stand-in for the framework's ALBELOR.CSS rule language: declarations, units, nested rules, mixins
// and media queries, written out as plain CSS text. Written from the library's call sites.
using System.Globalization;
using System.Reflection;
using System.Text;
using ALBELOR.UI.React;

namespace ALBELOR.CSS;

public class Declaration(string property, string value)
{
    public string Property { get; } = property;
    public string Value { get; } = value;

    public override string ToString() => $"{Property}: {Value};";
}

/// <summary>A length such as 0.25em; sums and differences keep the unit.</summary>
public readonly struct Unit(decimal value, string unit)
{
    private readonly decimal Value = value;
    private readonly string Name = unit;

    public static Unit Em(decimal value) => new(value, "em");

    public static Unit operator +(Unit a, Unit b) => new(a.Value + b.Value, a.Name);
    public static Unit operator -(Unit a, Unit b) => new(a.Value - b.Value, a.Name);
    public static Unit operator -(Unit a) => new(-a.Value, a.Name);
    public static Unit operator /(Unit a, int b) => new(a.Value / b, a.Name);
    public static Unit operator *(int a, Unit b) => new(a * b.Value, b.Name);

    public static implicit operator string(Unit unit) => unit.ToString();

    public override string ToString() => Value.ToString("0.############", CultureInfo.InvariantCulture) + Name;
}

[AttributeUsage(AttributeTargets.Field)]
public class NameAttribute(string name, bool flag) : Attribute
{
    public string Name { get; } = name;
    public bool Flag { get; } = flag;
}

/// <summary>
/// A CSS rule. Its items are declarations, nested rules and mixins: a Style or a rule without a
/// selector inside a rule adds its items to that rule. In a nested selector '&amp;' stands for the
/// parent selector; without it the nested selector is a descendant of the parent.
/// </summary>
public class Rule
{
    internal enum Kinds { Nested, And, Child, DirectChild, Media }

    private readonly object? SelectorSource;
    private readonly Kinds Kind;
    internal object[] Items { get; }

    public Rule(params object[] items) : this(null, Kinds.Nested, items) { }

    internal Rule(object? selector, Kinds kind, object[] items)
    {
        SelectorSource = selector;
        Kind = kind;
        Items = items;
        if (selector is Style style)
            style.Definitions.Add(this);
        if (kind == Kinds.Media)
        {
            // A rule inside a media query does not define its style's declarations elsewhere.
            foreach (var rule in items.OfType<Rule>())
                (rule.SelectorSource as Style)?.Definitions.Remove(rule);
        }
    }

    public string? Selector => SelectorSource switch
    {
        Style style => style.Selector,
        string text => text,
        _ => null
    };

    internal bool IsMixin => SelectorSource == null;

    public override string ToString()
    {
        var css = new StringBuilder();
        Write(css, null);
        return css.ToString();
    }

    private void Write(StringBuilder css, string? parent)
    {
        if (Kind == Kinds.Media)
        {
            css.Append("@media ").Append(SelectorSource).Append(" {\n");
            foreach (var rule in Items.OfType<Rule>())
                rule.Write(css, parent);
            css.Append("}\n");
            return;
        }

        var selector = Resolve(parent);
        var declarations = new List<Declaration>();
        var nested = new List<Rule>();
        Collect(Items, declarations, nested);

        if (selector != null && declarations.Count > 0)
            css.Append(selector).Append(" { ").AppendJoin(" ", declarations).Append(" }\n");

        foreach (var rule in nested)
            rule.Write(css, selector);
    }

    private static void Collect(IEnumerable<object> items, List<Declaration> declarations, List<Rule> nested)
    {
        foreach (var item in items)
        {
            switch (item)
            {
                case Declaration declaration:
                    declarations.Add(declaration);
                    break;
                case Rule { IsMixin: true } mixin:
                    Collect(mixin.Items, declarations, nested);
                    break;
                case Rule rule:
                    nested.Add(rule);
                    break;
                case IEnumerable<Rule> rules:
                    nested.AddRange(rules);
                    break;
                case Style style:
                    declarations.AddRange(style.Declarations.Select(d => new Declaration(d.Key, d.Value)));
                    if (style.Definitions.LastOrDefault() is { } definition)
                        Collect(definition.Items, declarations, nested);
                    break;
            }
        }
    }

    private string? Resolve(string? parent)
    {
        var own = Selector;
        if (own == null)
            return parent;
        if (Kind == Kinds.DirectChild)
            own = "> " + own;
        if (parent == null)
            return own.Replace("&", "").Trim();

        return string.Join(", ",
            from p in SplitSelectors(parent)
            from o in SplitSelectors(own)
            select Kind switch
            {
                Kinds.And => p + o,
                Kinds.Nested when o.Contains('&') => o.Replace("&", p),
                _ => p + " " + o
            });
    }

    /// <summary>Splits a selector list on its top-level commas.</summary>
    private static IEnumerable<string> SplitSelectors(string selectors)
    {
        int depth = 0, start = 0;
        for (int i = 0; i < selectors.Length; i++)
        {
            if (selectors[i] == '(') depth++;
            else if (selectors[i] == ')') depth--;
            else if (selectors[i] == ',' && depth == 0)
            {
                yield return selectors[start..i].Trim();
                start = i + 1;
            }
        }
        yield return selectors[start..].Trim();
    }
}

public static partial class DOM
{
    public static Rule Def(Style selector, params object[] items) => new(selector, Rule.Kinds.Nested, items);
    public static Rule Def(string selector, params object[] items) => new(selector, Rule.Kinds.Nested, items);
    public static Rule Def(params object[] items) => new(null, Rule.Kinds.Nested, items);
    public static Rule AndDef(Style selector, params object[] items) => new(selector, Rule.Kinds.And, items);
    public static Rule AndDef(string selector, params object[] items) => new(selector, Rule.Kinds.And, items);
    public static Rule ChildDef(string selector, params object[] items) => new(selector, Rule.Kinds.Child, items);
    public static Rule DirectChildDef(Style selector, params object[] items) => new(selector, Rule.Kinds.DirectChild, items);
    public static Rule[] RuleSet(params Rule[] rules) => rules;
    public static Rule MediaQuery(string query, params Rule[] rules) => new(query, Rule.Kinds.Media, rules);

    /// <summary>
    /// The Rule and Rule[] properties that the object's own type declares, in declaration order,
    /// leaving out rules without a selector (mixins).
    /// </summary>
    public static IEnumerable<Rule> GetRulesOfType(object o) => o.GetType()
        .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
        .Where(p => p.PropertyType == typeof(Rule) || p.PropertyType == typeof(Rule[]))
        .OrderBy(p => p.MetadataToken)
        .SelectMany(p => p.GetValue(o) switch
        {
            Rule rule => [rule],
            Rule[] rules => rules,
            _ => Array.Empty<Rule>()
        })
        .Where(r => !r.IsMixin)
        .ToArray();
}
