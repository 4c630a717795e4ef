// Stand-in for the framework's server (the host of ALBELOR.UI.React components): renders a root
// function to a node tree keeping each ComponentNode's state between renders, dispatches the user's
// clicks, typing and focus, and writes the tree as an HTML page. Used by the example and the tests.
using System.Net;
using System.Text;
using ALBELOR.Net;

namespace ALBELOR.UI.React;

/// <summary>A node of the rendered tree: components are replaced by what they rendered.</summary>
public class RenderedNode(VNode node, RenderedNode? parent, object id)
{
    public VNode Node { get; } = node;
    public RenderedNode? Parent { get; } = parent;
    public List<RenderedNode> Children { get; } = new();
    internal object Id { get; } = id;

    public IEnumerable<RenderedNode> DescendantsAndSelf() => Children.SelectMany(c => c.DescendantsAndSelf()).Prepend(this);

    public IEnumerable<RenderedNode> AncestorsAndSelf()
    {
        for (var n = this; n != null; n = n.Parent)
            yield return n;
    }

    /// <summary>An input is masked when it or a node around it was made a password field.</summary>
    public bool IsMasked => AncestorsAndSelf().Any(n => n.Node.IsPassword);

    /// <summary>The texts of this node and its descendants, in document order.</summary>
    public IEnumerable<string> Texts => DescendantsAndSelf().Where(n => n.Node.NodeType != VNodeType.input).Select(n => n.Node.Text).OfType<string>();
}

public class Renderer
{
    private record PathSegment(object? Parent, object Segment);

    private readonly Func<VNode?> Root;
    private readonly string Css;
    private Dictionary<object, object> States = new();
    private readonly List<JSFunc> RegisteredJS = new();
    private readonly List<(object Element, string Script)> SentScripts = new();

    public RenderedNode? Tree { get; private set; }

    /// <summary>The content that the last click's OnContent handed over.</summary>
    public IMimeContent? LastDownload { get; private set; }

    /// <summary>Every run-JS result sent so far on this page, in order.</summary>
    public IEnumerable<string> Scripts => SentScripts.Select(s => s.Script);

    /// <summary>Every JSFunc registered on this page, once each, in registration order.</summary>
    public IEnumerable<JSFunc> Libraries => RegisteredJS;

    public Renderer(Func<VNode?> root, string css = "")
    {
        Root = root;
        Css = css;
        Render();
    }

    public void Render()
    {
        var visited = new Dictionary<object, object>();
        Tree = Expand(Root(), null, "root", visited);
        States = visited;
    }

    /// <summary>A new page for the same states: the client's scripts are gone and resettable states reset.</summary>
    public void NewPage()
    {
        foreach (var state in States.Values.OfType<IResettableComponent>())
            state.Reset();
        SentScripts.Clear();
        RegisteredJS.Clear();
        Render();
    }

    private RenderedNode? Expand(VNode? node, RenderedNode? parent, object id, Dictionary<object, object> visited)
    {
        if (node == null)
            return null;

        var rendered = new RenderedNode(node, parent, id);
        if (node is IComponentNode component)
        {
            var stateID = new PathSegment(id, component.StateType);
            if (!visited.TryGetValue(stateID, out var state) && !States.TryGetValue(stateID, out state))
                state = Activator.CreateInstance(component.StateType)!;
            visited[stateID] = state;
            AddChild(rendered, component.Render(state), 0, visited);
            return rendered;
        }

        foreach (var js in node.RegisteredJS.Where(js => !RegisteredJS.Contains(js)))
            RegisteredJS.Add(js);

        if (node.RunJS?.Invoke() is { } script)
            SentScripts.Add((id, script));

        for (int i = 0; i < node.Children.Count; i++)
            AddChild(rendered, node.Children[i], i, visited);

        return rendered;
    }

    private void AddChild(RenderedNode parent, VNode? child, int position, Dictionary<object, object> visited)
    {
        if (Expand(child, parent, new PathSegment(parent.Id, child?.Key ?? position), visited) is { } rendered)
            parent.Children.Add(rendered);
    }

    #region Finding nodes

    public IEnumerable<RenderedNode> Nodes => Tree?.DescendantsAndSelf() ?? [];

    public RenderedNode? Find(Func<VNode, bool> predicate) => Nodes.FirstOrDefault(n => predicate(n.Node));

    /// <summary>The first node showing exactly this text.</summary>
    public RenderedNode ByText(string text) => Find(n => n.NodeType != VNodeType.input && n.Text == text)
        ?? throw new InvalidOperationException($"no node shows \"{text}\"");

    public bool Shows(string text) => Find(n => n.NodeType != VNodeType.input && n.Text == text) != null;

    /// <summary>The input labelled so (the label's container holds it); index picks among several.</summary>
    public RenderedNode Input(string label, int index = 0)
        => Nodes.Where(n => n.Node.NodeType == VNodeType.Label && n.Node.Text == label)
                .SelectMany(l => l.Parent!.DescendantsAndSelf().Where(n => n.Node.NodeType == VNodeType.input))
                .ElementAtOrDefault(index)
           ?? throw new InvalidOperationException($"no input labelled \"{label}\"");

    #endregion

    #region User events

