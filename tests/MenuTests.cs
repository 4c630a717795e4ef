/*
 * Tests for the sidebar and tile-top-bar menus and for the controllers that lay out pages around
 * them. Menu entries either switch the active controller through a getter and setter pair or run
 * their own actions. The layout controllers take header, footer, main and side content from the
 * active view and fall back to their defaults where the view gives nothing. Assertions read the
 * visible texts, leaving out markup strings such as icons.
 */
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Controller;
using static ALBELOR.MUI.Components.MenuClasses;
using static ALBELOR.MUI.Components.SidebarModule;
using static ALBELOR.MUI.Components.TileMenuModule;

namespace ALBELOR.MUI.Tests;

public class MenuTests
{
    /// <summary>
    /// A lazily created controller whose view is just the given text. The Lazy instance is what the
    /// menus store and compare as the active entry.
    /// </summary>
    static Lazy<IController> Page(string text) => new(() => new FuncControllerAdapter(() => DOM.Text(text)));

    [Fact]
    public void SidebarSwitchesControllersAndRendersEveryKindOfEntry()
    {
        Lazy<IController>? active = null;
        var home = Page("home");
        var reports = Page("reports");
        bool loggedOut = false;
        int custom = 0;
        var module = new SidebarModule(new IMenuElement[]
        {
            new MenuEntry("Reports", "fas fa-chart-bar", reports, getBadgeCount: () => 4),
            new UserAndLogoutEntry(() => "Ada", "fas fa-sign-out-alt", home, () => loggedOut = true),
            new TitleEntry("Section"),
            new Divider(),
            new MenuEntry("Custom", "fas fa-star", () => custom > 0, () => custom++),
            new MenuEntry("Hidden", "fas fa-eye", home, show: () => false),
            new ExpandableEntryContainer("Single", "fas fa-folder", [new MenuEntry("Only", "fas fa-file", home)]),
            new ExpandableEntryContainer("More", "fas fa-folder", [new MenuEntry("Sub1", "fas fa-file", reports), new MenuEntry("Sub2", "fas fa-file", home)]),
        }, () => active, c => active = c);
        var page = Ui.Page(module.Render);

        // The hidden entry and the divider add no text, and the badge adds "4". The single-child
        // container shows its one entry "Only" without its own title, while "More" keeps its
        // title.
        Assert.Equal(["Ada", "Reports", "4", "Section", "Custom", "Only", "More", "Sub1", "Sub2"], page.Tree!.Texts.Where(t => !t.StartsWith('<')));

        page.Click("Reports");
        Assert.Same(reports, active);
        Assert.True(page.ByText("Reports").Parent!.HasClass("Active"));
        page.Click("Ada");
        Assert.Same(home, active);
        Assert.False(page.ByText("Reports").Parent!.HasClass("Active"));

        page.Click("Custom");
        Assert.Equal(1, custom);
        Assert.True(page.ByText("Custom").Parent!.HasClass("Active"));

        Assert.False(page.ByClass("NavDropdownItems").HasClass("Show"));
        page.Click("More");
        Assert.True(page.ByClass("NavDropdownItems").HasClass("Show"));

        // The logout icon runs its callback and also makes the entry's controller, home, active.
        page.Click(page.Icon("fas fa-sign-out-alt"));
        Assert.True(loggedOut);
        Assert.Same(home, active);

        page.Click(page.Icon("fas fa-bars"));
        // The bars icon collapses the sidebar, so the module renders nothing.
        Assert.Null(page.Tree);
    }

    [Fact]
    public void ShorthandEntriesNeedTheActiveControllerAccessors()
    {
        // Entries that switch controllers need both the getter and the setter of the active
        // controller. Leaving out both, or giving only the getter, throws, including for entries
        // nested in a container.
        Assert.Throws<ArgumentException>(() => new SidebarModule([new MenuEntry("X", "fas fa-x", Page("x"))]));
        Assert.Throws<ArgumentException>(() => new SidebarModule([new ExpandableEntryContainer("C", null, [new MenuEntry("X", "fas fa-x", Page("x"))])], () => null));
    }

    [Fact]
    public void UserEntryIconRunsItsLogoutCommand()
    {
        bool loggedOut = false, nameClicked = false;
        // When logout is given as a function returning a CommandAction, the icon executes that
        // command and not the name's action.
        var module = new SidebarModule([new UserAndLogoutEntry(() => "Ada", "fas fa-sign-out-alt", () => false, () => nameClicked = true,
            () => new CommandAction(new Command(() => loggedOut = true)))]);
        var page = Ui.Page(module.Render);

        page.Click(page.Icon("fas fa-sign-out-alt"));
        Assert.True(loggedOut);
        Assert.False(nameClicked);
        page.Click("Ada");
        Assert.True(nameClicked);
    }

    class App : BaseSidebarController
    {
        public Lazy<IController> Full = new(() => new FuncControllerAdapter(() => DOM.Text("content"), () => DOM.Text("header"), () => DOM.Text("footer"), () => DOM.Text("right")));
        /// <summary>
        /// This view sets only the main content, so header, footer and right sidebar fall back to
        /// the defaults.
        /// </summary>
        public Lazy<IController> Partial = new(() => new FuncControllerAdapter(() => new ControllerView(DOM.Text("only content"))));

        protected override SidebarModule CreateSidebar() => new(
            [new MenuEntry("Full", "fas fa-a", Full), new MenuEntry("Partial", "fas fa-b", Partial), new UserAndLogoutEntry(() => "Ada", "fas fa-sign-out-alt", () => false, () => { }, () => { })],
            () => CurrentContent, c => CurrentContent = c);

