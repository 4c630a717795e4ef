/*
 * Tests the dialog and dropdown components through the Ui.Page test renderer. It covers plain and
 * stateful modals, deletion confirmation, the dropdown picker with groups, its create dialog and
 * the hamburger menu, enum, id and language pickers, multi-selection, searchable dropdowns, the
 * popper and the expandables. Each test opens a component by clicking its trigger text or icon,
 * acts inside it, and checks what is shown, which callbacks ran and whether the modal is still
 * open. Failures come from commands or handlers that throw while a local flag is set, so one test
 * can check both the failed and the successful path.
 */
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Components.Search;
using ALBELOR.MUI.Form;
using ALBELOR.Sys;

namespace ALBELOR.MUI.Tests;

public class DialogTests
{
    /// <summary>
    /// A modal counts as open when its outer container carries both ModalOuterContainer and Show.
    /// </summary>
    static bool IsOpen(Renderer page) => page.Nodes.Any(n => n.HasClass("ModalOuterContainer") && n.HasClass("Show"));

    [Fact]
    public void ModalOpensClosesAndShowsButtonErrors()
    {
        // While fail is true the Risky button throws before it can close the modal.
        bool fail = true;
        string? callerError = null;
        // The open callback is handed to the trigger button, and each button factory receives the
        // close action. Send returns a CommandAction whose command always throws and whose second
        // argument receives the error.
        var page = Ui.Page(() => ModalComponent.Use(open => DOM.Button("Open", DOM.ButtonType.Primary, open), "Title", () => DOM.Text("Body"),
        [
            ModalComponent.Cancel,
            ModalComponent.Close,
            close => DOM.Button("Risky", DOM.ButtonType.Danger, () => { if (fail) throw new Exception("boom"); close(); }),
            close => DOM.Button("Send", DOM.ButtonType.Primary, () => new CommandAction(new Command(() => throw new Exception("refused")), e => callerError = e.Message)),
        ]));
        Assert.False(IsOpen(page));

        // Four ways to close are tried in turn, each after reopening: Cancel, Close, the times
        // icon and a click on the outer container itself.
        foreach (var closeIt in new Action[] { () => page.Click("Cancel"), () => page.Click("Close"),
                     () => page.Click(page.Icon("fas fa-times")), () => page.Click(page.ByClass("ModalOuterContainer")) })
        {
            page.Click("Open");
            Assert.True(IsOpen(page));
            closeIt();
            Assert.False(IsOpen(page));
        }

        // An exception from a button handler keeps the modal open and shows its message. Once the
        // handler succeeds and closes, the message is gone as well.
        page.Click("Open");
        page.Click("Risky");
        Assert.True(IsOpen(page));
        Assert.True(page.Shows("boom"));
        fail = false;
        page.Click("Risky");
        Assert.False(IsOpen(page));
        Assert.False(page.Shows("boom"));

        // A failing CommandAction both shows its message in the modal and passes the exception to
        // the caller's handler.
        page.Click("Open");
        page.Click("Send");
        Assert.True(page.Shows("refused"));
        Assert.Equal("refused", callerError);
    }

    /// <summary>
    /// Mutable holder whose Name the picker's create dialog writes through its input field.
    /// </summary>
    class Box(string name)
    {
        public string Name = name;
    }

    [Fact]
    public void StateModalHandsItsObjectToBodyAndButtons()
    {
        // The object passed to open reaches the body and every button factory, so the body reads
        // "Body x" and the button "Save x". Before open, no body is rendered.
        var page = Ui.Page(() => ModalComponent<Box>.Use(open => DOM.Button("Edit", DOM.ButtonType.Primary, () => open(new Box("x"))), "Box",
            box => DOM.Text("Body " + box.Name), [(box, close) => DOM.Button("Save " + box.Name, DOM.ButtonType.Primary, close)]));
        Assert.False(page.Shows("Body x"));

        page.Click("Edit");
        Assert.True(page.Shows("Body x"));

        page.Click("Save x");
        Assert.False(page.Shows("Body x"));
    }

