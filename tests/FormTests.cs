/*
 * Tests for the form library, run through a rendered page. Typed text goes through each field's
 * parser into its value, and each field reports to its form, which counts changes and errors and
 * raises events. Validation shortcuts, lists of fields and forms, sub-forms, state checkers and
 * the special fields (password, price, time, language, unit) are covered. Each test builds its own
 * fields and forms; the only shared object is the read-only Booking.
 */
using System.Globalization;
using ALBELOR.MUI.Form;
using ALBELOR.Sys;
using ALBELOR.Units;

namespace ALBELOR.MUI.Tests;

public record Booking(string Name, TimeOnly Start, TimeSpan Length, string Password);

/// <summary>
/// A form over a Booking with one field of each main kind. Price and When have no counterpart in
/// Booking, so they count towards changes but are never written back into an entry.
/// </summary>
public class BookingForm : Form<Booking>
{
    public readonly EditField<string> Name;
    public readonly PriceEditField Price = new();
    public readonly TimeEditField Start;
    public readonly TimeSpanEditField Length;
    public readonly LocalDateTimeEditField When;
    public readonly PasswordEditField Password;

    public BookingForm(Booking booking, bool hideErrorsInitially = false, bool useSerializedComparison = false)
        : base(booking, hideErrorsInitially, useSerializedComparison)
    {
        // The identity delegate turns the typed text into the value unchanged. The validator marks
        // a blank or whitespace-only name as an error.
        Name = new(() => booking.Name, s => s, s => ErroneousState.NoWhiteSpaceString(s));
        Start = new(() => booking.Start);
        Length = new(() => booking.Length);
        // When starts from a fixed local time and does not depend on the booking.
        When = new(() => LocalDateTime.FromDateTime(new DateTime(2026, 1, 1, 10, 0, 0)));
        Password = new(() => booking.Password);
    }

    /// <summary>
    /// Makes the protected RegisterForms callable from the tests so that a sub-form's changes and
    /// errors count in this form.
    /// </summary>
    public void AddSubForm(IForm form) => RegisterForms(form);

    public VNode Render() => DOM.Col(Name.Render("Name"), Price.Render("Price"), Start.Render("Start"),
        Length.Render("Length"), When.Render("When"), Password.Render("Password"));
}

/// <summary>
/// Turns on serialized comparison, which needs GetCurrentEntry; BookingForm alone does not override
/// it.
/// </summary>
public class SerializedBookingForm(Booking booking) : BookingForm(booking, useSerializedComparison: true)
{
    /// <summary>
    /// Builds the entry from the current field values so that it can be compared with the initial
    /// booking as a whole.
    /// </summary>
    protected override Booking GetCurrentEntry() => new(Name.Value, Start.Value, Length.Value, Password.Value);
}

public class FormTests
{
    static readonly Booking Booking = new("Ada", new TimeOnly(9, 0), TimeSpan.FromHours(1), "secret12");

    /// <summary>
    /// Sets an invariant culture so that the formatted numbers and times asserted below, such as
    /// "1,234.50", do not depend on the machine's settings.
    /// </summary>
    public FormTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    [Fact]
    public void TypingIntoRenderedFieldsChangesTheFormAndResetRestoresIt()
    {
        var form = new BookingForm(Booking);
        int changed = 0, reset = 0;
        form.Changed += (_, _) => changed++;
        form.WasReset += (_, _) => reset++;
        var page = new Renderer(form.Render);

        page.Type("Name", "Bob");
        page.Type("Price", "12.5");
        page.Type("Start", "10:30");
        // The Length field renders more than one input under the same label. Index 0 is the hours
        // box, so "2" turns the one-hour length into two hours.
        page.Type(page.Input("Length (hh:mm:ss)", 0), "2");
        page.Type("When", "2026-02-03T04:05");
        page.Type("Password", "topsecret");

        Assert.Equal(("Bob", 12.5m, new TimeOnly(10, 30), new TimeSpan(2, 0, 0), "topsecret"),
            (form.Name.Value, form.Price.Value, form.Start.Value, form.Length.Value, form.Password.Value));
        Assert.Equal("2026-02-03 04:05", form.When.Value.ToString("yyyy-MM-dd HH:mm"));
        Assert.True(form.HasChanged);
        // Six fields were typed into, so both the count and the Changed event reach 6, one for
        // each field.
        Assert.Equal(6, form.NumberOfChanges);
        Assert.Equal(6, changed);

        form.Reset();

        // After Reset every field holds its initial value again, so an entry built from them
        // equals the original booking and the change count is back to 0.
        Assert.Equal(Booking, new Booking(form.Name.Value, form.Start.Value, form.Length.Value, form.Password.Value));
        Assert.Equal(0, form.NumberOfChanges);
        Assert.Equal(1, reset);
    }

