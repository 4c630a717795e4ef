using System;
using System.Linq;
using System.Collections.Generic;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Components;

/// <summary>
/// Represents a calendar component for selecting a date.
/// </summary>
public class CalendarComponent
{
    /// <summary>
    /// Represents a part renderer for a calendar component.
    /// </summary>
    public abstract class CalendarPartRenderer
    {
        /// <summary>
        /// Represents the style for a calendar component.
        /// </summary>
        public abstract Style CalendarStyle { get; }
        /// <summary>
        /// Renders the header for the calendar component.
        /// </summary>
        /// <param name="someDayInCurrentMonth">Any day in the current month being displayed.</param>
        /// <param name="addMonths">Action to add or subtract a number of months in this calendar instance. Used for revolving the arrows in the header.</param>
        /// <returns>The rendered header.</returns>
        public abstract VNode RenderHeader(DateOnly someDayInCurrentMonth, Action<int> addMonths);

        /// <summary>
        /// Renders a day in the calendar component.
        /// </summary>
        /// <param name="date">The date to render.</param>
        /// <param name="appliedMarkerStyles">The styles of an entry based on the state in the Calendar onwards.</param>
        /// <param name="onclick">The action to perform when the day is clicked.</param>
        /// <returns>The rendered day as a VNode.</returns>
        public abstract VNode RenderDay(DateOnly date, Style appliedMarkerStyles, Action<DateOnly>? onclick);

        /// <summary>
        /// Gets a value indicating whether dates in the past are allowed.
        /// </summary>
        /// <remarks>
        /// Override in a custom Component to enable scrolling into the past.
        /// </remarks>
        protected virtual bool AllowDatesInPast => false;

        /// <summary>
        /// Called when the user clicks on the backwards in time button.
        /// </summary>
        /// <param name="someDayInCurrentMonth">The current month's date.</param>
        /// <param name="addMonths">The action to add a number of months to the current month.</param>
        /// <remarks>
        /// This is supposed to be overridden by a child class implementing this class. It will implement the actual end clamping.
        /// </remarks>
        protected virtual void OnClickBackwardsInTime(DateOnly someDayInCurrentMonth, Action<int> addMonths)
        {
            // if disabling into past dates possible and we're not below
            if (AllowDatesInPast || someDayInCurrentMonth.AddMonths(-1) >= Sys.Time.Today.AddDays(1 - Sys.Time.Today.Day)) addMonths(-1);
        }

        /// <summary>
        /// Gets the disabled style for a given date.
        /// </summary>
        /// <param name="someDayInCurrentMonth">The current month's date.</param>
        /// <returns>The style for a disabled date if it's in the past and disabling is enabled, null otherwise.</returns>
        protected virtual Style? GetDisabledStyle(DateOnly someDayInCurrentMonth)
            => someDayInCurrentMonth.AddMonths(-1) < Sys.Time.Today.AddDays(1 - Sys.Time.Today.Day) && !AllowDatesInPast ? MarkerStyles.NotInteractable : null;
    }

    /// <summary>
    /// One instance is shared by every calendar that does not pass its own renderer.
    /// </summary>
    private static CalendarPartRenderer DefaultRenderer = new DefaultCalendarPartRenderer();

    /// <summary>
    /// Represents a platform for rendering a calendar with default styles.
    /// </summary>
    private class DefaultCalendarPartRenderer : CalendarPartRenderer
    {
        /// <summary>
        /// Represents the default style for a calendar component.
        /// </summary>
        public override Style CalendarStyle => Styles.DefaultCalendar;

        /// <summary>
        /// Renders the header of the calendar component.
        /// </summary>
        /// <param name="someDayInCurrentMonth">A day in the current month.</param>
        /// <param name="addMonths">The action to add or subtract months from the current month.</param>
        /// <returns>The rendered header VNode.</returns>
        public override VNode RenderHeader(DateOnly someDayInCurrentMonth, Action<int> addMonths) => DOM.Row(CalendarMarkerStyles.CalendarHead,
            DOM.Icon("fas fa-chevron-left", null, CalendarMarkerStyles.CalendarHeadIcon & GetDisabledStyle(someDayInCurrentMonth)).WithOnClick(() => OnClickBackwardsInTime(someDayInCurrentMonth, addMonths)),
            DOM.Text(someDayInCurrentMonth.ToString("MMMM yyyy"), CalendarMarkerStyles.CalendarHeadText),
            DOM.Icon("fas fa-chevron-right", null, CalendarMarkerStyles.CalendarHeadIcon).WithOnClick(() => addMonths(1))
        );