    [Fact]
    public void ModalSizesGiveTheirStyles()
    {
        // Each size adds its own class beside ModalDialog; without a size the style name is
        // exactly ModalDialog with nothing added.
        foreach (var (size, style) in new[] { (DOM.ModalSize.Small, "ModalSm"), (DOM.ModalSize.Large, "ModalLg"), (DOM.ModalSize.ExtraLarge, "ModalXl") })
            Assert.True(Ui.Page(() => DOM.Modal(true, "t", null, [], size: size)).ByClass("ModalDialog").HasClass(style));
        Assert.Equal("ModalDialog", Ui.Page(() => DOM.Modal(true, "t", null, [])).ByClass("ModalDialog").Node.Style!.CSSName);
    }

    [Fact]
    public void DeletionWithAnActionHandsOnTheReasonThenRunsTheAdditionalAction()
    {
        var calls = new List<string>();
        // The trigger and the confirm button are both labelled Delete, hence page.Last for the one
        // in the dialog. The reason typed under T.DeletionReason reaches the action, then the
        // additional action runs, and the dialog closes.
        var page = Ui.Page(() => DeletionConfirmationComponent.Use(reason => calls.Add("delete " + reason), additionalAction: () => calls.Add("after")));

        page.Click("Delete");
        page.Type(T.DeletionReason, "typo");
        page.Click(page.Last("Delete"));

        Assert.Equal(["delete typo", "after"], calls);
        Assert.False(IsOpen(page));
    }

    [Fact]
    public void DeletionWithACommandClosesOnlyAfterSuccess()
    {
        bool fail = true, after = false;
        // Here the delete function returns a Command, "Remove" labels the confirm button and the
        // last argument supplies a custom trigger.
        var page = Ui.Page(() => DeletionConfirmationComponent.Use(reason => new Command(() => { if (fail) throw new Exception("locked"); }),
            "Remove", () => after = true, open => DOM.Button("Trash it", DOM.ButtonType.Danger, open)));

        // While the command throws, the dialog stays open and shows the message. After success it
        // closes and the additional action sets after.
        page.Click("Trash it");
        page.Click(page.Last("Remove"));
        Assert.True(IsOpen(page));
        Assert.True(page.Shows("locked"));

        fail = false;
        page.Click(page.Last("Remove"));
        Assert.False(IsOpen(page));
        Assert.True(after);
    }

    [Fact]
    public void PickerSelectsAnEntryAndClosesAlsoOnAnOutsideClick()
    {
        string? picked = null;
        // The label opens the list, and picking an entry reports it and closes the list. A click
        // on the WholeScreen overlay also closes it, without a pick.
        var page = Ui.Page(() => DropdownPickerComponent<string>.Use("Fruit", ["Apple", "Pear"], s => DOM.Text(s), s => picked = s));
        Assert.False(page.Shows("Apple"));

        page.Click("Fruit");
        page.Click("Pear");
        Assert.Equal("Pear", picked);
        Assert.False(page.Shows("Apple"));

        page.Click("Fruit");
        page.Click(page.ByClass("WholeScreen"));
        Assert.False(page.Shows("Apple"));

        // Group captions come before their entries in the rendered text order.
        var grouped = Ui.Page(() => DropdownPickerComponent<string>.Use("Fruit",
            new DropdownPickerGroupCollection<string>(new("Sweet", ["Apple"]), new("Sour", ["Lemon"])), s => DOM.Text(s), s => picked = s));
        grouped.Click("Fruit");
        Assert.Equal(["Fruit", "Sweet", "Apple", "Sour", "Lemon"], grouped.Tree!.Texts.Where(t => !t.StartsWith('<')));
        grouped.Click("Lemon");
        Assert.Equal("Lemon", picked);
    }