    /// <summary>
    /// Leaves its field unassigned so that the form meets a null field when it looks at its fields.
    /// </summary>
    class FormWithoutField : Form<int>
    {
        public EditField<int> Missing;
        public FormWithoutField() : base(0) { }
    }

    [Fact]
    public void AFieldLeftNullIsNamedInTheException()
    {
        // Reading NumberOfChanges makes the form go through its fields, and the exception message
        // names the null field.
        var e = Assert.Throws<ArgumentException>(() => new FormWithoutField().NumberOfChanges);
        Assert.Contains("Missing", e.Message);
    }

    [Fact]
    public void ErroneousStateShortcutsGiveTheirTextsAtTheBoundaries()
    {
        var today = DateOnly.FromDateTime(DateTime.Today);

        // Each shortcut is checked on both sides of its limit. A zero TimeSpan is an error but one
        // second is not, 0 passes NoNegativeNumber but -1 fails, 0.5 is below 1 but 1 is not, and
        // today passes both date checks.
        Assert.Equal((true, (string?)T.NoZeroOrNegativeTimeSpan), State(ErroneousState.NotZeroOrNegativeTimeSpan(TimeSpan.Zero)));
        Assert.False(ErroneousState.NotZeroOrNegativeTimeSpan(TimeSpan.FromSeconds(1)).IsErroneous);
        Assert.False(ErroneousState.NoNegativeNumber(0m).IsErroneous);
        Assert.Equal((true, (string?)T.NoNegativeNumber), State(ErroneousState.NoNegativeNumber(-1)));
        Assert.Equal((true, (string?)T.NoLowerOrEqual0Number), State(ErroneousState.NoLowerOrEqual0Number(0.0)));
        Assert.Equal((true, (string?)T.NoLower1Number), State(ErroneousState.NoLower1Number(0.5m)));
        Assert.False(ErroneousState.NoLower1Number(1f).IsErroneous);
        Assert.False(ErroneousState.DateInPast(today).IsErroneous);
        // DateInPast flags a date after today and DateInFuture flags one before today.
        Assert.Equal((true, (string?)T.DateInPast), State(ErroneousState.DateInPast(today.AddDays(1))));
        Assert.False(ErroneousState.DateInFuture(today).IsErroneous);
        Assert.Equal((true, (string?)T.DateInFuture), State(ErroneousState.DateInFuture(today.AddDays(-1))));
        Assert.Equal((true, (string?)T.InvalidEmail), State(ErroneousState.NoInvalidEmail(null)));
        Assert.True(ErroneousState.NoInvalidEmail("ada.example.org").IsErroneous);
        Assert.False(ErroneousState.NoInvalidEmail("ada@example.org").IsErroneous);
        // A null string fails the length check, and its text includes the limit. Five characters
        // pass and six fail.
        Assert.Equal((true, "Not more than 5 characters"), State(ErroneousState.NotMoreThanXCharacters(null, 5)));
        Assert.False(ErroneousState.NotMoreThanXCharacters("12345", 5).IsErroneous);
        Assert.True(ErroneousState.NotMoreThanXCharacters("123456", 5).IsErroneous);
        Assert.Equal((true, (string?)T.NoWhiteSpaceString), State(ErroneousState.NoWhiteSpaceString(new LocalizableString().SetValue(Languages.EN, "  "))));
    }

