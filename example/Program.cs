// A short application using ALBELOR.MUI through the framework stand-in: it renders a sidebar layout,
// opens the overview page, sorts the table by name and writes the page as HTML.
using ALBELOR.CSS;
using ALBELOR.MUI;
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Components.C3;
using ALBELOR.MUI.Controller;
using ALBELOR.MUI.Form;
using ALBELOR.UI.React;
using static ALBELOR.MUI.Components.MenuClasses;
using DOM = ALBELOR.MUI.DOM;

// StylesBase gets the theme name; only the rules that GetRules returns are used, as the page's CSS
// text.
var styles = new ExampleStyles("light");
var app = new ExampleController();
// The rules are written out as CSS, one per line. The Renderer renders app.Render once in its
// constructor, so the first click below already finds nodes.
var renderer = new Renderer(app.Render, string.Join("\n", styles.GetRules().Select(r => r.ToString())));

// Each click looks up the first node showing exactly this text and throws
// InvalidOperationException when there is none. It then renders again, so "Name" is looked up in
// the tree left by clicking "Overview".
renderer.Click("Overview");
renderer.Click("Name");

// The first command-line argument is the output path. Without one the page goes to page.html,
// relative to the current directory, which GetFullPath also resolves against.
var path = args.FirstOrDefault() ?? "page.html";
File.WriteAllText(path, renderer.Html());
Console.WriteLine($"wrote {Path.GetFullPath(path)}");

record Product(string Name, decimal Price, bool InStock);

class ExampleStyles(string theme) : StylesBase<ExampleStyles>(theme)
{
    Rule Body => ALBELOR.CSS.DOM.Def("body", ALBELOR.CSS.DOM.Margin("0"));
}

class ProductForm : Form<Product>
{
    public readonly EditField<string> Name;
    public readonly PriceEditField Price = new();

    public ProductForm(Product product) : base(product)
    {
        // The field's original is the record's Name, and typed text is taken unchanged, so Apply
        // never fails on conversion; errors stay hidden until ShowErrors is set.
        Name = new(() => product.Name, s => s, s => ErroneousState.NoWhiteSpaceString(s));
    }
}

class ExampleController : BaseSidebarController
{
    static readonly Product[] Products =
    [
        new("Tea", 3.5m, true),
        new("Coffee", 4.2m, false),
        new("Apple juice", 2.9m, true),
    ];

    /// <summary>
    /// The form edits the first product, Tea. Product is a positional record whose properties
    /// cannot be set, so the original that HasChanged compares against stays Tea.
    /// </summary>
    readonly ProductForm Form = new(Products[0]);

    /// <summary>
    /// Each page's controller is built on the Lazy's first Value. The last two lambdas let the
    /// sidebar read and replace CurrentContent.
    /// </summary>
    protected override SidebarModule CreateSidebar() => new(
        new IMenuElement[]
        {
            new SidebarModule.UserAndLogoutEntry(() => "Ada", "fas fa-sign-out-alt", () => false, () => { }, () => { }),
            new SidebarModule.MenuEntry("Overview", "fas fa-table", new Lazy<IController>(() => new FuncControllerAdapter(RenderOverview, () => DOM.H2("Products")))),
            new SidebarModule.MenuEntry("Edit", "fas fa-edit", new Lazy<IController>(() => new FuncControllerAdapter(RenderForm))),
        },
        () => CurrentContent,
        controller => CurrentContent = controller);

    /// <summary>
    /// Static because it reads only the static products. Prices are shown with two decimals in the
    /// current culture, so 4.2 reads 4.20.
    /// </summary>
    static VNode RenderOverview() => DOM.Col(
        TableComponent<Product>.Use(Products,
        [
            new TableComponent<Product>.TextColumn("Name", p => p.Name, 10),
            new TableComponent<Product>.TextColumn("Price", p => p.Price.ToString("N2"), 6, p => p.Price),
            new TableComponent<Product>.CheckboxColumn("In stock", p => p.InStock, 6),
        ]),
        ChartComponent.Render(new LineChart(
            [new Column("Sales", [3, 5, 2, 8]), new Column("Returns", [1, 0, 2, 1])],
            size: new Size { Height = 240, Width = 480 })));

    /// <summary>
    /// The dialog text is built by its delegate, so it shows the form's change count at the time it
    /// is rendered.
    /// </summary>
    VNode RenderForm() => DOM.Col(
        Form.Name.Render("Name"),
        Form.Price.Render("Price"),
        ModalComponent.Use(open => DOM.Button("Details", DOM.ButtonType.Primary, open), "Details",
            () => DOM.Text($"{Form.NumberOfChanges} change(s)"), [ModalComponent.Close]));
}