    [Fact]
    public void PickerCreatesAnEntryThroughItsDialog()
    {
        bool fail = true;
        string? picked = null;
        // createModalState builds the create dialog from a new Box, an input bound to its Name,
        // and a pair of a Command to run and an action to follow it.
        var page = Ui.Page(() => DropdownPickerComponent<string>.Use("Fruit", ["Apple"], s => DOM.Text(s), s => picked = s,
            createModalState: () => new DropdownPickerModal<Box>(() => new Box(""), box => DOM.InputField("Name", box.Name, s => box.Name = s!),
                box => (new Command(() => { if (fail) throw new Exception("exists"); }), () => picked = box.Name))));

        // Create in the list opens the dialog, and the last Create is its confirm button. A
        // failing command shows "exists" and keeps the typed "Kiwi".
        page.Click("Fruit");
        page.Click("Create");
        page.Type("Name", "Kiwi");
        page.Click(page.Last("Create"));
        Assert.True(page.Shows("exists"));
        Assert.Equal("Kiwi", page.Input("Name").Node.Text);

        // On success the follow-up action reports Kiwi and the list closes.
        fail = false;
        page.Click(page.Last("Create"));
        Assert.Equal("Kiwi", picked);
        Assert.False(page.Shows("Apple"));

        // Reopening starts from a fresh state, so the old error is gone. Cancel then removes the
        // dialog together with its input.
        page.Click("Fruit");
        page.Click("Create");
        Assert.False(page.Shows("exists"));
        page.Click("Cancel");
        Assert.False(page.Nodes.Any(n => n.Node.NodeType == VNodeType.input));
    }

    [Fact]
    public void HamburgerMenuRunsEntriesAndHandsOnTheirContent()
    {
        int runs = 0;
        bool fail = true;
        // Three entries: a plain action, a CommandAction that throws while fail is set, and an
        // action with downloadable content built by CreateMimeContent.
        var page = Ui.Page(() => DropdownPickerComponent<int>.HamburgerMenu(
            new DropdownPickerComponent<int>.ActionWrapper("Run", () => runs++),
            new DropdownPickerComponent<int>.CommandActionWrapper("Send", () => new CommandAction(new Command(() => { if (fail) throw new Exception(); }))),
            new DropdownPickerComponent<int>.ActionWrapper("Export", () => { }, () => DOM.CreateMimeContent("list.csv", s => s.Write("a;b"u8)))));
        var menu = () => page.Click(page.Icon("fas fa-ellipsis-v"));

        // A plain entry runs once and the menu closes.
        menu();
        page.Click("Run");
        Assert.Equal(1, runs);
        Assert.False(page.Shows("Run"));

        // A failing command keeps the menu open with Send still visible; after success it closes.
        menu();
        page.Click("Send");
        Assert.True(page.Shows("Send"));
        fail = false;
        page.Click("Send");
        Assert.False(page.Shows("Send"));

        // Export hands its content to the page as a download. The test expects text/csv for the
        // .csv name and the bytes written by the lambda, "a;b".
        menu();
        page.Click("Export");
        Assert.Equal(("list.csv", "text/csv", "a;b"), (page.LastDownload!.FileName, page.LastDownload.MimeType, System.Text.Encoding.UTF8.GetString(page.LastDownload.Content)));
    }

    /// <summary>
    /// Local record, separate from the one in DataViewTests; Id is the stored value and Name the
    /// label.
    /// </summary>
    record Person(int Id, string Name);