    /// <summary>
    /// Clicks the node: the innermost node with a handler at or above it gets the click. Returns
    /// false when none has one. A command is executed in-process, then OnSuccess or OnError runs.
    /// </summary>
    public bool Click(RenderedNode target)
    {
        var handler = target.AncestorsAndSelf().FirstOrDefault(n => n.Node.OnClick != null);
        if (handler == null)
            return false;

        switch (handler.Node.OnClick)
        {
            case Action action:
                action();
                break;
            case Func<CommandAction?> getCommand when getCommand() is { } commandAction:
                Exception? error = null;
                try
                {
                    commandAction.Command.Execute();
                }
                catch (Exception e)
                {
                    error = e;
                }
                if (error == null)
                    commandAction.OnSuccess?.Invoke();
                else
                    commandAction.OnError?.Invoke(error);
                break;
        }

        if (target.AncestorsAndSelf().Select(n => n.Node.OnContent).FirstOrDefault(c => c != null)?.Invoke() is IMimeContent content)
            LastDownload = content;

        Render();
        return true;
    }

    public bool Click(string text) => Click(ByText(text));

    /// <summary>Types the text into the input: its Setter gets the whole new value.</summary>
    public void Type(RenderedNode input, string? text)
    {
        input.Node.Setter?.Invoke(text);
        Render();
    }

    public void Type(string label, string? text) => Type(Input(label), text);

    public bool FocusIn(RenderedNode target) => Focus(target, n => n.OnFocusIn);
    public bool FocusOut(RenderedNode target) => Focus(target, n => n.OnFocusOut);

    private bool Focus(RenderedNode target, Func<VNode, Func<bool>?> getHandler)
    {
        var handler = target.AncestorsAndSelf().Select(n => getHandler(n.Node)).FirstOrDefault(h => h != null);
        if (handler == null)
            return false;
        handler();
        Render();
        return true;
    }

    #endregion

    #region HTML page

    public string Html()
    {
        var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<style>\n")
            .Append(Css).Append('\n').Append(DOM.RegisteredCss)
            .Append("</style>\n</head>\n<body>\n");

        var elementNumbers = new Dictionary<object, int>();
        var moved = new Dictionary<string, List<RenderedNode>>();
        if (Tree != null)
            Write(Tree, html, elementNumbers, moved);

        foreach (var (key, nodes) in moved)
        {
            html.Append($"<div id=\"{Encode(key)}\">");
            foreach (var node in nodes)
                Write(node, html, elementNumbers, null);
            html.Append("</div>\n");
        }

        foreach (var js in RegisteredJS)
            html.Append("<script>").Append(ScriptText(js.Code)).Append("</script>\n");

        foreach (var (element, script) in SentScripts.Where(s => elementNumbers.ContainsKey(s.Element)))
            html.Append($"<script>({ScriptText(script)})(document.querySelector('[data-node=\"{elementNumbers[element]}\"]'));</script>\n");

        return html.Append("</body>\n</html>\n").ToString();
    }

    private static string ScriptText(string code) => code.Replace("</script", "<\\/script");

    private static string Encode(string? text) => WebUtility.HtmlEncode(text ?? string.Empty);

    private static void Write(RenderedNode rendered, StringBuilder html, Dictionary<object, int> elementNumbers, Dictionary<string, List<RenderedNode>>? moved)
    {
        var node = rendered.Node;
        if (moved != null && node.DOMParentKey != null)
        {
            if (!moved.TryGetValue(node.DOMParentKey, out var list))
                moved[node.DOMParentKey] = list = new();
            list.Add(rendered);
            return;
        }

        if (node.NodeType is VNodeType.Component or VNodeType.Fragment)
        {
            foreach (var child in rendered.Children)
                Write(child, html, elementNumbers, moved);
            return;
        }

        if (node.NodeType == VNodeType.RawCode)
        {
            html.Append(node.Text);
            return;
        }

        var number = elementNumbers[rendered.Id] = elementNumbers.Count;
        var layout = node.NodeType switch
        {
            VNodeType.Row => "display: flex; flex-direction: row; ",
            VNodeType.Col => "display: flex; flex-direction: column; ",
            _ => ""
        } + node.CustomStyle;
        var attributes = $" data-node=\"{number}\""
            + (node.Style?.CSSName is { } cssName ? $" class=\"{Encode(cssName)}\"" : "")
            + (layout.Length > 0 ? $" style=\"{Encode(layout)}\"" : "")
            + (node.Tooltip != null ? $" title=\"{Encode(node.Tooltip)}\"" : "")
            + (node.CustomAttributes != null ? " " + node.CustomAttributes : "");

        switch (node.NodeType)
        {
            case VNodeType.input when node.IsMultiline:
                html.Append($"<textarea{attributes}>{Encode(node.Text)}</textarea>");
                return;
            case VNodeType.input:
                html.Append($"<input{(rendered.IsMasked ? " type=\"password\"" : "")}{attributes} value=\"{Encode(node.Text)}\">");
                return;
            case VNodeType.Image:
                html.Append($"<img{attributes} src=\"{Encode(node.Value)}\">");
                return;
        }

        var tag = node.NodeType switch { VNodeType.Label => "label", VNodeType.FlowText => "span", _ => "div" };
        html.Append($"<{tag}{attributes}>").Append(Encode(node.Text));
        foreach (var child in rendered.Children)
            Write(child, html, elementNumbers, moved);
        html.Append($"</{tag}>");
        if (tag == "div")
            html.Append('\n');
    }

    #endregion
}
