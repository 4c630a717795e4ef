/*
 * Decimal price field shown as text formatted by format, default N2 with two decimals.
 */
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <inheritdoc cref="EditField{T}"/>
public class PriceEditField : BaseEditField<decimal>
{
	public VNode Render(string label, Style? style = null, string format = "N2") => DOM.InputField(
		label, Value.ToString(format),
		Apply,
		style,
		ErrorText);
}
