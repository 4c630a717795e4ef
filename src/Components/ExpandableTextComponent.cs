/*
 * Renders text limited by maxWidth, where each click toggles BreakSpaces so the full text can
 * wrap; null or empty text yields no node at all.
 */
namespace ALBELOR.MUI.Components;

public class ExpandableTextComponent
{
	private bool IsExpanded;

	private void ToggleExpansion() => IsExpanded = !IsExpanded;

	public static VNode? Use(string? text, Style maxWidth) =>
		string.IsNullOrEmpty(text) ? null : new ComponentNode<ExpandableTextComponent>(state =>
			DOM.Text(
				text,
				Styles.ExpandableText & maxWidth & (state.IsExpanded ? Styles.BreakSpaces : null),
				state.ToggleExpansion
			)
		);
}
