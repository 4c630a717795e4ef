using System.Globalization;
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Components.C3;
using ALBELOR.Net;
using ALBELOR.Sys;
using ALBELOR.UI.Web;

namespace ALBELOR.MUI.Tests;

public class ControlsTests
{
    public ControlsTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    static RenderedNode Button(Renderer page, string title) => page.ByText(title).Parent!;

    [Fact]
    public void ButtonsGetTheirTypeAndSizeStylesAndClick()
    {
        foreach (DOM.ButtonType type in Enum.GetValues<DOM.ButtonType>())
            Assert.True(Button(Ui.Page(() => DOM.Button("b", type, () => { })), "b").HasClass("Btn" + type));
        foreach (var size in new[] { DOM.Size.Small, DOM.Size.Default, DOM.Size.Large })
            Assert.True(Button(Ui.Page(() => DOM.Button("b", DOM.ButtonType.Primary, () => { }, size)), "b").HasClass($"BtnSize{size}"));
        Assert.True(Button(Ui.Page(() => DOM.Button("b", DOM.ButtonType.Primary, () => { }, DOM.Size.Full)), "b").HasClass("BtnSizeLarge"));
        Assert.True(Button(Ui.Page(() => DOM.Button("b", DOM.ButtonType.Primary, () => null, DOM.Size.ExtraLarge)), "b").HasClass("BtnSizeLarge"));

        int clicks = 0;
        var page = Ui.Page(() => DOM.Col(DOM.Button("off", DOM.ButtonType.Primary, () => clicks++, false),
            DOM.Button("send", DOM.ButtonType.Success, () => new CommandAction(new Command(() => clicks += 10)))));
        Assert.True(Button(page, "off").HasClass("Disabled"));
        Assert.False(page.Click("off"));
        page.Click("send");
        Assert.Equal(10, clicks);
    }

    [Fact]
    public void IconButtonsTextsAndCheckBoxesRenderAndReact()
    {
        var clicked = new List<string>();
        bool state = false;
        var page = Ui.Page(() => DOM.Col(
            DOM.IconButton("fas fa-cog", () => clicked.Add("cog")),
            DOM.IconButton(DOM.IconButtonType.Trash, () => clicked.Add("trash")),
            DOM.IconButton(DOM.IconButtonType.Remove, () => clicked.Add("remove")),
            DOM.IconButton(DOM.IconButtonType.Add, () => new CommandAction(new Command(() => clicked.Add("add")))),
            DOM.DeleteButton(() => clicked.Add("x")),
            DOM.Text("plain", () => clicked.Add("text")),
            DOM.SuccessText("done"), DOM.InfoText("note"), DOM.AttentionText("careful"), DOM.DangerText("stop"),
            DOM.Info("help text"),
            DOM.CheckBox("Agree", () => state, s => state = s),
            DOM.H1("one"), DOM.H2("two"), DOM.H3("three"), DOM.H4("four"),
            DOM.WrappingRow(DOM.Text("wrapped")), DOM.WrappingCol(DOM.Text("wrapped col")), DOM.Fragment(DOM.Div(DOM.Text("inner")))));

        foreach (var (icon, name) in new[] { ("fas fa-cog", "cog"), ("fas fa-trash-alt", "trash"), ("fas fa-times", "remove"), ("fas fa-plus", "add") })
            page.Click(page.Icon(icon));
        page.Click("x");
        page.Click("plain");
        Assert.Equal(["cog", "trash", "remove", "add", "x", "text"], clicked);
        Assert.True(page.Icon("fas fa-cog").Parent!.HasClass("IconWrapper"));
        Assert.True(page.Icon("fas fa-trash-alt").Parent!.HasClass("RedIconWrapper"));
        Assert.True(page.Icon("fas fa-times").Parent!.HasClass("RedIconWrapper"));
        Assert.True(page.Icon("fas fa-plus").Parent!.HasClass("GreenIconWrapper"));
        Assert.True(page.ByText("x").HasClass("DeleteButton"));
        Assert.True(page.ByText("plain").HasClass("TextOverflowEllipsis"));

        foreach (var (text, style, icon) in new[] { ("done", "SuccessText", "fas fa-check"), ("note", "InfoText", "fas fa-info-circle"), ("careful", "AttentionText", "fas fa-exclamation-triangle"), ("stop", "DangerText", "fas fa-times") })
        {
            var message = page.ByText(text).Parent!;
            Assert.True(message.HasClass(style));
            Assert.Contains(message.Texts, t => t.Contains($"\"{icon} \""));
        }
        Assert.Equal("help text", page.Nodes.Single(n => n.Node.Tooltip != null).Node.Tooltip);
        Assert.Contains(ChartComponent.LoadEmbeddedJS("font-awesome.min.js").Code, page.Libraries.Select(l => l.Code));

        var selected = MarkerStyles.Selected.CSSName!;
        Assert.False(page.ByText("Agree").Parent!.HasClass(selected));
        page.Click("Agree");
        Assert.True(state);
        Assert.True(page.ByText("Agree").Parent!.HasClass(selected));

        Assert.Equal(["Header1", "Header2", "Header3", "Header4"], new[] { "one", "two", "three", "four" }.Select(t => page.ByText(t).Node.Style!.CSSName!.Split(' ').Single(c => c.StartsWith("Header"))));
        Assert.True(page.ByText("wrapped").Parent!.HasClass("FlexWrap"));
        Assert.Equal(VNodeType.Col, page.ByText("wrapped col").Parent!.Node.NodeType);
        Assert.Equal(VNodeType.Fragment, page.ByText("inner").Parent!.Parent!.Node.NodeType);
    }