    /// <summary>
    /// Packs the flag and the text into a tuple so that one assertion compares both.
    /// </summary>
    static (bool, string?) State(ErroneousState s) => (s.IsErroneous, s.ErrorText);

    [Fact]
    public void HiddenErrorsShowAfterTypingIntoTheFieldOrApplyForm()
    {
        // With hideErrorsInitially the empty name is not counted and its text is not shown until
        // the field is typed into.
        var typed = new BookingForm(Booking with { Name = "" }, hideErrorsInitially: true);
        var page = new Renderer(typed.Render);
        Assert.Equal(0, typed.NumberOfErrors);
        Assert.False(page.Shows(T.NoWhiteSpaceString));

        page.Type("Name", " ");

        Assert.True(page.Shows(T.NoWhiteSpaceString));
        Assert.Equal(1, typed.NumberOfErrors);

        var applied = new BookingForm(Booking with { Name = "" }, hideErrorsInitially: true);
        // ApplyForm makes hidden errors visible without any typing, so Errors holds the name's
        // message.
        applied.ApplyForm();
        Assert.Equal([(string)T.NoWhiteSpaceString], applied.Errors);
    }

    [Fact]
    public void SubFormsAndStateCheckersCountInTheirForm()
    {
        var form = new BookingForm(Booking, hideErrorsInitially: true);
        // The first delegate always reports a change and the second always reports an error. The
        // sub-form therefore counts as one change, but its error stays hidden until ApplyForm.
        var checker = new FormStateChecker(() => true, () => new ErroneousState(true, "order broken"));
        var sub = new CheckerForm(checker);
        form.AddSubForm(sub);

        Assert.True(form.HasChanged);
        Assert.Equal(1, form.NumberOfChanges);
        Assert.False(form.HasErrors);
        Assert.Null(checker.ErrorText);

        form.ApplyForm();

        Assert.True(form.HasErrors);
        Assert.Equal(1, form.NumberOfErrors);
        Assert.Equal(["order broken"], form.Errors);
    }

    class CheckerForm(FormStateChecker checker) : Form<int>(0)
    {
        /// <summary>
        /// The checker reaches the form only through this field; the change and error counts in the
        /// test above depend on it.
        /// </summary>
        readonly FormStateChecker Checker = checker;
    }

    [Fact]
    public void SerializedComparisonCountsAtMostOneChange()
    {
        var form = new SerializedBookingForm(Booking);
        Assert.Equal(0, form.NumberOfChanges);

        form.Name.Value = "Bob";
        form.Password.Value = "other";

        // Two fields differ, but the whole entry is compared as one, so only one change is
        // counted.
        Assert.Equal(1, form.NumberOfChanges);
        Assert.Throws<NotImplementedException>(() => new BookingForm(Booking, useSerializedComparison: true).HasChanged);
    }

