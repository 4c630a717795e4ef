/*
 * Drives the edit list component against an in-memory list of fruit items. It covers the list,
 * paging and search, the edit dialog for new, existing, deleted and disabled records, and the
 * checks on its arguments. Every write goes through commands that log a line to Sent and apply the
 * change to Items, or throw the Failure message while it is set. Args wires all features at once;
 * the last test removes single parts of it and expects the component to refuse them.
 */
using ALBELOR.MQ;
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Form;

namespace ALBELOR.MUI.Tests;

public record Item(int Id, string Name, bool Deleted = false, bool Disabled = false);

/// <summary>
/// Form with one field: Name is read from the item, parsed unchanged, and must pass
/// NoWhiteSpaceString.
/// </summary>
public class ItemForm : Form<Item>
{
    public readonly EditField<string> Name;

    public ItemForm(Item item) : base(item)
    {
        Name = new(() => item.Name, s => s, s => ErroneousState.NoWhiteSpaceString(s));
    }
}

public class EditListTests
{
    /// <summary>
    /// Four named items, of which Kirschen is deleted and Datteln disabled, plus ids 5 to 25. That
    /// makes 25 items in all, 24 of them not deleted.
    /// </summary>
    readonly List<Item> Items = [new(1, "Äpfel"), new(2, "Birnen"), new(3, "Kirschen", Deleted: true), new(4, "Datteln", Disabled: true),
        .. Enumerable.Range(5, 21).Select(i => new Item(i, $"Frucht {i}"))];
    readonly List<string> Sent = [];
    /// <summary>
    /// While set, every command throws with this message instead of logging.
    /// </summary>
    string? Failure;

    /// <summary>
    /// Create command whose Id is fixed at construction as the highest existing Id plus one, so
    /// GetID can read the new record's Id from the command itself.
    /// </summary>
    class CreateCommand(EditListTests test, string name) : ICommand
    {
        public readonly int Id = test.Items.Max(i => i.Id) + 1;
        public void Execute() => test.Run($"create {name}", () => test.Items.Add(new(Id, name)));
    }

    ICommand Send(string what, Action? change = null) => new Command(() => Run(what, change));

    void Run(string what, Action? change)
    {
        if (Failure != null)
            throw new Exception(Failure);
        Sent.Add(what);
        change?.Invoke();
    }

    /// <summary>
    /// Swaps in the changed copy at the position of the item with the same Id.
    /// </summary>
    void Replace(Item old, Item changed) => Items[Items.IndexOf(Items.Single(i => i.Id == old.Id))] = changed;

    /// <summary>
    /// Wires every feature. Search texts are the name and the id, and saving a form with Id 0
    /// creates while any other Id applies. Disable and Delete each have a check, an action and its
    /// reverse, and Create can reopen the new record by reading the Id from the command and looking
    /// it up.
    /// </summary>
    EditListComponent<Item, ItemForm, int>.Args Args(bool keepOpen = false) => new(() => Items.Count, () => Items, a => a.Form.Name.Render("Name"),
        i => [i.Name, i.Id.ToString()],
        f => f.Entry.Id == 0 ? new CreateCommand(this, f.Name.Value) : Send("apply " + f.Name.Value, () => Replace(f.Entry, f.Entry with { Name = f.Name.Value })),
        new(f => f.Entry.Disabled, f => Send("disable " + f.Entry.Name), f => Send("enable " + f.Entry.Name)),
        new(i => i.Deleted, (f, reason) => Send($"delete {f.Entry.Name} because {reason}", () => Replace(f.Entry, f.Entry with { Deleted = true })), f => Send("undelete " + f.Entry.Name)),
        new(() => new ItemForm(new(0, "")), keepOpen, c => ((CreateCommand)c).Id, id => Items.Single(i => i.Id == id)),
        i => new ItemForm(i),
        new TableComponent<Item>.TextColumn("Fruit", i => i.Name, 10))
    {
        IsClosable = true,
        AdditionalCaption = i => i.Name,
        LeftAlignedButtons = f => [DOM.Button("Copy", DOM.ButtonType.Secondary, () => Sent.Add("copy"))],
    };

    static bool IsOpen(Renderer page) => page.Nodes.Any(n => n.HasClass("ModalOuterContainer") && n.HasClass("Show"));

    static IEnumerable<string> Rows(Renderer page) => page.Nodes.Where(n => n.HasClass("TableRow")).Select(r => r.Texts.First());

    [Fact]
    public void TableListsTwentyRecordsAndARowOpensItsDialog()
    {
        var page = Ui.Page(() => EditListComponent<Item, ItemForm, int>.Use(Args()));
        // One page holds 20 rows, and the deleted Kirschen is hidden.
        Assert.Equal(20, Rows(page).Count());
        Assert.DoesNotContain("Kirschen", Rows(page));

        page.Click("Birnen");
        Assert.True(IsOpen(page));
        // AdditionalCaption supplies the name in the title, and LeftAlignedButtons the Copy
        // button.
        Assert.True(page.Shows("Edit Birnen"));
        Assert.Equal("Birnen", page.Input("Name").Node.Text);
        Assert.True(page.Shows("Copy"));

        page.Click("Cancel");
        Assert.False(IsOpen(page));

        page.Click("Birnen");
        page.Click(page.Icon("fas fa-times"));
        Assert.False(IsOpen(page));
    }