        protected override VNode? RenderDefaultHeaderContent() => DOM.Text("default header");
        protected override VNode? RenderDefaultFooterContent() => DOM.Text("default footer");
        protected override VNode? RenderDefaultRightSidebarContent() => DOM.Text("default right");
        protected override VNode? RenderDefaultMainContent() => DOM.Text("default main");
    }

    [Fact]
    public void SidebarControllerFillsTheLayoutFromTheViewOrItsDefaults()
    {
        var app = new App();
        var page = Ui.Page(app.Render);
        // The order of texts gives the layout: header, sidebar, main, right sidebar, footer.
        Assert.Equal(["default header", "Ada", "Full", "Partial", "default main", "default right", "default footer"], page.Tree!.Texts.Where(t => !t.StartsWith('<')));

        page.Click("Full");
        Assert.Equal(["header", "Ada", "Full", "Partial", "content", "right", "footer"], page.Tree!.Texts.Where(t => !t.StartsWith('<')));

        page.Click("Partial");
        Assert.Equal(["default header", "Ada", "Full", "Partial", "only content", "default right", "default footer"], page.Tree!.Texts.Where(t => !t.StartsWith('<')));
    }

    [Fact]
    public void FullHeightSidebarCollapsesToABarsButton()
    {
        var page = Ui.Page(new App().RenderFullHeightSidebar);
        page.Click("Full");
        // In the full-height layout the sidebar comes first, then header, content, footer and
        // right sidebar.
        Assert.Equal(["Ada", "Full", "Partial", "header", "content", "footer", "right"], page.Tree!.Texts.Where(t => !t.StartsWith('<')));

        // The bars icon toggles only the sidebar; the main content stays shown.
        page.Click(page.Icon("fas fa-bars"));
        Assert.False(page.Shows("Partial"));
        Assert.True(page.Shows("content"));

        page.Click(page.Icon("fas fa-bars"));
        Assert.True(page.Shows("Partial"));
    }

    [Fact]
    public void ScrollContainerShowsAControllerView()
    {
        var page = Ui.Page(() => DOM.ScrollContainer(new ControllerView(DOM.Text("c"), DOM.Text("h"), DOM.Text("f"))));
        // The container shows header, content and footer in that order, and a null view yields a
        // null node.
        Assert.Equal(["h", "c", "f"], page.Tree!.Texts);
        Assert.Null(DOM.ScrollContainer(null));
    }

    class Topbar : BaseTopbarController
    {
        public int Clicks;
        public bool LoggedOut;

        /// <summary>
        /// Tiles that return a node become page content through SetContent, with their own header
        /// and footer. Tiles with an action just run it.
        /// </summary>
        protected override TileMenuModule CreateTopbar() => new(
            content => SetContent(content, () => DOM.Text("tile header"), () => DOM.Text("tile footer")),
            new UserAndLogoutTile(() => "Ada", "fas fa-sign-out-alt", () => DOM.Text("profile page"), () => LoggedOut = true),
            new TileEntryRow(new TileEntry("Count", "fas fa-plus", () => Clicks++), new TileEntry("Hidden", "fas fa-eye", () => { }, () => false),
                new TileEntry("Reports", "fas fa-chart-bar", () => DOM.Text("reports page"))),
            new TileEntryRow(new BadgeTile("Inbox", "fas fa-inbox", () => DOM.Text("inbox page"), () => 0)));

        protected override VNode? RenderFooterContent() => DOM.Text("default footer");
    }

    [Fact]
    public void TileMenuRunsTilesShowsTheirContentAndGoesHome()
    {
        var app = new Topbar();
        var page = Ui.Page(app.Render);
        Assert.Equal(["Ada", "Count", "Reports", "Inbox", "0", "default footer"], page.Tree!.Texts.Where(t => !t.StartsWith('<')));
        // The hidden tile is left out, and the navigation's only child holds the two tile rows.
        Assert.Equal(2, page.ByClass("TopbarNav").Children.Single().Children.Count);

        page.Click("Count");
        Assert.Equal(1, app.Clicks);

        page.Click("Reports");
        // A content tile replaces the menu and the default footer with its page, header and
        // footer. The user tile stays visible.
        Assert.Equal(["tile header", "Ada", "reports page", "tile footer"], page.Tree!.Texts.Where(t => !t.StartsWith('<')));

        page.Click(page.ByClass("TopbarHomeButton"));
        Assert.True(page.Shows("Count"));
        Assert.False(page.Shows("tile header"));
        Assert.True(page.Shows("default footer"));

        page.Click("Ada");
        Assert.True(page.Shows("profile page"));
        page.Click(page.Icon("fas fa-sign-out-alt"));
        Assert.True(app.LoggedOut);
    }

    [Fact]
    public void UserTileWithAnActionKeepsThePageAndRunsItsLogoutCommand()
    {
        int nameClicks = 0;
        bool loggedOut = false;
        Func<VNode>? content = null;
        var module = new TileMenuModule(c => content = c,
            new UserAndLogoutTile(() => "Bob", "fas fa-sign-out-alt", () => nameClicks++, () => new CommandAction(new Command(() => loggedOut = true))));
        // Content starts as the menu itself. The name's action does not replace it, so it is still
        // non-null after the click.
        content = module.RenderMenu;
        var page = Ui.Page(() => DOM.Col(module.UserLogoutTile.Render(), content?.Invoke()));

        page.Click("Bob");
        Assert.Equal(1, nameClicks);
        Assert.NotNull(content);

        page.Click(page.Icon("fas fa-sign-out-alt"));
        Assert.True(loggedOut);
    }
}
