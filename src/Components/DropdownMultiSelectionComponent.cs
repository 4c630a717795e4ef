/*
 * Renders a dropdown whose header shows the label and the selection count, with a checkbox list of
 * the collection when expanded. Checking a box toggles the mapped entry in the caller's own
 * selection list, which is changed in place rather than copied. Select all and Clear buttons also
 * rewrite that list. While the dropdown is open, a whole-screen div with a high z-index covers the
 * page, and clicking it collapses the dropdown. The expansion flag and popper key are per-instance
 * state.
 */
using ALBELOR.UI.React;
using System.Collections.Generic;
using System.Linq;

namespace ALBELOR.MUI.Components {
    public class DropdownMultiSelectionComponent<T>
    {
        /// <summary>
        /// Uses the identity mapper, so the selection holds the items themselves.
        /// </summary>
        public static VNode Use(string label, IEnumerable<T> collection, System.Func<T, string> getItemText, List<T> selection, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart, object? key = null, bool noMarginLeft = false) => Use(label, collection, getItemText, selection, t => t, placement, key, noMarginLeft);

        /// <summary>
        /// The mapper converts an item into the value stored in the selection. Each checkbox runs
        /// it again to test Contains, so equal mapped values count as the same entry.
        /// </summary>
        public static VNode Use<TListEntry>(string label, IEnumerable<T> collection, System.Func<T, string> getItemText, List<TListEntry> selection, System.Func<T, TListEntry> mapper, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart, object? key = null, bool noMarginLeft = false) {
            return new ComponentNode<DropdownMultiSelectionComponent<T>>(state => {
                var addMargin = noMarginLeft ? Styles.DropBtnNoMarginLeft : null;
                
                return ALBELOR.UI.React.DOM.Fragment(PopperComponent.Use(ALBELOR.UI.React.DOM.Div(Styles.Dropdown,
                    ALBELOR.UI.React.DOM.Row(Styles.DropBtn & addMargin, state.ToggleExpansion,
                        ALBELOR.UI.React.DOM.Text(label + " (" + selection.Count + ")", Styles.InlineBlock),
                        state.IsExpanded ? DOM.Icon("fas fa-caret-down", null, Styles.IconWidth) : DOM.Icon("fas fa-caret-right", null, Styles.IconWidth)
                    )
                ), state.IsExpanded ? ALBELOR.UI.React.DOM.Col(Styles.DropContent,
                    ALBELOR.UI.React.DOM.Div(collection.Select(i => DOM.CheckBox(
                            getItemText(i),
                            () => selection.Contains(mapper(i)),
                            _ => ToggleListEntry(selection, mapper(i))
                        ))
                    ).WithCustomStyle("overflow: auto;"),
                    ALBELOR.UI.React.DOM.Row(DOM.Button(ALBELOR.MUI.T.SelectAll, DOM.ButtonType.Link, () => {
                            // Clearing first avoids duplicates. With collection [a,b,c] and
                            // selection [b], the result is [a,b,c], not [b,a,b,c].
                            selection.Clear();
                            selection.AddRange(collection.Select(mapper));
                    }), DOM.Button(ALBELOR.MUI.T.Clear, DOM.ButtonType.Link, selection.Clear).WithCustomStyle("margin-left: auto;"))
                ) : null, placement, state.PopperKey), !state.IsExpanded ? null : ALBELOR.UI.React.DOM.Div(Styles.WholeScreen & Styles.ZIndex9001, state.Close));
            }, key);
        }
        
        /// <summary>
        /// Remove returns false when the entry is missing, which triggers the add. For example,
        /// toggling x on [] gives [x], and toggling again gives []. With duplicates, only the first
        /// match is removed.
        /// </summary>
        private static void ToggleListEntry<TListEntry>(List<TListEntry> list, TListEntry entry) {
            if(!list.Remove(entry)) list.Add(entry);
        }

        /// <summary>
        /// A fresh object per component instance, handed to PopperComponent as its key.
        /// </summary>
        private readonly object PopperKey = new();
        private bool IsExpanded;
        
        private void ToggleExpansion() {
            IsExpanded = !IsExpanded;
        }

        /// <summary>
        /// Unlike ToggleExpansion, this can only collapse, so a click on the overlay never reopens
        /// the list.
        /// </summary>
        private void Close() {
            IsExpanded = false;
        }
    }
}
