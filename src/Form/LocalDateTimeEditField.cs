/*
 * Edit field for a LocalDateTime, rendered as a date-time input that writes the picked value
 * straight back to Value and shows the error text.
 */
using ALBELOR.Sys;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <inheritdoc cref="EditField{T}"/>
public class LocalDateTimeEditField : BaseEditField<LocalDateTime>
{
	public LocalDateTimeEditField(Func<LocalDateTime> getOriginal, Func<LocalDateTime, ErroneousState>? getErroneousState = null)
		: base(getOriginal, null, getErroneousState)
	{
	}

	public VNode Render(string label, Style? style = null, LocalDateTime? min = null, LocalDateTime? max = null) => DOM.LocalDateTimeInput(
		label, Value,
		(d) => Value = d,
		style,
		min,
		max,
		ErrorText);
}
