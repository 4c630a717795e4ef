/*
 * Renders a text field with a popup list of matching items that the user can click to pick one.
 * Each Use overload wraps a ComponentNode whose state object keeps the typed query and whether the
 * list is open. The render callback filters items from that query and passes them to Render.
 * Focusing the field opens the list and leaving it closes it. Picking an item clears the query
 * before calling the caller's selectItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Components.Search
{
    public class DropdownSearchComponent<T>
    {
        /// <summary>
        /// Current input text; null until the user types and null again after a pick.
        /// </summary>
        private string Query;
        private bool IsExpanded;

        /// <summary>
        /// A blank or whitespace query shows the whole collection; otherwise queryMatcher turns the
        /// query into a predicate that keeps only the items it accepts.
        /// </summary>
        public static VNode Use(string label, IEnumerable<T> collection, Func<string, Func<T, bool>> queryMatcher, Func<T, VNode> renderItem, Action<T> selectItem, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart) =>
         new ComponentNode<DropdownSearchComponent<T>>(state => state.Render(label,
            string.IsNullOrWhiteSpace(state.Query) ? collection : collection.Where(queryMatcher(state.Query)),
            renderItem, selectItem, placement));

        /// <summary>
        /// Filtering is left to the caller, who receives the raw query, which may be null or blank.
        /// </summary>
        public static VNode Use(string label, Func<string, IEnumerable<T>> getFilteredCollection, Func<T, VNode> renderItem, Action<T> selectItem, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart) =>
            new ComponentNode<DropdownSearchComponent<T>>(state => state.Render(label, getFilteredCollection(state.Query), renderItem, selectItem, placement));

        private VNode Render(string label, IEnumerable<T> filteredItems, Func<T, VNode> renderItem, Action<T> selectItem, PopperComponent.Placement placement)
        {
            return PopperComponent.Use(
            DOM.Div(Styles.Dropdown,
                DOM.InputField(label, Query, s => Query = s)
                .WithNotify()
                .WithOnFocusIn(() => SetExpanded(true))
                .WithOnFocusOut(() => SetExpanded(false))
            ),
            IsExpanded ? DOM.Div(Styles.DropContent, filteredItems.Take(10).Select(item =>
                                   DOM.Div(Styles.Clickable, () => { Query = null; selectItem(item); }, renderItem(item))
                               )) : null,
            placement);
        }

        private bool SetExpanded(bool value)
        {
            IsExpanded = value;
            return true;
        }
    }
}
