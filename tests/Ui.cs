using ALBELOR.MQ;

namespace ALBELOR.MUI.Tests;

/// <summary>Pages for the tests: the library's styles are registered first, as an application does.</summary>
public static class Ui
{
    static Ui() => _ = new AppStyles("light");

    public static Renderer Page(Func<VNode?> root) => new(root);

    public static bool HasClass(this RenderedNode node, string className) => node.Node.Style?.CSSName?.Split(' ').Contains(className) == true;

    public static bool Any(this Renderer page, string className) => page.Nodes.Any(n => n.HasClass(className));

    public static RenderedNode ByClass(this Renderer page, string className) => page.Nodes.First(n => n.HasClass(className));

    /// <summary>The icon: the &lt;i&gt; element of that Font Awesome class, inside its wrapper.</summary>
    public static RenderedNode Icon(this Renderer page, string icon) => page.Nodes.First(n => n.Node.Text?.Contains($"class=\"{icon} ") == true);

    public static RenderedNode Last(this Renderer page, string text) => page.Nodes.Last(n => n.Node.Text == text);
}

/// <summary>A command that runs the given action; throwing means failing.</summary>
public class Command(Action run) : ICommand
{
    public void Execute() => run();
}
