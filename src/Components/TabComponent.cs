/*
 * Renders a tab bar and the content of the selected tab, keeping the selection on the TabComponent
 * instance that ComponentNode passes to the render function. RenderTabItem builds each nav entry,
 * and its local OnClick handler stores the chosen item's content function and index. The content
 * area invokes the stored function, so it renders nothing until a tab has been picked.
 */
using ALBELOR.UI.React;
using System;
using System.Linq;

namespace ALBELOR.MUI.Components
{
    public class TabComponent
    {
        /// <summary>
        /// -1 matches no item index, so no tab gets the Active style until one is selected.
        /// </summary>
        private int CurrentTabIndex = -1;
        private Func<VNode>? CurrentTabContent;

        public static VNode Use(params TabItem[] tabItems)
        {
            return Use(null, tabItems);
        }

        public static VNode Use(object? key, params TabItem[] tabItems)
        {
            return new ComponentNode<TabComponent>(state =>
                DOM.Div(Styles.NavContainer,
                    DOM.Div(Styles.Nav & Styles.NavTabs, tabItems.Select((t, i) => RenderTabItem(state, t, i))),
                    DOM.Div(Styles.NavContentContainer, state.CurrentTabContent?.Invoke())
            ), key);
        }

        private static VNode RenderTabItem(TabComponent state, TabItem item, int index)
        {
            // Selects a default tab during render, but only while nothing is selected. With
            // several default items the first one reached wins, and a disabled default leaves the
            // selection empty.
            if (item.IsDefault && state.CurrentTabContent == null)
            {
                OnClick();
            }
            return DOM.Div(Styles.NavItem, item.IsDisabled ? null : OnClick,
                DOM.Div(Styles.NavLink & (state.CurrentTabIndex == index ? Styles.Active : null) & (item.IsDisabled ? Styles.Disabled : null),
                    item.Text,
                    item.BadgeCount == null ? null : ALBELOR.UI.React.DOM.FlowText(item.BadgeCount.Value.ToString(), Styles.BaseMarginRight & Styles.Badge & Styles.BadgeInfo)
            ));
            void OnClick()
            {
                // This check is still needed: the render-time call above skips the null-handler
                // guard, and GetIsDisabled can return a different value between render and click.
                if (item.IsDisabled)
                {
                    return;
                }
                state.CurrentTabContent = item.RenderContent;
                state.CurrentTabIndex = index;
                item.AdditionalAction?.Invoke();
            }
        }

        public record TabItem(
            string Text,
            Func<VNode> RenderContent,
            Func<bool>? GetIsDisabled = null,
            Func<int?>? GetBadgeCount = null,
            bool IsDefault = false,
            Action? AdditionalAction = null
        )
        {
            public TabItem(string text, Func<VNode> renderContent) : this(text, renderContent, null, null, false, null)
            {
            }

            /// <summary>
            /// Both properties invoke their delegates on every access, so the disabled state and
            /// badge follow current data at each render. A count of 0 still shows a badge; only
            /// null hides it.
            /// </summary>
            public bool IsDisabled => GetIsDisabled?.Invoke() ?? false;
            public int? BadgeCount => GetBadgeCount?.Invoke();
        }
    }
}
