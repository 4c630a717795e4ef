// Stand-in for the framework's ALBELOR.UI.React virtual-DOM node types (VNode, ComponentNode, JSFunc,
// CommandAction, IResettableComponent). Written from the library's call sites; the Renderer beside
// this file plays the framework's server.
using ALBELOR.MQ;

namespace ALBELOR.UI.React;

public enum VNodeType { Div, Row, Col, Text, FlowText, Label, input, Image, RawCode, Fragment, Component }

public class VNode
{
    public VNode(VNodeType nodeType) => NodeType = nodeType;

    public VNodeType NodeType { get; }
    public string? Text { get; set; }
    public string? Value { get; set; }
    public Style? Style { get; set; }
    public string? CustomStyle { get; set; }
    public string? CustomAttributes { get; set; }
    public string? Tooltip { get; set; }
    public Action<string?>? Setter { get; set; }
    /// <summary>An Action or a Func&lt;CommandAction?&gt;.</summary>
    public object? OnClick { get; set; }
    public Func<object?>? OnContent { get; set; }
    public Func<bool>? OnFocusIn { get; set; }
    public Func<bool>? OnFocusOut { get; set; }
    public object? Key { get; set; }
    public string? DOMParentKey { get; set; }
    public List<JSFunc> RegisteredJS { get; } = new();
    public Func<string?>? RunJS { get; set; }
    public bool IsMultiline { get; set; }
    public bool IsPassword { get; set; }
    public bool Notifies { get; set; }
    public List<VNode?> Children { get; } = new();

    public static implicit operator VNode(string? text) => new(VNodeType.Text) { Text = text };

    public VNode WithOnClick(Action onClick) { OnClick = onClick; return this; }
    public VNode WithOnClick(Func<CommandAction?> onClick) { OnClick = onClick; return this; }
    public VNode WithRegisterJS(JSFunc js) { RegisteredJS.Add(js); return this; }
    public VNode WithRunJS(Func<string?> js) { RunJS = js; return this; }
    public VNode WithKey(object key) { Key = key; return this; }
    public VNode WithDOMParentKey(string key) { DOMParentKey = key; return this; }
    public VNode AndStyle(Style? style) { Style &= style; return this; }
    public VNode WithCustomStyle(string css) { CustomStyle = CustomStyle == null ? css : CustomStyle + " " + css; return this; }
    public VNode WithCustomAttributes(string attributes) { CustomAttributes = CustomAttributes == null ? attributes : CustomAttributes + " " + attributes; return this; }
    public VNode WithTooltip(string tooltip) { Tooltip = tooltip; return this; }
    public VNode WithMultiline() { IsMultiline = true; return this; }
    public VNode WithNotify() { Notifies = true; return this; }
    public VNode WithOnFocusIn(Func<bool> handler) { OnFocusIn = handler; return this; }
    public VNode WithOnFocusOut(Func<bool> handler) { OnFocusOut = handler; return this; }
    public VNode WithPassword() { IsPassword = true; return this; }
}

/// <summary>What the renderer needs of a ComponentNode without knowing its state type.</summary>
internal interface IComponentNode
{
    Type StateType { get; }
    object? ComponentKey { get; }
    VNode? Render(object state);
}

/// <summary>A node whose state the host creates once and keeps between renders.</summary>
public class ComponentNode<TState> : VNode, IComponentNode where TState : new()
{
    private readonly Func<TState, VNode?> RenderFunc;

    public ComponentNode(Func<TState, VNode?> render, object? key = null) : base(VNodeType.Component)
    {
        RenderFunc = render;
        Key = key;
    }

    Type IComponentNode.StateType => typeof(TState);
    object? IComponentNode.ComponentKey => Key;
    VNode? IComponentNode.Render(object state) => RenderFunc((TState)state);
}

/// <summary>A JavaScript function or library, sent to the page once.</summary>
public class JSFunc(string code)
{
    public string Code { get; } = code;
}

public interface IResettableComponent
{
    void Reset();
}

public record CommandAction(ICommand Command, Action<Exception>? OnError = null, Action? OnSuccess = null);