        /// <summary>
        /// Renders a day in the calendar.
        /// </summary>
        /// <param name="date">The date to render.</param>
        /// <param name="appliedMarkerStyles">The applied marker styles.</param>
        /// <param name="onclick">The action to perform when the day is clicked.</param>
        /// <returns>The rendered VNode representing the day.</returns>
        public override VNode RenderDay(DateOnly date, Style appliedMarkerStyles, Action<DateOnly>? onclick)
            => DOM.Div(DOM.Text(date.ToString("dd"), appliedMarkerStyles, () => onclick?.Invoke(date)));
    }


    /// <summary>
    /// Using this method, sets the calendar component's current date to the specified date, or today's date.
    /// </summary>
    /// <param name="entryIsSelectable">
    /// A Func delegate that takes a DateOnly parameter and returns a boolean value.
    /// It determines whether a specific date is selectable or not.
    /// </param>
    /// <param name="entryIsHighlighted">
    /// A Func delegate that accepts a DateOnly parameter and returns a bool value.
    /// It is used to determine whether a particular date entry should be highlighted in the calendar UI.
    /// </param>
    /// <param name="onclick">
    /// An action to be performed when a date is clicked.
    /// The action takes a DateOnly parameter representing the clicked date.
    /// </param>
    /// <param name="customRenderer">Custom renderer, capable of rotating dates</param>
    /// <param name="startDay">Fixed start date. If default, uses today</param>
    /// <returns>
    /// A VNode object representing the calendar component.
    /// </returns>
    public static VNode Use(Func<DateOnly, bool> entryIsSelectable, Func<DateOnly, bool> entryIsHighlighted, Action<DateOnly>? onclick, CalendarPartRenderer? customRenderer = null, DateOnly startDay = default)
    => new ComponentNode<CalendarComponent>(state =>
    {

        // A default CurrentDate marks a state that has not been set yet; startDay applies only at
        // that point, and later renders keep the month the user navigated to.
        if (state.CurrentDate == default)
        {
            if (startDay != default) state.CurrentDate = startDay;
            // Initially, set this calendar's state to today
            else state.CurrentDate = Today;
        }
        // The week start comes from the current culture, so the column layout changes with the
        // locale.
        var firstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        // The renderer is resolved on each call, so the custom renderer wins whenever one is
        // given.
        CalendarPartRenderer getRenderer() => customRenderer ?? DefaultRenderer;
        return DOM.Div(getRenderer().CalendarStyle,
            getRenderer().RenderHeader(state.CurrentDate, state.AddMonth),
             RenderBody(state, entryIsSelectable, entryIsHighlighted, onclick, firstDayOfWeek, getRenderer)
        );
    }, null);

    /// <summary>
    /// Adds or subtracts a number of months to the current date.
    /// </summary>
    /// <param name="count">The number of months to add or subtract.</param>
    public void AddMonth(int count)
    {
        // DateOnly.AddMonths clamps to the end of the month, so moving from the 31st by one month
        // can land on the 30th or earlier.
        CurrentDate = CurrentDate.AddMonths(count);
    }