    [Fact]
    public void SearchNeedsEveryPartIgnoringCaseAndAccents()
    {
        var page = Ui.Page(() => EditListComponent<Item, ItemForm, int>.Use(Args()));
        // Each whitespace-separated part must match one of the search texts. "apf" matches Äpfel
        // despite case and umlaut, and "  BIR  2 " matches Birnen by name and by Id 2, while "bir
        // 3" finds nothing.
        page.Type(T.Search, "apf");
        Assert.Equal(["Äpfel"], Rows(page));
        page.Type(T.Search, "  BIR  2 ");
        Assert.Equal(["Birnen"], Rows(page));
        page.Type(T.Search, "bir 3");
        Assert.Empty(Rows(page));
    }

    [Fact]
    public void DeletedRecordsShowOnlyWhenTicked()
    {
        var page = Ui.Page(() => EditListComponent<Item, ItemForm, int>.Use(Args()));
        // Ticking ShowDeleted raises the count from 24 to 25. A deleted record's dialog offers
        // reverse deletion instead of Apply.
        Assert.True(page.Shows("1-20 / 24"));
        page.Click(T.ShowDeleted);
        Assert.Contains("Kirschen", Rows(page));
        Assert.True(page.Shows("1-20 / 25"));

        page.Click("Kirschen");
        Assert.True(page.Shows(T.ReverseDeletion));
        Assert.False(page.Shows(T.Apply));
        page.Click(T.ReverseDeletion);
        Assert.Equal(["undelete Kirschen"], Sent);
    }

    [Fact]
    public void AddAppliesOnlyAChangedValidFormAndClosesOnSuccess()
    {
        var page = Ui.Page(() => EditListComponent<Item, ItemForm, int>.Use(Args()));
        page.Click(T.Add);
        Assert.True(IsOpen(page));
        // The empty new form fails validation, so its message shows, Create is disabled and
        // clicking it sends nothing. A new record offers no Delete.
        Assert.True(page.Shows(T.NoWhiteSpaceString));
        page.Click(page.Last(T.Create));
        Assert.True(page.Last(T.Create).Parent!.HasClass("Disabled"));
        Assert.Empty(Sent);
        Assert.False(page.Shows(T.Delete));

        page.Type("Name", "Pflaumen");
        // A failing create keeps the dialog open with the message; the retry succeeds and closes
        // it.
        Failure = "name taken";
        page.Click(page.Last(T.Create));
        Assert.True(IsOpen(page));
        Assert.True(page.Shows("name taken"));

        Failure = null;
        page.Click(page.Last(T.Create));
        Assert.Equal(["create Pflaumen"], Sent);
        Assert.False(IsOpen(page));
    }

    [Fact]
    public void AddCanKeepTheCreatedRecordOpen()
    {
        var page = Ui.Page(() => EditListComponent<Item, ItemForm, int>.Use(Args(keepOpen: true)));
        page.Click(T.Add);
        page.Type("Name", "Pflaumen");
        // With keepOpen the dialog switches to editing the created record, found by its new Id.
        // Edit, the name and Disable then appear, and Apply sends a change.
        page.Click(page.Last(T.Create));

        Assert.True(IsOpen(page));
        Assert.True(page.Shows(T.Edit));
        Assert.Equal("Pflaumen", page.Input("Name").Node.Text);
        Assert.True(page.Shows(T.Disable));

        page.Type("Name", "Pflaume");
        page.Click(T.Apply);
        Assert.Equal("apply Pflaume", Sent.Last());
    }

    [Fact]
    public void ExistingRecordsApplyDeleteAndDisable()
    {
        var page = Ui.Page(() => EditListComponent<Item, ItemForm, int>.Use(Args()));
        page.Click("Birnen");
        // Apply on an unchanged form sends nothing; after a change it sends and closes.
        page.Click(T.Apply);
        Assert.Empty(Sent);
        page.Type("Name", "Birne");
        page.Click(T.Apply);
        Assert.Equal(["apply Birne"], Sent);
        Assert.False(IsOpen(page));

        page.Click("Äpfel");
        Assert.True(page.Shows(T.Disable));
        Assert.False(page.Shows(T.Enable));
        // Delete asks for a reason. The record, now marked deleted, drops out of the rows.
        page.Click(T.Delete);
        page.Type(T.DeletionReason, "rotten");
        page.Click(page.Last(T.Delete));
        Assert.Equal("delete Äpfel because rotten", Sent.Last());
        Assert.False(IsOpen(page));
        Assert.DoesNotContain("Äpfel", Rows(page));

        // A disabled record offers Enable in place of Disable.
        page.Click("Datteln");
        Assert.True(page.Shows(T.Enable));
        page.Click(T.Enable);
        Assert.Equal("enable Datteln", Sent.Last());
    }

    [Fact]
    public void ArgsMissingWhatAFeatureCallsAreRejected()
    {
        // Each variant drops something a configured feature needs, including GetID or OpenID once
        // KeepOpenAfterCreation is on. Every one of them is expected to throw ArgumentException.
        var args = Args();
        foreach (var wrong in new[]
        {
            args with { RenderEdit = null! },
            args with { CreateEditObject = null! },
            args with { Disable = args.Disable! with { Enable = null! } },
            args with { Delete = args.Delete! with { Delete = null! } },
            args with { Delete = args.Delete! with { IsDeleted = null! } },
            args with { Create = args.Create! with { KeepOpenAfterCreation = true, GetID = null } },
            args with { Create = args.Create! with { KeepOpenAfterCreation = true, OpenID = null } },
        })
            Assert.Throws<ArgumentException>(() => Ui.Page(() => EditListComponent<Item, ItemForm, int>.Use(wrong)));
    }
}
