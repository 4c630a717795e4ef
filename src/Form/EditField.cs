using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <summary>
/// The general edit field: shown as a text input through <see cref="BaseEditField{T}.ValueString"/>
/// and read back through <see cref="BaseEditField{T}.Apply"/>.
/// </summary>
public class EditField<T> : BaseEditField<T>
{
	public EditField(Func<T>? getOriginal = null, Func<string, T>? getValueFromString = null, Func<T, ErroneousState>? getErroneousState = null)
		: base(getOriginal, getValueFromString, getErroneousState)
	{
	}

	public VNode Render(string label, Style? style = null) => DOM.InputField(
		label, ValueString,
		Apply,
		style,
		ErrorText);
}

/// <inheritdoc cref="EditField{T}"/>
public class BoolEditField(Func<bool> Value) : EditField<bool>(Value);
