using System;
using System.Text;
using ALBELOR.UI.React;
using static System.TimeSpan;

namespace ALBELOR.MUI.Form
{
    /// <summary>
    /// Represents an edit field for a TimeSpan object.
    /// This class inherits from the BaseEditField class and provides functionality to edit and render the TimeSpan field.
    /// </summary>
    public class TimeSpanEditField : BaseEditField<TimeSpan>
    {
        /// <summary>
        /// Represents an edit field for a TimeSpan object.
        /// </summary>
        public TimeSpanEditField(Func<TimeSpan>? getOriginal, Func<TimeSpan, ErroneousState>? getErroneousState = null) : base(getOriginal, null, getErroneousState)
        { }

        /// <summary>
        /// Renders the TimeSpanEditField component.
        /// </summary>
        /// <param name="label">The label for the edit field.</param>
        /// <param name="style">The style for the edit field.</param>
        /// <param name="min">The minimum value for the TimeSpan.</param>
        /// <param name="max">The maximum value for the TimeSpan.</param>
        /// <param name="mode">The display mode for the TimeSpan.</param>
        /// <param name="hideFormatInLabel">Indicates whether to hide the format in the label.</param>
        /// <returns>The rendered TimeSpanEditField component.</returns>
        public VNode Render(string label, Style? style = null, TimeSpan? min = null, TimeSpan? max = null, DOM.TimeDisplayModes mode = DOM.TimeDisplayModes.HoursMinutesSeconds, bool hideFormatInLabel = false)
        {
            // The min and max bounds and the mode are passed through to the input unchanged; the
            // setter writes each edited value straight back to Value.
            return DOM.TimeSpanInput(label, Value, d => Value = d, style, min, max, mode, hideFormatInLabel, ErrorText);
        }

        /// <summary>
        /// Renders the formatted time span for the TimeSpanEditField.
        /// </summary>
        /// <param name="label">The label for the time span field.</param>
        /// <param name="style">The style for the time span field.</param>
        /// <param name="min">The minimum time span value.</param>
        /// <param name="max">The maximum time span value.</param>
        /// <param name="mode">The display mode for the time span.</param>
        /// <returns>The rendered formatted time span.</returns>
        public VNode RenderFormattedTimeSpan(string label, Style? style = null, TimeSpan? min = null, TimeSpan? max = null, DOM.TimeDisplayModes mode = DOM.TimeDisplayModes.HoursMinutesSeconds)
        {
            // Value is read once so every part below formats the same snapshot.
            var timeSpan = Value;
            StringBuilder builder = new();

            // ReSharper disable once PossiblyMistakenUseOfEnumHasFlag
            if (mode.HasFlag(DOM.TimeDisplayModes.Days))
            {
                // "%d" is the whole-days component, so a span of 1 day 2 hours prints "1d" and
                // then "2h"; the hours part never carries the days.
                AppendTimeSpanPart("%d", "d", ref builder, timeSpan);
            }
            // Each flag is tested on its own, so a mode holding several flags appends several
            // parts in the fixed order days, hours, minutes, seconds.
            if (mode.HasFlag(DOM.TimeDisplayModes.Hours))
            {
                AppendTimeSpanPart("%h", "h", ref builder, timeSpan);
            }
            if (mode.HasFlag(DOM.TimeDisplayModes.Minutes))
            {
                AppendTimeSpanPart("%m", "m", ref builder, timeSpan);
            }
            if (mode.HasFlag(DOM.TimeDisplayModes.Seconds))
            {
                AppendTimeSpanPart("%s", "s", ref builder, timeSpan);
            }

            // The text is built with the same mode that the input uses, so the readout and the
            // editor always show the same parts.
            return DOM.Row(BasicStyles.AlignItemsBaseline,
                Render(label, style, min, max, mode, false),
                DOM.Text(builder.ToString())
            );
        }

        /// <summary>
        /// Each part ends with a trailing space, so a mode of hours and minutes yields "2h 30m "
        /// with a space at the end.
        /// </summary>
        private static void AppendTimeSpanPart(string format, string singleLetter, ref StringBuilder builder, TimeSpan timeSpan)
        {
            // The format string starts with '%' because a one-letter custom TimeSpan format would
            // otherwise be taken as a standard format; "d" would throw and "h" has no standard
            // meaning.
            builder.Append(timeSpan.ToString(format));
            builder.Append(singleLetter);
            builder.Append(' ');
        }
    }
}
