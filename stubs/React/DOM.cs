// Stand-in for the framework's ALBELOR.UI.React.DOM: element factories and style registration.
// Written from the library's call sites.
using System.Reflection;
using ALBELOR.CSS;

namespace ALBELOR.UI.React;

public static class DOM
{
    public static class styles
    {
        public static Style FlexDisplay = Named("FlexDisplay", Style.Create(new { display = "flex" }));
        public static Style GridDisplay = Named("GridDisplay", Style.Create(new { display = "grid" }));
    }

    private static readonly List<Style> CreatedStyles = new();
    private static readonly HashSet<string> UsedNames = new();

    private static Style Named(string name, Style style)
    {
        lock (UsedNames)
        {
            UsedNames.Add(name);
            style.Name = name;
            CreatedStyles.Add(style);
        }
        return style;
    }

    /// <summary>
    /// Gives every static Style field of T a class name: the [Name] attribute's, else the field's
    /// own name, made unique with the type's name when another type took it. Null fields get a new
    /// Style. Styles made with Style.Create go into <see cref="RegisteredCss"/>.
    /// </summary>
    public static void RegisterStyles<T>(object? options)
    {
        lock (UsedNames)
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Style)))
            {
                var style = (Style?)field.GetValue(null);
                if (style?.CSSName != null)
                    continue;

                var name = field.GetCustomAttribute<NameAttribute>()?.Name ?? field.Name;
                if (UsedNames.Contains(name))
                    name = typeof(T).Name + "_" + name;
                UsedNames.Add(name);

                if (style == null)
                {
                    field.SetValue(null, new Style(name));
                }
                else
                {
                    style.Name = name;
                    CreatedStyles.Add(style);
                }
            }
        }
    }

    /// <summary>The CSS of every registered Style.Create style.</summary>
    public static string RegisteredCss
    {
        get
        {
            lock (UsedNames)
                return string.Concat(CreatedStyles.Select(s => s.ToCss()));
        }
    }

    public static VNode Text(string? text, Style? style = null, Action? onclick = null) => new(VNodeType.Text) { Text = text, Style = style, OnClick = onclick };
    public static VNode Text(string? text, Style? style, Func<CommandAction?> onclick) => new(VNodeType.Text) { Text = text, Style = style, OnClick = onclick };
    public static VNode FlowText(string? text, Style? style = null) => new(VNodeType.FlowText) { Text = text, Style = style };
    public static VNode Label(string? text, Style? style = null) => new(VNodeType.Label) { Text = text, Style = style };
    public static VNode Input(string? value, Action<string?>? setter, Style? style = null) => new(VNodeType.input) { Text = value, Setter = setter, Style = style };
    public static VNode RawCode(string html) => new(VNodeType.RawCode) { Text = html };

    public static VNode Fragment(IEnumerable<VNode?>? children) => WithChildren(new VNode(VNodeType.Fragment), children);
    public static VNode Fragment(params VNode?[]? children) => Fragment(children?.AsEnumerable());

    public static VNode Div(Style? style, Action? onclick, IEnumerable<VNode?>? children) => Element(VNodeType.Div, style, onclick, children);
    public static VNode Div(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode?>? children) => Element(VNodeType.Div, style, onclick, children);
    public static VNode Div(Style? style, Action? onclick, params VNode?[]? children) => Element(VNodeType.Div, style, onclick, children);
    public static VNode Div(Style? style, params VNode?[]? children) => Element(VNodeType.Div, style, null, children);
    public static VNode Div(IEnumerable<VNode?>? children) => Element(VNodeType.Div, null, null, children);

    public static VNode Row(Style? style, Action? onclick, IEnumerable<VNode?>? children) => Element(VNodeType.Row, style, onclick, children);
    public static VNode Row(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode?>? children) => Element(VNodeType.Row, style, onclick, children);
    public static VNode Row(Style? style, Action? onclick, params VNode?[]? children) => Element(VNodeType.Row, style, onclick, children);
    public static VNode Row(params VNode?[]? children) => Element(VNodeType.Row, null, null, children);

    public static VNode Col(Style? style, Action? onclick, IEnumerable<VNode?>? children) => Element(VNodeType.Col, style, onclick, children);
    public static VNode Col(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode?>? children) => Element(VNodeType.Col, style, onclick, children);
    public static VNode Col(Style? style, params VNode?[]? children) => Element(VNodeType.Col, style, null, children);

    private static VNode Element(VNodeType type, Style? style, object? onclick, IEnumerable<VNode?>? children)
        => WithChildren(new VNode(type) { Style = style, OnClick = onclick }, children);

    private static VNode WithChildren(VNode node, IEnumerable<VNode?>? children)
    {
        if (children != null)
            node.Children.AddRange(children);
        return node;
    }
}
