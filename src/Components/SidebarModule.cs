/*
 * Builds a collapsible sidebar navigation from menu elements. The constructor drops null elements.
 * For each clickable entry at top level or directly inside an expandable container, it replaces a
 * SetControllerClickStrategy with a copy that carries the active-controller getter and setter,
 * which must then be supplied. Render places the first user-and-logout entry at the top next to
 * the menu toggle icon, then renders the other elements in order. Clicking the toggle sets
 * IsExpanded to false, after which Render returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ALBELOR.MUI.Controller;
using ALBELOR.Sys;
using ALBELOR.UI.React;
using static ALBELOR.UI.React.DOM;
using static ALBELOR.MUI.Components.MenuClasses;

namespace ALBELOR.MUI.Components
{
	public class SidebarModule
	{
		private readonly IMenuElement[] MenuElements;
		/// <summary>
		/// Within this code only the toggle icon changes it, and only to false; once false, Render
		/// returns nothing.
		/// </summary>
		public bool IsExpanded = true;

		public SidebarModule(IEnumerable<IMenuElement> menuElements, Func<Lazy<IController>?>? getActiveController = null, Action<Lazy<IController>>? setActiveController = null)
		{
			MenuElements = menuElements
				.Where(e => e != null)
				.ToArray();

			// Flattening goes one level deep, so entries of a container nested inside another
			// container are not reached here.
			foreach (var clickable in MenuElements
						 // flatten entries so we can access the clickable entries in containers
						 .SelectMany<IMenuElement, IMenuElement>(e => e is ExpandableEntryContainer container ? container.Entries : e.Yield())
						 .OfType<IClickable>())
			{
				// The check runs per entry, so missing delegates throw only when at least one such
				// entry exists.
				if (clickable.ClickStrategy is SetControllerClickStrategy sccs)
				{
					if (getActiveController == null)
					{
						throw new ArgumentException("when using shorthand menu entries, you need to set getRenderContent");
					}

					if (setActiveController == null)
					{
						throw new ArgumentException("when using shorthand menu entries, you need to set setRenderContent");
					}

					// The with expression creates a new strategy and assigns it back through
					// IClickable, replacing the one the entry was constructed with.
					clickable.ClickStrategy = sccs with
					{
						GetActiveController = getActiveController,
						SetActiveController = setActiveController
					};
				}
			}
		}

		public VNode? Render()
		{
			var userAndLogoutEntry = MenuElements.OfType<UserAndLogoutEntry>().FirstOrDefault();
			// Every UserAndLogoutEntry is excluded here, while only the first one is rendered
			// above.
			var otherElements = MenuElements.Where(e => e is not UserAndLogoutEntry);
			var menuToggleIcon = DOM.Icon("fas fa-bars", null, Styles.ToggleSidebarIcon, false)
				.WithOnClick(() => { IsExpanded = false; });

			if (IsExpanded)
			{
				return Div(Styles.Sidebar,
					Div(Styles.SidebarNav,
						Div(Styles.Nav,
							userAndLogoutEntry?.RenderRaw(menuToggleIcon),
							Fragment(otherElements.Select(m => m.Render())))));
			}

			return null;
		}

		public class MenuEntry : IMenuElement, IClickable
		{
			private readonly InternationalString Title;
			private readonly string Icon;
			private readonly Func<bool>? Show;
			private IClickStrategy ClickStrategy;
			private readonly Func<int>? GetBadgeCount;
			IClickStrategy IClickable.ClickStrategy { get => ClickStrategy; set => ClickStrategy = value; }

			public MenuEntry(InternationalString title, string icon, Func<bool>? isActive, Action onclick, Func<bool>? show = null, Func<int>? getBadgeCount = null)
				: this(title, icon, show, new GenericClickStrategy(isActive!, onclick), getBadgeCount)
			{
			}

			public MenuEntry(InternationalString title, string icon, Lazy<IController>? content, Func<bool>? show = null, Func<int>? getBadgeCount = null)
				: this(title, icon, show, new SetControllerClickStrategy(content), getBadgeCount)
			{
			}

			private MenuEntry(InternationalString title, string icon, Func<bool>? show, IClickStrategy clickStrategy, Func<int>? getBadgeCount)
			{
				this.Title = title;
				this.Icon = icon;
				this.Show = show;
				this.ClickStrategy = clickStrategy;
				this.GetBadgeCount = getBadgeCount;
			}

			public VNode? Render(Func<bool>? showIcon = null)
			{
				// With no predicate, icons are shown; when the predicate returns false, the icon
				// node is left out and HideIcon styling is added.
				var iconStyleToUse = (showIcon?.Invoke() ?? true) ? null : Styles.HideIcon;
				if (Show?.Invoke() ?? true)
				{
					// GetBadgeCount is called twice when positive, once for the check and once for
					// the text; a count of zero or less shows no badge.
					return Div(Styles.NavItem,
						Div((Styles.NavLink & (ClickStrategy.IsActive() ? Styles.Active : null)) & Styles.NavLinkSidebar & iconStyleToUse, ClickStrategy.Click,
							!((showIcon?.Invoke() ?? true)) ? null : DOM.Icon(Icon, Styles.NavItem),
							FlowText(Title, Styles.BaseMarginRight),
							(GetBadgeCount != null && GetBadgeCount() > 0) ?
								FlowText(GetBadgeCount().ToString(), Styles.BadgePosition & Styles.BaseMarginRight & Styles.Badge & Styles.BadgeInfo) : null
							).WithCustomStyle("position: relative;")
					);
				}

				return null;
			}
		}

		public class Divider : IMenuElement
		{
			public VNode? Render(Func<bool>? showIcon = null)
			{
				return Div(Styles.NavDivider);
			}
		}

		public class TitleEntry : IMenuElement
		{
			private readonly InternationalString Title;

			public TitleEntry(InternationalString title)
			{
				this.Title = title;
			}

			public VNode? Render(Func<bool>? showIcon = null)
			{
				return Text(Title, Styles.NavTitle);
			}
		}

		public class UserAndLogoutEntry : IMenuElement, IClickable
		{
			private readonly Func<string> GetUsername;
			private readonly string Icon;
			/// <summary>
			/// Either an Action or a Func&lt;CommandAction&gt;, stored as object so the public
			/// constructors can share one path; it is assigned directly to the icon node's OnClick.
			/// </summary>
			private readonly object OnclickIcon;
			private readonly Func<bool>? Show;
			private IClickStrategy ClickStrategy;
			IClickStrategy IClickable.ClickStrategy { get => ClickStrategy; set => ClickStrategy = value; }

			/// <summary>
			/// With a controller, the username click uses SetControllerClickStrategy; the overloads
			/// taking isActive and an action use GenericClickStrategy instead.
			/// </summary>
			public UserAndLogoutEntry(Func<string> getUsername, string icon, Lazy<IController> content, Action onclickIcon, Func<bool>? show = null)
				: this(getUsername, icon, content, (object)onclickIcon, show)
			{ }

			public UserAndLogoutEntry(Func<string> getUsername, string icon, Lazy<IController> content, Func<CommandAction> onclickIcon, Func<bool>? show = null)
				: this(getUsername, icon, content, (object)onclickIcon, show)
			{ }

			private UserAndLogoutEntry(Func<string> getUsername, string icon, Lazy<IController> content, object onclickIcon, Func<bool>? show)
				: this(getUsername, icon, onclickIcon, show, new SetControllerClickStrategy(content))
			{ }
			
			public UserAndLogoutEntry(Func<string> getUsername, string icon, Func<bool>? isActive, Action onclickUsername, Action onclickIcon, Func<bool>? show = null)
				: this(getUsername, icon, isActive, onclickUsername, (object)onclickIcon, show)
			{ }

			public UserAndLogoutEntry(Func<string> getUsername, string icon, Func<bool>? isActive, Action onclickUsername, Func<CommandAction> onclickIcon, Func<bool>? show = null)
				: this(getUsername, icon, isActive, onclickUsername, (object)onclickIcon, show)
			{ }

			private UserAndLogoutEntry(Func<string> getUsername, string icon, Func<bool>? isActive, Action onclickUsername, object onclickIcon, Func<bool>? show)
				: this(getUsername, icon, onclickIcon, show, new GenericClickStrategy(isActive!, onclickUsername))
			{ }

			private UserAndLogoutEntry(Func<string> getUsername, string icon, object onclickIcon, Func<bool>? show, IClickStrategy clickStrategy)
			{
				this.GetUsername = getUsername;
				this.Icon = icon;
				this.OnclickIcon = onclickIcon;
				this.Show = show;
				this.ClickStrategy = clickStrategy;
			}

			public VNode? Render(Func<bool>? showIcon = null)
			{
				var icon = DOM.Icon(Icon, Styles.NavItem);
				icon.OnClick = OnclickIcon;

				if (Show?.Invoke() ?? true)
				{
					return Div(Styles.NavItem,
						Row(Styles.NavLink & (ClickStrategy.IsActive() ? Styles.Active : null) & Styles.NavLinkSidebar,
							ClickStrategy.Click,
							FlowText(GetUsername(), Styles.BaseMarginRight),
							icon
						));
				}

				return null;
			}

			/// <summary>
			/// Used by SidebarModule.Render for the top row. Unlike Render, it puts the menu toggle
			/// icon first, shows the username as truncated text and applies no active style.
			/// </summary>
			public VNode? RenderRaw(VNode menuToggleIcon)
			{
				var icon = DOM.Icon(Icon, Styles.NavItem, Styles.MenuToggleHoverBase, false);
				icon.OnClick = OnclickIcon;

				if (Show?.Invoke() ?? true)
				{
					return Div(Styles.NavItem,
						Row(Styles.NavLinkSidebar & Styles.MenuToggleRow,
							ClickStrategy.Click,
							menuToggleIcon,
							Text(GetUsername(), BasicStyles.TextOverflowEllipsis & BasicStyles.W6C & Styles.MenuToggleHoverBase),
							icon
						));
				}

				return null;
			}
		}

		public class ExpandableEntryContainer : IMenuElement
		{
			private readonly InternationalString? Title;
			private readonly string? Icon;
			/// <summary>
			/// Internal so the SidebarModule constructor can reach clickable entries inside
			/// containers.
			/// </summary>
			internal IMenuElement[] Entries { get; }
			private readonly Func<bool>? Show;
			private readonly Func<bool>? ShowSubItems;
			/// <summary>
			/// Open state of this dropdown, toggled by clicking its header; starts closed.
			/// </summary>
			private bool IsExpanded;

			public ExpandableEntryContainer(InternationalString? title, string? icon, IEnumerable<IMenuElement> entries, Func<bool>? show = null, Func<bool>? showSubItems = null)
			{
				this.Title = title;
				this.Icon = icon;
				this.Entries = entries.ToArray();
				this.Show = show;
				this.ShowSubItems = showSubItems;
			}

			public VNode? Render(Func<bool>? showIcon = null)
			{
				// Sub-items are rendered with ShowSubItems as their icon predicate, before the
				// Show check. Their count decides the layout: none yields null, one yields that
				// entry alone, and more yield a dropdown.
				var subItems = Entries
					.Select(e => e.Render(ShowSubItems))
					.WhereNotNull()
					.ToArray();

				if (!(Show?.Invoke() ?? true))
				{
					return null;
				}

				if (subItems.Length == 0)
				{
					return null;
				}

				// The single entry is rendered a second time without the icon predicate, so it
				// shows its icon; a container with one visible MenuEntry displays as that plain
				// entry.
				if (subItems.Length == 1)
				{
					// we render the entry directly without creating a sub menu, as we only have one entry
					return Entries
						.Select(e => e.Render())
						.WhereNotNull()
						.FirstOrDefault();
				}

				// The Open and Show styles are added only while expanded; a null Icon becomes an
				// empty string.
				return Div((Styles.NavItem & Styles.NavDropdown) & (IsExpanded ? Styles.Open : null),
					Div((Styles.NavLink & Styles.NavDropdownToggle) & Styles.NavLinkSidebar, () => this.IsExpanded = !this.IsExpanded,
						DOM.Icon("fas fa-angle-down", Styles.ToggleIcon),
						(showIcon?.Invoke() ?? true) ? DOM.Icon(Icon ?? "", Styles.NavIcon).AndStyle(Styles.NoMargin) : null,
						FlowText(Title, Styles.BaseMarginRight)),
					Div((Styles.NavDropdownItems & (IsExpanded ? Styles.Show : null)),
						subItems
					)
				);
			}
		}
	}
}