    [Fact]
    public void InputFieldsShowLabelMarkersAndTheTextBelow()
    {
        string? name = null;
        var page = Ui.Page(() => DOM.Col(
            DOM.InputField("Name", name, s => name = s, errorText: name == "bad" ? "wrong" : null, oldValueText: "was empty"),
            DOM.InputWrapper("Wrapped", "w", _ => { }),
            DOM.ColorInput("Colour", "#ff0000", _ => { })));
        var wrapper = page.ByText("Name").Parent!;
        Assert.True(wrapper.HasClass("Empty"));
        Assert.True(page.ByText("was empty").HasClass("FloatLabelOldValueText"));

        page.Type("Name", "bad");
        Assert.Equal("bad", name);
        Assert.False(page.ByText("Name").Parent!.HasClass("Empty"));
        Assert.True(page.ByText("wrong").HasClass("FloatLabelErrorText"));
        Assert.False(page.Shows("was empty"));

        Assert.True(page.Nodes.Any(n => n.HasClass("InputGroup") && n.HasClass("FormGroup") && n.Texts.Contains("Wrapped")));
        Assert.Contains("type=\"color\"", page.Input("Colour").Node.CustomAttributes);
        Assert.True(page.ByText("Colour").Parent!.HasClass("W6C"));
    }

    [Fact]
    public void TextAreasAndSearchInputs()
    {
        foreach (var (size, style) in new[] { (DOM.Size.Small, "H3C"), (DOM.Size.Default, "H6C"), (DOM.Size.Large, "H12C"), (DOM.Size.ExtraLarge, "H25C"), (DOM.Size.Full, "H100") })
        {
            var area = Ui.Page(() => DOM.InputArea("Notes", "text", _ => { }, size: size));
            Assert.True(area.Input("Notes").HasClass(style));
            Assert.Contains("<textarea", area.Html());
        }

        string? query = "tea";
        var page = Ui.Page(() => DOM.SearchInput("Search", query, s => query = s));
        page.Click(page.Icon("fas fa-times-circle"));
        Assert.Null(query);
        Assert.Throws<InvalidOperationException>(() => page.Icon("fas fa-times-circle"));
    }

    [Fact]
    public void DateTimeAndLocalDateTimeInputsStayWithinMinAndMax()
    {
        DateOnly date = new(2020, 1, 1);
        TimeOnly time = new(23, 0);
        var local = LocalDateTime.FromDateTime(new DateTime(2026, 6, 1, 12, 0, 0));
        var page = Ui.Page(() => DOM.Col(
            DOM.DateInput("Date", date, d => date = d, min: new(2021, 1, 1), max: new(2021, 12, 31)),
            DOM.TimeInput("Time", time, t => time = t, min: new(8, 0), max: new(18, 0)),
            DOM.LocalDateTimeInput("When", local, l => local = l, max: LocalDateTime.FromDateTime(new DateTime(2026, 12, 31)))));

        Assert.Equal("2021-01-01", page.Input("Date").Node.Text);
        Assert.Equal("18:00", page.Input("Time").Node.Text);
        page.Type("Date", "2022-05-05");
        page.Type("Time", "07:00");
        page.Type("When", "2027-03-01T10:00");
        Assert.Equal(new DateOnly(2021, 12, 31), date);
        Assert.Equal(new TimeOnly(8, 0), time);
        Assert.Equal("2026-12-31T00:00", local.ToString("yyyy-MM-ddTHH:mm"));

        Assert.Throws<ArgumentException>(() => DOM.DateInput("Date", date, _ => { }, min: new(2022, 1, 1), max: new(2021, 1, 1)));
    }

