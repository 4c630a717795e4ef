/*
 * Builds a tile-based top navigation: rows of clickable tiles plus an optional user-and-logout
 * tile. The constructor copies every entry and the user tile, giving each copy the
 * setRenderContent callback. A tile built with a content factory hands that factory to the
 * callback when clicked, while a tile built with an action just runs the action. RenderHomeButton
 * hands RenderMenu to the given setter, so clicking home shows the menu again. Each tile decides
 * on every render, through an optional Show predicate, whether to appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBELOR.UI.React;
using ALBELOR.Sys;

namespace ALBELOR.MUI.Components
{
    public class TileMenuModule
    {
        /// <summary>
        /// Rows left after null removal, holding copies of the entries that carry the content
        /// setter.
        /// </summary>
        private readonly TileEntryRow[] MenuRows;
        public UserAndLogoutTile UserLogoutTile { get; }
        /// <summary>
        /// With no content setter, tiles built from a content factory do nothing when clicked.
        /// </summary>
        public TileMenuModule(params TileEntryRow[] rows) : this(null, null, rows) { }
        public TileMenuModule(Action<Func<VNode>> setRenderContent, UserAndLogoutTile userAndLogoutTile, params TileEntryRow[] rows)
        {
            UserLogoutTile = userAndLogoutTile?.WithSetContent(setRenderContent);
            // Null rows are dropped and each entry is copied with with, so the caller's TileEntry
            // objects never receive the setter; the order of rows and entries is kept.
            MenuRows = rows.Where(r => r != null).Select(r => new TileEntryRow(r.Children.Select(c => c.WithSetContent(setRenderContent)).ToArray())).ToArray();
        }

        /// <summary>
        /// Passes the RenderMenu method itself rather than its result, so the menu is built fresh
        /// whenever the content is shown.
        /// </summary>
        public VNode RenderHomeButton(Action<Func<VNode>> setContent) => DOM.Div(Styles.TopbarHomeButton, () => setContent(RenderMenu), DOM.Icon("fas fa-home"));

        public VNode RenderMenu() => DOM.Div(Styles.TopbarNavContainer, MenuRows.Select(collection =>
                    DOM.Row(Styles.TopbarNav,
                        DOM.Fragment(collection.Children.Select(s => s.Render())))
            ));

        public class TileEntryRow
        {
            TileEntry[] Entries;
            public IEnumerable<TileEntry> Children => Entries;

            public TileEntryRow(params TileEntry[] entries)
            {
                Entries = entries;
            }
        }

        /// <summary>
        /// A record, so WithSetContent can copy an entry, including a derived one, and change only
        /// the private setter.
        /// </summary>
        public record TileEntry
        {
            protected InternationalString Title { get; init; }
            protected string Icon { get; init; }
            protected Func<bool> Show { get; init; }
            private Action Onclick { get; init; }
            private Func<VNode> GetContent { get; init; }

            private Action<Func<VNode>> SetContent { get; init; }

            public TileEntry(InternationalString title, string icon, Action onclick, Func<bool> show = null)
              : this(title, icon, show, onclick, null)
            {
            }
            public TileEntry(InternationalString title, string icon, Func<VNode> getContent, Func<bool> show = null)
              : this(title, icon, show, null, getContent)
            {
            }
            private TileEntry(InternationalString title, string icon, Func<bool> show, Action onclick, Func<VNode> getContent)
            {
                Title = title;
                Icon = icon;
                Show = show;
                Onclick = onclick;
                GetContent = getContent;
            }

            /// <summary>
            /// A null Show means the tile is always shown. On click, an action wins over content;
            /// for a content tile the factory itself is passed to SetContent, and without a setter
            /// the click does nothing.
            /// </summary>
            public virtual VNode Render() =>
                (Show?.Invoke() ?? true) ?
                (DOM.Div(Styles.TopbarNavItem, () =>
                {
                    if (Onclick != null)
                        Onclick();
                    else
                        SetContent?.Invoke(GetContent);
                }, DOM.Icon(Icon, Styles.TopbarNavItem), DOM.Text(Title, Styles.BaseMarginRight), RenderExtraContent()))
                : null;

            protected virtual VNode RenderExtraContent() => null;

            /// <summary>
            /// with clones the runtime type, so a BadgeTile stays a BadgeTile and keeps its badge
            /// counter.
            /// </summary>
            internal TileEntry WithSetContent(Action<Func<VNode>> setContent) => this with { SetContent = setContent };
        }

        public record BadgeTile : TileEntry
        {
            /// <summary>
            /// Null means no badge is drawn.
            /// </summary>
            private readonly Func<int> GetBadgeCount;
            public BadgeTile(InternationalString title, string icon, Action onclick, Func<int> getbadgeCount = null, Func<bool> show = null) : base(title, icon, onclick, show)
            {
                GetBadgeCount = getbadgeCount;
            }
            public BadgeTile(InternationalString title, string icon, Func<VNode> getContent, Func<int> getbadgeCount = null, Func<bool> show = null) : base(title, icon, getContent, show)
            {
                GetBadgeCount = getbadgeCount;
            }

            /// <summary>
            /// The count is read on every render, so a change appears on the next one; for example,
            /// a count of 3 renders the text 3 after the title.
            /// </summary>
            protected override VNode RenderExtraContent() => GetBadgeCount != null ? ALBELOR.UI.React.DOM.FlowText(GetBadgeCount().ToString(), Styles.BadgePosition & Styles.BaseMarginRight & Styles.Badge & Styles.BadgeInfo) : null;
        }

        /// <summary>
        /// A plain class, so WithSetContent builds a new instance by hand instead of using with.
        /// </summary>
        public class UserAndLogoutTile
        {
            private readonly Func<string> GetUsername;
            private readonly string Icon;
            /// <summary>
            /// Kept as object because it holds either an Action or a Func&lt;CommandAction&gt;; it
            /// is assigned unchanged to the icon's OnClick.
            /// </summary>
            private readonly object OnclickIcon;
            private readonly Func<bool> Show;
            private readonly Func<VNode> GetContent;
            private readonly Action Onclick;
            /// <summary>
            /// Not readonly because WithSetContent sets it in an object initializer after
            /// construction.
            /// </summary>
            private Action<Func<VNode>> SetContent;
            /// <summary>
            /// The public overloads differ in their third argument (a content factory or a username
            /// click action) and in the icon handler type. All of them end in the last private
            /// constructor, with whichever of getContent and onClickUsername goes unused left null.
            /// </summary>
            public UserAndLogoutTile(Func<string> getUsername, string icon, Func<VNode> getContent, Action onclickIcon, Func<bool> show = null)
              : this(getUsername, icon, getContent, (object)onclickIcon, show)
            { }
            public UserAndLogoutTile(Func<string> getUsername, string icon, Func<VNode> getContent, Func<CommandAction> onclickIcon, Func<bool> show = null)
             : this(getUsername, icon, getContent, (object)onclickIcon, show)
            { }
            private UserAndLogoutTile(Func<string> getUsername, string icon, Func<VNode> getContent, object onclickIcon, Func<bool> show) : this(getUsername, icon, onclickIcon, show, getContent, null)
            { }
            public UserAndLogoutTile(Func<string> getUsername, string icon, Action onclickUsername, Action onclickIcon, Func<bool> show = null)
              : this(getUsername, icon, onclickUsername, (object)onclickIcon, show)
            { }
            public UserAndLogoutTile(Func<string> getUsername, string icon, Action onclickUsername, Func<CommandAction> onclickIcon, Func<bool> show = null)
             : this(getUsername, icon, onclickUsername, (object)onclickIcon, show)
            { }
            private UserAndLogoutTile(Func<string> getUsername, string icon, Action onclickUsername, object onclickIcon, Func<bool> show)
                : this(getUsername, icon, onclickIcon, show, null, onclickUsername)
            { }
            private UserAndLogoutTile(Func<string> getUsername, string icon, object onclickIcon, Func<bool> show, Func<VNode> getContent, Action onClickUsername)
            {
                GetUsername = getUsername;
                Icon = icon;
                OnclickIcon = onclickIcon;
                Show = show;
                GetContent = getContent;
                Onclick = onClickUsername;
            }

            public VNode Render()
            {
                var icon = DOM.Icon(Icon, Styles.UserAndLogoutIcon, Styles.UserAndLogoutIconWrapperDiv);
                // The icon gets its own click handler, separate from the row's.
                icon.OnClick = OnclickIcon;

                // A row click runs the username action and then, when a content factory exists,
                // passes it to SetContent; the public constructors set at most one of the two.
                return ((Show?.Invoke() ?? true) ? DOM.Row(Styles.UserAndLogout, () =>
                {
                    Onclick?.Invoke();
                    if (GetContent != null)
                        SetContent?.Invoke(GetContent);
                }, ALBELOR.UI.React.DOM.FlowText(InternationalString.T(GetUsername()), Styles.BaseMarginRight)
                , icon) : null);
            }

            /// <summary>
            /// Copies every field into a new tile and sets only SetContent, leaving the original
            /// tile unchanged.
            /// </summary>
            internal UserAndLogoutTile WithSetContent(Action<Func<VNode>> setContent) => new UserAndLogoutTile(GetUsername, Icon, OnclickIcon, Show, GetContent, Onclick) { SetContent = setContent };
        }
    }
}