    [Fact]
    public void EnumIdAndLanguagePickersSetTheirField()
    {
        // The field starts on Monday and labels are upper-cased. Sunday is passed in the list
        // argument and does not appear among the choices.
        var day = new EditField<DayOfWeek>(() => DayOfWeek.Monday);
        var page = Ui.Page(() => DOM.EnumPicker(day, d => d.ToString().ToUpper(), [DayOfWeek.Sunday]));
        page.Click("MONDAY");
        Assert.False(page.Shows("SUNDAY"));
        page.Click("FRIDAY");
        Assert.Equal(DayOfWeek.Friday, day.Value);

        Person[] people = [new(1, "Ada"), new(2, "Bob")];
        var owner = new EditField<int>(() => 0);
        // With showDefaultIDInDropdown, the current id 0, shown as T.None, appears both as the
        // button and as a list entry, hence two nodes. Picking Bob stores his Id 2.
        page = Ui.Page(() => DOM.IDSelection("Owner", owner, people, id => people.FirstOrDefault(p => p.Id == id), p => p.Name, p => p.Id, showDefaultIDInDropdown: true));
        page.Click((string)T.None);
        Assert.Equal(2, page.Nodes.Count(n => n.Node.Text == T.None));
        page.Click("Bob");
        Assert.Equal(2, owner.Value);

        int set = 0;
        // This overload takes the current id 1 and a setter instead of a field. Without the
        // default option, no None entry appears.
        page = Ui.Page(() => DOM.IDSelection<int, Person>("Owner", 1, id => set = id, people, id => people.FirstOrDefault(p => p.Id == id), p => p.Name, p => p?.Id ?? 0));
        page.Click("Ada");
        Assert.False(page.Shows(T.None));
        page.Click("Bob");
        Assert.Equal(2, set);

        var language = new EditField<Languages>(() => Languages.EN);
        // Clicking DE stores it, and the button's parent then carries BtnPrimary.
        page = Ui.Page(() => DOM.LanguageSelection(language, Languages.DE));
        page.Click("DE");
        Assert.Equal(Languages.DE, language.Value);
        Assert.True(page.ByText("DE").Parent!.HasClass("BtnPrimary"));
    }

    [Fact]
    public void MultiSelectionTogglesSelectsAllAndClears()
    {
        var selection = new List<string> { "b" };
        // The button shows the label with the selection count. Clicking A adds "a" and clicking B
        // removes the preselected "b", so the count stays at 1.
        var page = Ui.Page(() => DropdownMultiSelectionComponent<string>.Use("Tags", ["a", "b", "c"], s => s.ToUpper(), selection));
        page.Click("Tags (1)");
        page.Click("A");
        page.Click("B");
        Assert.Equal(["a"], selection);
        Assert.True(page.Shows("Tags (1)"));

        // Select all fills the list with every value in input order, and Clear empties it.
        page.Click(T.SelectAll);
        Assert.Equal(["a", "b", "c"], selection);
        page.Click(T.Clear);
        Assert.Empty(selection);

        var lengths = new List<int>();
        // With a key selector the list stores the keys, here lengths, so picking "yy" adds 2 and
        // the entry is marked Selected.
        page = Ui.Page(() => DropdownMultiSelectionComponent<string>.Use("Lengths", ["x", "yy"], s => s, lengths, s => s.Length));
        page.Click("Lengths (0)");
        page.Click("yy");
        Assert.Equal([2], lengths);
        Assert.True(page.ByText("yy").Parent!.HasClass(MarkerStyles.Selected.CSSName!));
    }

    [Fact]
    public void SearchFiltersAtMostTenAndClearsTheQueryOnPick()
    {
        int picked = 0;
        // 30 numbers; the query builds a filter that keeps numbers whose text contains it.
        var page = Ui.Page(() => DropdownSearchComponent<int>.Use("Number", Enumerable.Range(1, 30), q => i => i.ToString().Contains(q), i => DOM.Text($"#{i}"), i => picked = i));
        Assert.False(page.Shows("#1"));

        // Focus alone opens the list with the first ten, #1 to #10.
        page.FocusIn(page.Input("Number"));
        Assert.True(page.Shows("#10"));
        Assert.False(page.Shows("#11"));

        // Numbers containing "2" are 2, 12 and 20 onward. The first ten of them end at 27, so #28
        // is cut off.
        page.Type("Number", "2");
        Assert.True(page.Shows("#27"));
        Assert.False(page.Shows("#28"));
        // Picking reports the value and clears the input text to null; losing focus closes the
        // list.
        page.Click("#12");
        Assert.Equal(12, picked);
        Assert.Null(page.Input("Number").Node.Text);

        page.FocusOut(page.Input("Number"));
        Assert.False(page.Shows("#1"));

        // This overload passes the query itself, null before typing, to a function that returns
        // the items.
        page = Ui.Page(() => DropdownSearchComponent<int>.Use("Number", q => Enumerable.Range(1, 3).Where(i => q == null || i.ToString() == q), i => DOM.Text($"#{i}"), i => picked = i));
        page.FocusIn(page.Input("Number"));
        page.Type("Number", "3");
        Assert.Equal(["#3"], page.Tree!.Texts.Where(t => t.StartsWith('#')));
    }