    [Fact]
    public void EditFieldListTracksItemsOrderAndReset()
    {
        var first = new EditField<string>(() => "a");
        var second = new EditField<string>(() => "b");
        var list = new EditFieldList<EditField<string>>(() => [first, second]);
        var events = new List<string>();
        list.Changed += (_, _) => events.Add("changed");
        list.ItemAdded += (_, e) => events.Add("added " + e.AddedItem.Value);
        list.ItemRemoved += (_, e) => events.Add("removed " + e.RemovedItem.Value);
        list.ItemOrderChanged += (_, e) => events.Add($"moved {e.MovedItem.Value} to {e.NewIndex}");

        var third = new EditField<string>(() => "c");
        list.Add(third);
        third.Value = "C";
        // Adding an item raises ItemAdded and then Changed. Editing an item in the list raises
        // Changed again, so the count is 2: the add and the edit.
        Assert.Equal(["added c", "changed", "changed"], events);
        Assert.Equal(2, list.NumberOfChanges);

        events.Clear();
        var page = new Renderer(() => DOM.Fragment(list.Select(list.RenderUpDownVertical)));
        // The last "▲" belongs to the third item, so clicking it moves "C" from index 2 to index
        // 1.
        page.Click(page.Nodes.Where(n => n.Node.Text == "▲").Last());
        Assert.Equal(["a", "C", "b"], list.Select(f => f.Value));
        Assert.Equal(["moved C to 1", "changed"], events);

        first.Value = "A";
        events.Clear();
        list.Remove(first);
        list.Clear();
        // Remove raises one Changed after its ItemRemoved. Clear raises ItemRemoved for each
        // remaining item, in order, and then a single Changed.
        Assert.Equal(["removed A", "changed", "removed C", "removed b", "changed"], events);

        list.Reset();
        Assert.Equal(["a", "b"], list.Select(f => f.Value));
        Assert.False(list.HasChanged);
        events.Clear();
        first.Value = "x";
        third.Value = "y";
        // Reset restores the initial items and values and listens only to them again, so editing
        // the first item raises Changed but the removed third item does not.
        Assert.Equal(["changed"], events);
    }

    [Fact]
    public void FormListCountsAReorderAndItsFormsChanges()
    {
        var a = new BookingForm(Booking);
        var b = new BookingForm(Booking with { Name = "Bob" });
        var list = new FormList<BookingForm>(() => [a, b]);
        int changed = 0;
        list.Changed += (_, _) => changed++;

        var page = new Renderer(() => list.RenderUpDownHorizontal(a));
        // Clicking "▼" on the first form moves it after the second. The reorder itself counts as
        // one change.
        page.Click("▼");
        Assert.Equal([b, a], list.Items);
        Assert.Equal(1, list.NumberOfChanges);

        a.Name.Value = "Eve";
        // A change inside a listed form adds to the list's count and raises the list's Changed
        // event.
        Assert.Equal(2, list.NumberOfChanges);
        Assert.Equal(2, changed);

        list.Remove(a);
        list.Reset();
        Assert.Equal([a, b], list.Items);
        Assert.Equal("Ada", a.Name.Value);
        changed = 0;
        a.Name.Value = "Zoe";
        // After Reset the list is listening to the restored form again, so one edit raises exactly
        // one Changed.
        Assert.Equal(1, changed);
    }

    [Fact]
    public void PasswordFieldKeepsThePlaceholderAndCompletesLeadingAsterisks()
    {
        var field = new PasswordEditField(() => "secret12");
        var page = new Renderer(() => field.Render("Password"));

        // Typing only asterisks, as many as the stored password, leaves the value unchanged.
        page.Type("Password", "********");
        Assert.Equal("secret12", field.Value);

        page.Type("Password", "***ab");
        // Leading asterisks are filled from the stored value: three asterisks take "sec" from
        // "secret12", then "ab" follows.
        Assert.Equal("secab", field.Value);

        Assert.True(page.Input("Password").IsMasked);
        page.Click(page.Find(n => n.Text?.Contains("fa-eye") == true)!);
        Assert.False(page.Input("Password").IsMasked);
    }

