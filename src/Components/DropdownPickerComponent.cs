/*
 * Builds dropdown pickers and hamburger menus as component nodes whose per-instance state is a
 * DropdownPickerComponent<T> instance handed to each render callback. That state is the expanded
 * flag, an optional modal state and a popper key. The public Use overloads turn a flat collection
 * or captioned groups into a render function over that state and forward it to the private Use.
 * The private Use draws a toggle button in a popper and, while expanded, the list, an optional
 * Create row and the modal. While expanded, a full-screen div is also rendered, and clicking it
 * closes the dropdown.
 */
namespace ALBELOR.MUI.Components;

public class DropdownPickerComponent<T>
{
	public interface IOnClick { string Label { get; } }
	public record ActionWrapper(string Label, Action OnClick, Func<object>? WithContent = null) : IOnClick;
	/// <summary>
	/// OnClick yields a CommandAction rather than running directly; the menu adds Close to its
	/// OnSuccess, so the menu collapses only after the command succeeds.
	/// </summary>
	public record CommandActionWrapper(string Label, Func<CommandAction> OnClick, Func<object>? WithContent = null) : IOnClick;

	/// <summary>
	/// A fresh object per component instance, passed as the popper key by both Use and
	/// HamburgerMenu.
	/// </summary>
	private readonly object PopperKey = new();
	private bool IsExpanded;
	/// <summary>
	/// Set on first render from createModalState and kept afterwards; while null, no Create row or
	/// modal is rendered.
	/// </summary>
	private DropdownPickerModal? ModalState;

	private void ToggleExpansion() => IsExpanded = !IsExpanded;
	private void Close() => IsExpanded = false;

	/// <summary>
	/// Runs the caller's selection first and then collapses, so choosing an entry always closes the
	/// popup.
	/// </summary>
	private Action<T> WrapSelect(Action<T> selectItem) => i => { selectItem(i); Close(); };

	private VNode RenderEntries(IEnumerable<T> collection, Func<T, VNode> renderItem, Action<T> selectItem) =>
		DOM.Fragment(collection.Select(i => DOM.Div(Styles.DropEntry, () => WrapSelect(selectItem)(i), renderItem(i))));

	/// <summary>
	/// Each group renders its caption above its entries, and all groups share one state, so a pick
	/// in any group closes the whole dropdown.
	/// </summary>
	public static VNode Use(string label, DropdownPickerGroupCollection<T> groupCollection, Func<T, VNode> renderItem, Action<T> selectItem, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart, object? key = null, bool noMarginLeft = false, Func<DropdownPickerModal>? createModalState = null) =>
		Use(label, state => DOM.Div(from g in groupCollection select DOM.Div(DOM.Text(g.Caption, Styles.DropCaption), state.RenderEntries(g.Collection, renderItem, selectItem))), selectItem, placement, key, noMarginLeft, createModalState);

	public static VNode Use(string label, IEnumerable<T> collection, Func<T, VNode> renderItem, Action<T> selectItem, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart, object? key = null, bool noMarginLeft = false, Func<DropdownPickerModal>? createModalState = null) =>
		Use(label, state => state.RenderEntries(collection, renderItem, selectItem), selectItem, placement, key, noMarginLeft, createModalState);

	private static VNode Use(string label, Func<DropdownPickerComponent<T>, VNode> renderList, Action<T> selectItem, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart, object? key = null, bool noMarginLeft = false, Func<DropdownPickerModal>? createModalState = null) =>
		new ComponentNode<DropdownPickerComponent<T>>(state =>
		{
			// Because of ??=, the factory runs once per state instance; if it returns null, it is
			// tried again on the next render.
			state.ModalState ??= createModalState?.Invoke();
			return DOM.Fragment(
				PopperComponent.Use(
					DOM.Div(
						Styles.Dropdown,
						DOM.Row(
							Styles.DropBtn & (noMarginLeft ? Styles.DropBtnNoMarginLeft : null!),
							state.ToggleExpansion,
							DOM.Text(label, Styles.InlineBlock),
							state.IsExpanded ? DOM.Icon("fas fa-caret-down", null, Styles.IconWidth) : DOM.Icon("fas fa-caret-right", null, Styles.IconWidth)
						)
					),
					state.IsExpanded ? DOM.Div(
						Styles.DropContent,
						renderList(state),
						state.ModalState is null ? null : DOM.Row(Styles.DropEntry & BasicStyles.AlignItemsBaseline, state.ModalState.OpenModal, DOM.Icon("fas fa-plus"), DOM.Text(ALBELOR.MUI.T.Create, Styles.BaseMarginRight)),
						state.ModalState?.RenderModal(state.Close)
					) : null,
					placement, state.PopperKey
				),
				!state.IsExpanded ? null : DOM.Div(Styles.WholeScreen & Styles.ZIndex9001, () => state.Close())
			);
		}
		, key);

	/// <summary>
	/// These overloads only fill in a null style or BottomStart placement and forward to the full
	/// HamburgerMenu.
	/// </summary>
	public static VNode HamburgerMenu(params IOnClick[] parameters) => HamburgerMenu(null, PopperComponent.Placement.BottomStart, parameters);
	public static VNode HamburgerMenu(Style style, params IOnClick[] parameters) => HamburgerMenu(style, PopperComponent.Placement.BottomStart, parameters);
	public static VNode HamburgerMenu(PopperComponent.Placement placement, params IOnClick[] parameters) => HamburgerMenu(null, placement, parameters);

	public static VNode HamburgerMenu(Style? style = null, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart, params IOnClick[] parameters) =>
		new ComponentNode<DropdownPickerComponent<T>>(state =>
			DOM.Fragment(
				PopperComponent.Use(
					DOM.Icon("fas fa-ellipsis-v", null, Styles.HamburgerMenuIconWrapper).WithOnClick(() => state.ToggleExpansion()),
					state.IsExpanded ? DOM.Div(
						Styles.DropContent & style,
						DOM.Div(parameters.Select(i => {
							// ActionWrapper is tested before CommandActionWrapper; an
							// ActionWrapper entry runs its action and then closes the menu at
							// once.
							var actionWrapper = i as ActionWrapper;
							return actionWrapper is not null ?
							DOM.Div(
								Styles.DropEntry,
								() => { actionWrapper.OnClick?.Invoke(); state.Close(); },
								DOM.Text(i.Label)
							).WithContent(actionWrapper.WithContent) :
							i is CommandActionWrapper commandActionWrapper ?
							DOM.Div(
								Styles.DropEntry,
								() => commandActionWrapper.OnClick() is { } cmd ? cmd with { OnSuccess = cmd.OnSuccess + state.Close } : null!,
								DOM.Text(i.Label)
							).WithContent(commandActionWrapper.WithContent) :
							null!;
						}))
					) : null,
					placement, state.PopperKey
				),
				!state.IsExpanded ? null : DOM.Div(Styles.WholeScreen & Styles.ZIndex9001, () => state.Close())
			)
		);
}
