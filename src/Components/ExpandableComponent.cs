/*
 * Renders a collapsible section. A clickable row shows the caption and a caret, and clicking it
 * flips a per-instance flag. The body callback is invoked only while expanded, so its content is
 * built lazily on each render. The string overload wraps the caption in a text node; both
 * overloads share RenderComponent.
 */
using ALBELOR.MUI.Controller;

namespace ALBELOR.MUI.Components;

public class ExpandableComponent
{
	private bool IsExpanded;

	private void ToggleExpansion() => IsExpanded = !IsExpanded;

	public static VNode Use(string caption, Func<VNode?> body) =>
		new ComponentNode<ExpandableComponent>(state => RenderComponent(DOM.Text(caption), body, state));

	public static VNode Use(VNode caption, Func<VNode?> body) =>
		new ComponentNode<ExpandableComponent>(state => RenderComponent(caption, body, state));

	/// <summary>
	/// A body that returns null renders nothing even when expanded.
	/// </summary>
	private static VNode RenderComponent(VNode caption, Func<VNode?> body, ExpandableComponent state) =>
		DOM.Div(
					  Styles.Dropdown,
					  DOM.Row(
						  Styles.DropBtn,
						  state.ToggleExpansion,
						  caption.AndStyle(Styles.InlineBlock & Styles.BaseMargin),
						  state.IsExpanded ? DOM.Icon("fas fa-caret-down", null, Styles.IconWidth) : DOM.Icon("fas fa-caret-right", null, Styles.IconWidth)
					  ),
					  state.IsExpanded ? body()?.AndStyle(Styles.BaseMargin) : null
				  );
}
