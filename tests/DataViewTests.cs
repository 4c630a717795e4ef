/*
 * Exercises the data display components through the Ui.Page test renderer. It covers a sortable
 * table and its paginated form, the pager's page window and range text, tabs, the calendar with a
 * custom part renderer, the countdown timer, and the c3 charts with their configuration text. Each
 * test renders a component, drives it with clicks on texts or icons, and checks the resulting
 * nodes, scripts, libraries or JSON fragments. The constructor pins the culture so that month
 * names and decimal numbers in the expected strings match.
 */
using System.Globalization;
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Components.C3;

namespace ALBELOR.MUI.Tests;

public class DataViewTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. With the invariant
    /// culture, month names such as "February 2031" and two-decimal numbers such as "100.00" in the
    /// chart strings come out the same on any machine.
    /// </summary>
    public DataViewTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    record Person(string Name, int Age, bool Active);

    /// <summary>
    /// Cid and Ada share the age 30 while Bob is 20. That tie is what lets the sorting test tell a
    /// primary sort key from a secondary one.
    /// </summary>
    static readonly Person[] People = [new("Cid", 30, true), new("Ada", 30, false), new("Bob", 20, true)];

    /// <summary>
    /// One column of each kind. Age shows its number as text but sorts by the int, and Tag shows
    /// "*" plus the name while sorting by the plain name, so the displayed text and the sort value
    /// differ for those two.
    /// </summary>
    static TableComponent<Person>.BaseColumn[] Columns() =>
    [
        new TableComponent<Person>.TextColumn("Name", p => p.Name, 10),
        new TableComponent<Person>.TextColumn("Age", p => p.Age.ToString(), 5, p => p.Age),
        new TableComponent<Person>.CheckboxColumn("Active", p => p.Active, 5),
        new TableComponent<Person>.RenderedColumn("Tag", p => DOM.Text("*" + p.Name), 5, p => p.Name),
    ];

    /// <summary>
    /// Reads the first text of every table row, which is the Name cell, giving the row order after
    /// each click.
    /// </summary>
    static IEnumerable<string> FirstCells(Renderer page) => page.Nodes.Where(n => n.HasClass("TableRow")).Select(r => r.Texts.First());

    [Fact]
    public void TableShowsCellsSortsByClickedHeadersAndReportsRowClicks()
    {
        Person? clicked = null;
        var page = Ui.Page(() => TableComponent<Person>.Use(People, Columns(), p => clicked = p));
        var row = page.Nodes.First(n => n.HasClass("TableRow"));
        // The checkbox cell comes out as markup text beginning with '<', so it is filtered out
        // here and checked on the next line. Cid is active, so the checked-square icon is
        // expected.
        Assert.Equal(["Cid", "30", "*Cid"], row.Texts.Where(t => !t.StartsWith('<')));
        Assert.Contains("far fa-check-square", row.Texts.Single(t => t.StartsWith('<')));

        // Repeated clicks on one header cycle through ascending, descending and back to the input
        // order: Ada Bob Cid, then Cid Bob Ada, then Cid Ada Bob.
        page.Click("Name");
        Assert.Equal(["Ada", "Bob", "Cid"], FirstCells(page));
        page.Click("Name");
        Assert.Equal(["Cid", "Bob", "Ada"], FirstCells(page));
        page.Click("Name");
        Assert.Equal(["Cid", "Ada", "Bob"], FirstCells(page));

        // Clicking Age and then Name keeps Age as the first key and adds Name as the second. Bob
        // (20) comes first, then the two aged 30 ordered by name, Ada before Cid; a Name-first
        // order would have given Ada Bob Cid.
        page.Click("Age");
        page.Click("Name");
        Assert.Equal(["Bob", "Ada", "Cid"], FirstCells(page));

        // Clicking any cell text of a row passes that row's record to the callback; Bob is
        // People[2].
        page.Click("Bob");
        Assert.Equal(People[2], clicked);
    }

    [Fact]
    public void PaginatedTablePagesTheSortedRows()
    {
        // 25 people P01 to P25 whose age equals their number, shown ten per page.
        var people = Enumerable.Range(1, 25).Select(i => new Person($"P{i:00}", i, false)).ToArray();
        var page = Ui.Page(() => TableComponent<Person>.UsePaginated(people, Columns(), people.Length, 10));
        // Two clicks on Age give descending age, P25 down to P01. Page 2 then holds positions 11
        // to 20, which are P15 down to P06, hence Range(6, 10) reversed and the text "11-20 / 25".
        page.Click("Age");
        page.Click("Age");
        page.Click("2");

        Assert.Equal(Enumerable.Range(6, 10).Reverse().Select(i => $"P{i:00}"), FirstCells(page));
        Assert.True(page.Shows("11-20 / 25"));
    }

    /// <summary>
    /// Texts of the numbered page buttons in the pager's visible window.
    /// </summary>
    static IEnumerable<string?> PageButtons(Renderer page) => page.Nodes.Where(n => n.HasClass("PaginationFlowText")).Select(n => n.Node.Text);

    [Fact]
    public void PagerShowsAtMostFivePagesAroundTheCurrentOne()
    {
        // 100 items at ten per page make ten pages, of which a window of five buttons is shown.
        var page = Ui.Page(() => PagerComponent<int>.Use(Enumerable.Range(1, 100), 100, 10, i => DOM.Text($"item {i}")));
        Assert.Equal(["1", "2", "3", "4", "5"], PageButtons(page));
        // On page 1 the first-page and previous arrows have no effect, and the test expects Click
        // to return false for them.
        Assert.False(page.Click(page.Icon("fas fa-angle-double-left")));
        Assert.False(page.Click(page.Icon("fas fa-angle-left")));

        // Jumping to the last page moves the window to 6-10, shows item 100 and leaves the next
        // arrow without effect.
        page.Click(page.Icon("fas fa-angle-double-right"));
        Assert.Equal(["6", "7", "8", "9", "10"], PageButtons(page));
        Assert.True(page.Shows("item 100"));
        Assert.False(page.Click(page.Icon("fas fa-angle-right")));

        // Choosing page 6 centres the window on it, with two pages either side (4 to 8). One step
        // back then lands on page 5, whose range is 41-50.
        page.Click("6");
        Assert.Equal(["4", "5", "6", "7", "8"], PageButtons(page));
        page.Click(page.Icon("fas fa-angle-left"));
        Assert.True(page.Shows("41-50 / 100"));
    }

    [Fact]
    public void PagerTextCountsThePartialLastPageAndNoEntries()
    {
        // 23 items at ten per page: the third page holds only three entries, and its range text
        // ends at the total, 21-23, not 30.
        var page = Ui.Page(() => PagerComponent<int>.Use(Enumerable.Range(1, 23), 23, 10, i => DOM.Text($"item {i}")));
        page.Click("2");
        Assert.True(page.Shows("11-20 / 23"));
        page.Click("3");
        Assert.True(page.Shows("21-23 / 23"));

        // With no items the no-entries text is shown and Any finds nothing for "Pager".
        var empty = Ui.Page(() => PagerComponent<int>.Use([], 0, 10, i => DOM.Text($"item {i}")));
        Assert.True(empty.Shows(T.PaginationPageInfo_NoEntries));
        Assert.False(empty.Any("Pager"));
    }

    [Fact]
    public void TabsShowTheDefaultSwitchOnClickAndIgnoreDisabledOnes()
    {
        // Counts the runs of the default tab's additional action.
        int extra = 0;
        var page = Ui.Page(() => TabComponent.Use(
            new TabComponent.TabItem("One", () => DOM.Text("first")),
            new TabComponent.TabItem("Two", () => DOM.Text("second"), null, () => 3, IsDefault: true, AdditionalAction: () => extra++),
            new TabComponent.TabItem("Three", () => DOM.Text("third"), () => true)));
        // The tab marked IsDefault is shown first and the value 3 from its fourth argument is
        // visible. Its additional action has run exactly once on the first render.
        Assert.True(page.Shows("second"));
        Assert.True(page.Shows("3"));
        Assert.True(page.ByText("Two").Parent!.HasClass("Active"));
        Assert.Equal(1, extra);

        page.Click("One");
        Assert.True(page.Shows("first"));
        Assert.True(page.ByText("One").Parent!.HasClass("Active"));

        // Three's third argument returns true, which marks it Disabled. Clicking it is expected to
        // return false and leave the first tab showing.
        Assert.False(page.Click("Three"));
        Assert.True(page.Shows("first"));
        Assert.True(page.ByText("Three").Parent!.HasClass("Disabled"));
    }

    /// <summary>
    /// Calendar part renderer that allows past dates. It writes the month as "MMMM yyyy" next to a
    /// "back" text that calls OnClickBackwardsInTime, and writes each day as a two-digit text
    /// carrying its marker style.
    /// </summary>
    class PastRenderer : CalendarComponent.CalendarPartRenderer
    {
        public override Style CalendarStyle => new("past");
        protected override bool AllowDatesInPast => true;
        public override VNode RenderHeader(DateOnly day, Action<int> addMonths)
            => DOM.Row(DOM.Text(day.ToString("MMMM yyyy")), DOM.Text("back", null, () => OnClickBackwardsInTime(day, addMonths)));
        public override VNode RenderDay(DateOnly date, Style markers, Action<DateOnly>? onclick)
            => DOM.Text(date.ToString("dd"), markers, () => onclick?.Invoke(date));
    }

    [Fact]
    public void CalendarShowsTheMonthAndMovesOnlyForwardFromToday()
    {
        var today = DateOnly.FromDateTime(DateTime.Today);
        var clicked = new List<DateOnly>();
        // The first function lets only the 15th be clicked and the second marks the 20th as
        // selected; clicks arrive in the clicked list.
        var page = Ui.Page(() => CalendarComponent.Use(d => d.Day == 15, d => d.Day == 20, clicked.Add));
        var month = today.ToString("MMMM yyyy");
        Assert.True(page.Shows(month));
        // Day cells are the two-character texts starting with a digit, so their count equals the
        // month's days. Seven weekday captions head the grid.
        Assert.Equal(DateTime.DaysInMonth(today.Year, today.Month), page.Nodes.Count(n => n.Node.Text?.Length == 2 && char.IsDigit(n.Node.Text[0])));
        Assert.Equal(7, page.Nodes.Count(n => n.Node.Text is "Sun" or "Mon" or "Tue" or "Wed" or "Thu" or "Fri" or "Sat"));
        Assert.True(page.Nodes.Single(n => n.Node.Text == today.ToString("dd")).HasClass("CalendarCurrentDay"));
        Assert.True(page.ByText("20").HasClass(MarkerStyles.Selected.CSSName!));

        // The 3rd fails the first function, so only the 15th reaches the callback.
        page.Click("15");
        page.Click("03");
        Assert.Equal([new DateOnly(today.Year, today.Month, 15)], clicked);

        // From the current month the left chevron stays on that month; the right chevron then
        // advances one month.
        page.Click(page.Icon("fas fa-chevron-left"));
        Assert.True(page.Shows(month));
        page.Click(page.Icon("fas fa-chevron-right"));
        Assert.True(page.Shows(today.AddMonths(1).ToString("MMMM yyyy")));
        // Back from a day of next month that lies before today's day still reaches this month.
        var next = Ui.Page(() => CalendarComponent.Use(_ => true, _ => false, null, startDay: today.AddDays(1 - today.Day).AddMonths(1)));
        next.Click(next.Icon("fas fa-chevron-left"));
        Assert.True(next.Shows(month));

        // February 2031 has 28 days, so with PastRenderer and a start in that month no "29" is
        // rendered. Two steps back cross the year end to December 2030.
        var past = Ui.Page(() => CalendarComponent.Use(_ => true, _ => false, null, new PastRenderer(), new DateOnly(2031, 2, 10)));
        Assert.True(past.Shows("February 2031"));
        Assert.False(past.Shows("29"));
        past.Click("back");
        past.Click("back");
        Assert.True(past.Shows("December 2030"));
    }

    [Fact]
    public void TimerSendsItsCountdownScriptOnce()
    {
        // A fixed UTC instant and a time of day; for the time of day only the time part is
        // expected in its script.
        var target = new DateTimeOffset(2030, 1, 2, 3, 4, 5, TimeSpan.Zero);
        var page = Ui.Page(() => DOM.Col(TimerComponent.Use(target), TimerComponent.Use(new TimeOnly(23, 59, 58))));
        // The second Render must send no further scripts, so the count stays at one per timer.
        page.Render();

        Assert.Equal(2, page.Scripts.Count());
        Assert.Contains("new Date('2030-01-02T03:04:05.000+00:00')", page.Scripts.First());
        Assert.Contains("T23:59:58.000", page.Scripts.Last());
        // The visible text before any script runs is expected to read 00:00:00.
        Assert.True(page.Shows("00:00:00"));
    }

    [Fact]
    public void ChartComponentRegistersTheLibrariesAndSendsTheConfigurationOnce()
    {
        // Rendering a chart registers d3 and then c3 from the embedded scripts, in that order. It
        // sends one script that calls c3.generate with the line type.
        var page = Ui.Page(() => ChartComponent.Render(new LineChart([new Column("Sales", [1, 2])])));
        page.Render();

        Assert.Equal([ChartComponent.LoadEmbeddedJS("d3.min.js").Code, ChartComponent.LoadEmbeddedJS("c3.min.js").Code], page.Libraries.Select(l => l.Code));
        Assert.StartsWith("function (ref) { var chart = c3.generate({", page.Scripts.Single());
        Assert.Contains("type: 'line'", page.Scripts.Single());
    }

    [Fact]
    public void ChartConfigurationHoldsDataAndEverySetting()
    {
        // Sales has a colour, the group "g" and the last flag, which yields a dashed region; Cost
        // joins the same group.
        var sales = new Column("Sales", [1, 2], "#ff0000", "g", true);
        var cost = new Column("Cost", [3, 4], groupObject: "g");
        var chart = new SplineChart([sales, cost],
            new Size { Width = 100 }, new Padding { Left = 10 },
            new Legend { Position = Legend.Positions.inset, Inset = new LegendInset { Anchor = LegendInset.Anchors.topright, X = 10, Steps = 2 } },
            new Tooltip { Grouped = false }, new Zoom { Enabled = true, Type = Zoom.Types.drag },
            new Axis
            {
                Rotated = true,
                XAxis = new AxisX { Type = AxisXType.category, Categories = ["a", "b'c"], Label = new AxisLabel("X", "outer-center"), Padding = new AxisPaddingX(1, 2), Tick = new TickX { Rotate = 45, Culling = true, CullingMax = 3 } },
                YAxis = new AxisY { Min = 0, Tick = new TickY { Format = "d3.format('$')", Values = [0.125m] } },
                Y2Axis = new AxisY2 { Show = true, Default = (0, 12.5m) },
            },
            new Grid(new GridX(true), new GridY(lines: [new GridLine { Value = 5, Text = "limit", Position = GridLine.Positions.end, Class = "warn" }])),
            new PointSettings { Radius = 3, FocusExpand = new ExpandableRadius(true, 5), SelectRadius = 4 },
            new LineSettings(true, LineSettings.StepTypes.stepafter));

        var json = chart.ToJsonString();

        foreach (var part in new[]
        {
            $"columns: [[\"{sales.Name}\",1,2],[\"{cost.Name}\",3,4]]",
            $"names: {{'{sales.Name}': 'Sales','{cost.Name}': 'Cost'}}",
            $"groups: [['{sales.Name}','{cost.Name}']]",
            $"regions: {{'{sales.Name}':[{{style: 'dashed'}}]}}",
            $"colors: {{'{sales.Name}': '#ff0000'}}",
            "type: 'spline'",
            "size: { width: 100.00 }",
            "padding: { left: 10.00 }",
            "legend: { position: 'inset',inset: { anchor: 'top-right',x: 10.00,step: 2.00 } }",
            "tooltip: { grouped: false }",
            "zoom: { enabled: true,type: 'drag' }",
            "axis: { rotated: true,x: { label: { text: 'X', position: 'outer-center' },type: 'category',categories: ['a','b\\u0027c'],padding: { left: 1.00,right: 2.00 },tick: { culling: { max: 3 },rotate: 45.00 } }",
            "y: { min: 0.00,tick: { format: d3.format('$'),values: [0.13] } }",
            "y2: { show: true,default: [0.00, 12.50] }",
            "grid: { x: { show: true },y: { lines: [{value: 5,text: 'limit',position: 'end',class: 'warn'}] } }",
            "point: { r: 3.00,focus: {expand: { enabled: true,r: 5.00 }},select: {r: 4.00} }",
            "line: { connectNull: true,step: {type: 'step-after'} }",
        })
            Assert.Contains(part, json);
        // An AxisX left at its default type writes no type entry at all.
        Assert.DoesNotContain("type: 'Default'", new LineChart([sales], axis: new Axis { XAxis = new AxisX() }).ToJsonString());
    }

    [Fact]
    public void ChartTypesWriteTheirOwnBlocks()
    {
        // Each chart type adds its own block, with settings separated by a comma and a newline.
        // The donut label format is wrapped in a function (value, ratio, id) body, and the gauge
        // also writes its type and an empty-data label.
        Column[] data = [new Column("A", [1])];
        Assert.Contains("area: { zerobased: true }", new AreaChart(data, zerobased: true).ToJsonString());
        Assert.Contains("bar: { width: 0.50,\nzerobased: false }", new BarChart(data, width: 0.5m, zerobased: false).ToJsonString());
        Assert.Contains("pie: { expand: false,\nlabel: { show: true,threshold: 0.10 } }", new PieChart(data, expand: false, label: new LabelWithThreshold(0.1m)).ToJsonString());
        Assert.Contains("donut: { label: { show: true,format: function (value, ratio, id) { return value; } },\ntitle: 'Total',\nwidth: 20.00 }",
            new DonutChart(data, label: new LabelWithThreshold(format: "return value;"), title: "Total", width: 20).ToJsonString());
        var gauge = new GaugeChart(data, label: new Label(false), min: 0, max: 100, units: "%").ToJsonString();
        Assert.Contains("gauge: { label: { show: false },\nmin: 0.00,\nmax: 100.00,\nunits: '%' }", gauge);
        Assert.Contains("type: 'gauge'", gauge);
        Assert.Contains("empty: { label: { text: 'No data' } }", gauge);
    }
}
