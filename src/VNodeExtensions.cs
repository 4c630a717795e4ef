using System.Diagnostics.CodeAnalysis;
using ALBELOR.UI.React;

namespace ALBELOR.MUI;
public static class VNodeExtensions {
    /// <summary>
    /// Returns the node it was given, so calls can be chained; a null node comes back as null.
    /// </summary>
    [return: NotNullIfNotNull(nameof(node))]
    public static VNode WithStyle(this VNode node, Style styles) {
        if (node is not null && styles is not null) {
            // Merges through Style's & operator instead of replacing the existing style.
            node.Style &= styles;
        }
        return node;
    }

    [return: NotNullIfNotNull(nameof(node))]
    public static VNode WithContent(this VNode node, Func<object?> onContent) {
        if (node is not null && onContent is not null) {
            // Delegate.Combine appends the callback; invoking the combined Func runs each callback
            // but yields only the last one's result.
            node.OnContent = (Func<object?>)Delegate.Combine(node.OnContent, onContent);
        }
        return node;
    }
}