    [Fact]
    public void TimeSpanInputEditsEachPartPerModeAndClampsIt()
    {
        var span = new TimeSpan(1, 2, 3, 4);
        var page = Ui.Page(() => DOM.Col(DOM.TimeSpanInput("Span", span, s => span = s, mode: DOM.TimeDisplayModes.DaysHoursMinutesSeconds),
            DOM.TimeSpanInput("Short", span, s => span = s, max: TimeSpan.FromHours(30), mode: DOM.TimeDisplayModes.MinutesSeconds, hideFormatInLabel: true)));

        Assert.Equal(["1", "02", "03", "04"], Enumerable.Range(0, 4).Select(i => page.Input("Span (d:hh:mm:ss)", i).Node.Text));
        page.Type(page.Input("Span (d:hh:mm:ss)", 1), "30");
        Assert.Equal(new TimeSpan(1, 23, 3, 4), span);
        page.Type(page.Input("Span (d:hh:mm:ss)", 0), "x");
        Assert.Equal(new TimeSpan(0, 23, 3, 4), span);

        Assert.Equal(["03", "04"], Enumerable.Range(0, 2).Select(i => page.Input("Short", i).Node.Text));
        page.Type(page.Input("Short", 1), "75");
        Assert.Equal(new TimeSpan(0, 0, 3, 59), span);
    }

    [Fact]
    public void PageCssHoldsTheMarkerAndCalendarStyles()
    {
        var html = Ui.Page(() => CalendarComponent.Use(_ => true, _ => false, null)).Html();
        Assert.Contains($".{MarkerStyles.Selected.CSSName} {{ box-shadow: 0px 0px 1px 2px yellow; }}", html);
        Assert.Contains($".{CalendarMarkerStyles.CalendarBody.CSSName} {{ min-width: 350px; max-width: 400px; font-size: .65em; }}", html);
        Assert.Contains($".{CalendarMarkerStyles.CalendarFirstRow.CSSName} .WeekRow > :first-child {{ border-left-style: solid; }}", html);
        Assert.Contains($".{CalendarMarkerStyles.CalendarDay.CSSName} {{ display: flex; flex: 1 1 auto;", html);
    }

    [Fact]
    public void ImageRepositoryServesFilesBelowItsFolderOnly()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        var images = Path.Combine(root, "img");
        Directory.CreateDirectory(Path.Combine(images, "a"));
        Directory.CreateDirectory(Path.Combine(root, "img2"));
        File.WriteAllBytes(Path.Combine(images, "a", "b.png"), [1, 2, 3]);
        File.WriteAllBytes(Path.Combine(images, "c"), [4]);
        File.WriteAllBytes(Path.Combine(root, "img2", "x.png"), [5]);
        var repository = new ImageRepository(images, "pictures");

        var page = Ui.Page(() => repository.Image(Path.Combine(images, "a", "b.png")));
        Assert.Equal("pictures?file=a%2Fb.png", page.Tree!.Node.Value);
        Assert.Contains("<img", page.Html());

        HttpHandlerArgs Request(string file) => new(new HttpRequest(new Dictionary<string, string> { ["file"] = file }));

        var png = Request("a/b.png");
        Assert.True(repository.HandleRequest(png));
        Assert.Equal(("image/png", "b.png", new DateTime(2100, 1, 1)), (png.Response!.Content!.MimeType, png.Response.Content.FileName, png.Response.Expires));
        Assert.Equal([1, 2, 3], png.Response.Content.Content);

        var withoutExtension = Request("c.png");
        repository.HandleRequest(withoutExtension);
        Assert.Equal([4], withoutExtension.Response!.Content!.Content);

        var missing = Request("none.png");
        Assert.True(repository.HandleRequest(missing));
        Assert.Null(missing.Response);

        Assert.ThrowsAny<Exception>(() => repository.HandleRequest(Request("../img2/x.png")));
        Assert.ThrowsAny<Exception>(() => repository.HandleRequest(Request("../../x.png")));
        Assert.ThrowsAny<Exception>(() => repository.Image(Path.Combine(root, "img2", "x.png")));
    }

    [Fact]
    public void MimeContentAndNodeExtensions()
    {
        var content = Tools.GetMimeContent("My File.PDF", [1]);
        Assert.Equal(("my_file.pdf", "application/pdf"), (content.FileName, content.MimeType));
        Assert.Equal("image/svg+xml", ((IMimeContent)DOM.CreateMimeContent("logo.svg", _ => { })).MimeType);

        var ran = new List<string>();
        var page = Ui.Page(() => DOM.Text("save", () => ran.Add("click"))
            .WithContent(() => { ran.Add("first"); return DOM.CreateMimeContent("a.txt", _ => { }); })
            .WithContent(() => { ran.Add("second"); return DOM.CreateMimeContent("b.txt", _ => { }); })
            .WithStyle(new Style("extra")));
        page.Click("save");
        Assert.Equal(["click", "first", "second"], ran);
        Assert.Equal("b.txt", page.LastDownload!.FileName);
        Assert.True(page.ByText("save").HasClass("extra"));
        Assert.True(page.ByText("save").HasClass("TextOverflowEllipsis"));
        Assert.Null(VNodeExtensions.WithStyle(null!, new Style("extra")));
    }
}