    [Fact]
    public void PriceTimeAndDateFieldsFormatParseAndClamp()
    {
        var price = new PriceEditField { Value = 1234.5m };
        var start = new TimeEditField(() => new TimeOnly(10, 30, 15));
        var length = new TimeSpanEditField(() => new TimeSpan(2, 30, 0));
        var min = LocalDateTime.FromDateTime(new DateTime(2026, 1, 1));
        var when = new LocalDateTimeEditField(() => min);
        var page = new Renderer(() => DOM.Col(price.Render("Price"), start.Render("Start", showSeconds: true),
            length.RenderFormattedTimeSpan("Length", mode: DOM.TimeDisplayModes.HoursMinutes),
            when.Render("When", min: min, max: LocalDateTime.FromDateTime(new DateTime(2026, 12, 31)))));

        // The price is shown with a thousands separator and two decimals.
        Assert.Equal("1,234.50", page.Input("Price").Node.Text);
        page.Type("Price", "abc");
        // Text that does not parse leaves the previous value in place.
        Assert.Equal(1234.5m, price.Value);

        Assert.Equal("10:30:15", page.Input("Start").Node.Text);
        page.Type("Start", "11:12:13");
        Assert.Equal(new TimeOnly(11, 12, 13), start.Value);

        Assert.True(page.Shows("2h 30m "));
        // Index 1 is the minutes box. 75 minutes are clamped to 59 while the hours stay at 2,
        // which gives 2:59.
        page.Type(page.Input("Length (hh:mm)", 1), "75");
        Assert.Equal(new TimeSpan(2, 59, 0), length.Value);

        page.Type("When", "2025-06-01T12:00");
        // A time earlier than the given min is clamped up to the min.
        Assert.Equal("2026-01-01 00:00", when.Value.ToString("yyyy-MM-dd HH:mm"));
    }

    [Fact]
    public void LocalizableStringFieldEditsOnlyThePickedLanguage()
    {
        var picker = new LanguagePicker(new LanguageSource(), Languages.EN, Languages.DE);
        var switched = new List<Languages>();
        picker.OnLanguageChange = switched.Add;
        var original = new LocalizableString().SetValue(Languages.EN, "House").SetValue(Languages.DE, "Haus");
        var field = new LocalizableStringEditField(() => original, picker);
        var page = new Renderer(() => DOM.Col(picker.Render(), field.Render("Title")));

        Assert.Equal("House", page.Input("Title").Node.Text);
        page.Type("Title", "Home");
        Assert.True(field.HasChanged);

        page.Click("DE");
        Assert.Equal([Languages.DE], switched);
        Assert.Equal("Haus", page.Input("Title").Node.Text);
        // HasChanged is judged for the language being shown. German still holds its original text,
        // so nothing has changed while German is picked.
        Assert.False(field.HasChanged);

        page.Type("Title", "");
        Assert.Null(field.Value.GetValue(Languages.DE));
        // Clearing the text removes only the German value, and the English edit is kept.
        Assert.Equal("Home", field.Value.GetValue(Languages.EN));

        // A picker that offers a single language renders nothing.
        Assert.Null(new LanguagePicker(new LanguageSource(Languages.FR)).Render());
    }

    [Fact]
    public void UnitFieldsReadTypedTextInTheDisplayUnit()
    {
        var altitude = new AltitudeEditField(() => Altitude.Parse("100", AltitudeUnit.Meter), AltitudeUnit.Meter);
        var page = new Renderer(() => altitude.Render("Altitude"));
        Assert.Equal("100", page.Input("Altitude").Node.Text);

        page.Click("m");
        page.Click("ft");
        // Switching the display unit converts the shown number: 100 m is shown as 328.08 ft. This
        // is not a change of the value.
        Assert.Equal("328.08", page.Input("Altitude").Node.Text);
        Assert.False(altitude.HasChanged);

        page.Type("Altitude", "1000");
        // Typed text is read in the current display unit: 1000 ft is 304.8 m.
        Assert.Equal("304.8", altitude.Value.ToString(AltitudeUnit.Meter));

        var weight = new WeightEditField(null, WeightUnit.Pound);
        new Renderer(() => weight.RenderWithoutUnit("Weight")).Type("Weight", "10");
        // The value starts as null and the text is read as pounds: 10 lb is about 4.54 kg.
        Assert.Equal("4.54", weight.Value.ToString(WeightUnit.Kilogram));

        var height = new HeightEditField(null, HeightUnit.Inch);
        new Renderer(() => height.Render("Height")).Type("Height", "10");
        // 10 inches, read in the display unit, are 25.4 cm.
        Assert.Equal("25.4", height.Value.ToString(HeightUnit.Centimeter));
        Assert.True(altitude.HasChanged && weight.HasChanged && height.HasChanged);
    }
}