    /// <summary>
    /// Renders the body of the calendar.
    /// </summary>
    /// <param name="state">The state of the calendar component.</param>
    /// <param name="entryIsSelectable">A function that determines whether a specific date is selectable.</param>
    /// <param name="entryIsHighlighted">A function that determines whether a specific date should be highlighted.</param>
    /// <param name="onclick">An action to be executed when a date is clicked.</param>
    /// <param name="startDay">The first day of the week.</param>
    /// <param name="getRenderer">A function that retrieves the renderer for a specific calendar component.</param>
    /// <returns>The rendered body of the calendar as a VNode.</returns>
    private static VNode RenderBody(CalendarComponent state, Func<DateOnly, bool> entryIsSelectable, Func<DateOnly, bool> entryIsHighlighted, Action<DateOnly>? onclick, DayOfWeek startDay, Func<CalendarPartRenderer> getRenderer)
    {
        // Only the month and year of CurrentDate are used; every day of that month is listed from
        // the 1st.
        var day = state.CurrentDate;
        var days = Enumerable.Range(1, DateTime.DaysInMonth(day.Year, day.Month)).Select(d => new DateOnly(day.Year, day.Month, d)).ToArray();

        // dayIndexInWeek is where the 1st falls counted from the culture's week start, so the
        // first row holds only the slots left in that week.
        var (dayIndexInWeek, daysPerWeek) = Tools.GetDayIndexInWeek(days.First().DayOfWeek, startDay);
        // For example, with 7 days per week and the 1st at index 3, the first row holds 4 days.
        var slotsInFirstRow = daysPerWeek - dayIndexInWeek;

        // With 31 days and 4 in the first row, 27 remain, which fill Ceiling(27 / 7) = 4 more
        // rows, and the last row holds 6 days.
        var remainingDays = days.Length - slotsInFirstRow;
        // The decimal cast keeps the division exact so that Ceiling rounds a partial last week up
        // to a full row.
        var rows = (int)Math.Ceiling((decimal)remainingDays / daysPerWeek);

        // The predicates are called for every rendered day on every render.
        VNode RenderDayRow(IEnumerable<DateOnly> days, Style? style = null) => DOM.Row(style, days.Select(d => RenderEntry(d, entryIsSelectable(d), entryIsHighlighted(d), onclick, getRenderer)).ToArray());

        // The weekday names come from the first full week after the first row, so they line up
        // with the columns; this relies on the month having at least one full week after the first
        // row.
        return DOM.Div(CalendarMarkerStyles.CalendarBody,
            // Render week headers
            DOM.Row(CalendarMarkerStyles.CalendarWeekDayRow, // Style für die Kopfzeile
                DOM.Fragment(days.Skip(slotsInFirstRow).Take(daysPerWeek).Select(d => DOM.Text(d.ToString("ddd"), CalendarMarkerStyles.CalendarDay)))
            ),


            RenderDayRow(days.Take(slotsInFirstRow), CalendarMarkerStyles.CalendarFirstRow),
            DOM.Fragment(
                Enumerable.Range(0, rows).Select(row => // Schleife durch jede Woche des Monats
                    DOM.Row( // Eine Reihe für die Tage der aktuellen Woche
                        RenderDayRow(days.Skip(slotsInFirstRow + row * daysPerWeek).Take(Math.Min(daysPerWeek, days.Length - slotsInFirstRow - row * daysPerWeek)))
                    )
                )
            )
        );
    }

    /// <summary>
    /// Renders a single calendar entry as a ParentNode with styles and click event.
    /// </summary>
    /// <param name="date">The date of the calendar entry.</param>
    /// <param name="isSelectable">Specifies whether the entry is selectable.</param>
    /// <param name="isHighlighted">Specifies whether the entry is highlighted.</param>
    /// <param name="onclick">The action to perform when the entry is clicked.</param>
    /// <param name="getRenderer">A function to get the custom renderer for the calendar.</param>
    /// <returns>The rendered calendar entry as a ParentNode.</returns>
    private static VNode RenderEntry(DateOnly date, bool isSelectable, bool isHighlighted, Action<DateOnly>? onclick, Func<CalendarPartRenderer> getRenderer)
    {
        // The styles are combined with &, so the today marker is added on top of the base day
        // style.
        Style getStyle()
        {
            var defaultStyle = CalendarMarkerStyles.CalendarDay;
            // Add today styling, since today has to be figured out at runtime.
            if (IsToday(date)) defaultStyle &= CalendarMarkerStyles.CalendarCurrentDay;
            // A highlighted day always gets the clickable style, even when it is not selectable.
            return isHighlighted
                ? defaultStyle & MarkerStyles.Selected & MarkerStyles.Clickable
                : defaultStyle & (isSelectable ? MarkerStyles.Clickable : MarkerStyles.NotInteractable);
        }

        // Non-selectable days get no click handler, so the style and the behaviour stay in step
        // except for highlighted days.
        return getRenderer().RenderDay(date, getStyle(), isSelectable ? onclick : null);
    }

    /// <summary>
    /// The per-instance state that the component keeps between renders; its default value stands
    /// for "not initialised yet".
    /// </summary>
    private DateOnly CurrentDate;

    /// <summary>
    /// Gets the current date.
    /// </summary>
    private static DateOnly Today => DateOnly.FromDateTime(DateTime.Today);

    /// <summary>
    /// Determines whether the specified date is today.
    /// </summary>
    /// <param name="thisDay">The date to check.</param>
    /// <returns>True if the specified date is today; otherwise, false.</returns>
    private static bool IsToday(DateOnly thisDay) => thisDay == Today;
}