    [Fact]
    public void PopperSendsItsScriptsOnlyWhenThePoppedStateFlips()
    {
        // Switching this between null and a node flips whether the popper is rendered at the next
        // Render.
        VNode? popper = null;
        var page = Ui.Page(() => PopperComponent.Use(DOM.Div(DOM.Text("ref")), popper == null ? null : DOM.Div(DOM.Text("pop")), PopperComponent.Placement.TopEnd));
        Assert.Empty(page.Scripts);

        // Two renders after the flip send one script, with the placement written as 'top-end', and
        // one library.
        popper = DOM.Text("on");
        page.Render();
        page.Render();
        Assert.Single(page.Scripts);
        Assert.Contains("placement: 'top-end'", page.Scripts.Single());
        Assert.Single(page.Libraries);
        // The popped content sits under the container keyed DomParentKey and gets a class starting
        // with "_". The page HTML holds that container with a div inside.
        var popped = page.ByText("pop").Parent!;
        Assert.Equal(PopperComponent.DomParentKey, popped.Node.DOMParentKey);
        Assert.StartsWith("_", popped.Node.Style!.CSSName!.Split(' ').Last());
        Assert.Contains($"<div id=\"{PopperComponent.DomParentKey}\"><div", page.Html());

        // Flipping back to null sends one cleanup script, for two in total.
        popper = null;
        page.Render();
        Assert.Contains("cleaning up popper", page.Scripts.Last());
        Assert.Equal(2, page.Scripts.Count());

        // NewPage while popped sends a single script calling main.OnReferenceLost.
        popper = DOM.Text("on");
        page.NewPage();
        Assert.Contains("main.OnReferenceLost", page.Scripts.Single());

        // A fragment is rejected with ArgumentException, whether it is the reference or the popped
        // node.
        Assert.Throws<ArgumentException>(() => Ui.Page(() => PopperComponent.Use(DOM.Fragment(), null, PopperComponent.Placement.Top)));
        Assert.Throws<ArgumentException>(() => Ui.Page(() => PopperComponent.Use(DOM.Div(), DOM.Fragment(), PopperComponent.Placement.Top)));
    }

    [Fact]
    public void ExpandablesShowTheirBodyOrWrapOnClick()
    {
        // Two expandables, one with a string caption and one with a node caption. Each keeps its
        // own open state, and a second click closes it.
        var page = Ui.Page(() => DOM.Col(ExpandableComponent.Use("More", () => DOM.Text("Body")), ExpandableComponent.Use(DOM.H3("Caption"), () => DOM.Text("Other"))));
        Assert.False(page.Shows("Body"));
        page.Click("More");
        Assert.True(page.Shows("Body"));
        Assert.False(page.Shows("Other"));
        page.Click("More");
        Assert.False(page.Shows("Body"));
        page.Click("Caption");
        Assert.True(page.Shows("Other"));

        // The expandable text gains BreakSpaces when clicked; empty or null text gives no node at
        // all.
        var text = Ui.Page(() => ExpandableTextComponent.Use("A long text", new Style("max")));
        Assert.False(text.ByText("A long text").HasClass("BreakSpaces"));
        text.Click("A long text");
        Assert.True(text.ByText("A long text").HasClass("BreakSpaces"));
        Assert.Null(ExpandableTextComponent.Use("", new Style("max")));
        Assert.Null(ExpandableTextComponent.Use(null, new Style("max")));
    }
}
