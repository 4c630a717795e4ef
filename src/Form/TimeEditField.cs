/*
 * Edit field for a TimeOnly, rendered as a time input with optional min, max and showSeconds,
 * writing the picked time straight back to Value.
 */
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <inheritdoc cref="EditField{T}"/>
public class TimeEditField : BaseEditField<TimeOnly>
{
	public TimeEditField(Func<TimeOnly> getOriginal, Func<TimeOnly, ErroneousState>? getErroneousState = null)
		: base(getOriginal, null, getErroneousState)
	{
	}

	public VNode Render(string label, Style? style = null, TimeOnly? min = null, TimeOnly? max = null, bool showSeconds = false) => DOM.TimeInput(
		label, Value,
		(d) => Value = d,
		style,
		min,
		max,
		showSeconds,
		ErrorText);
}
