using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <inheritdoc cref="EditField{T}"/>
public class PasswordEditField : BaseEditField<string>
{
	/// <summary>
	/// Indicate if <c>*</c> chars at the beggining of the input can be replaced with the corresponding chars
	/// at the end of the original input
	/// </summary>
	/// <remarks>
	/// When the system pre-feal this edit field, the user cannot read the original passwords. Once dependig
	/// on the browsers, nothing gets send if the filled information is not changed. We need to append old passwords
	/// for a better user experience.
	/// <para />
	/// Also in the case of an componet re-render due to a helper account validation message, the previously typed
	/// password can be lost.
	/// <para />
	/// If this flag is activated, we can safely append the end of the original input to this control.
	/// <para />
	/// This properly is active by default.
	/// </remarks>
	public static bool TryAppendPartialPasswords { get; set; } = true;
	public bool PasswordVisible { get; private set; }

	public PasswordEditField(Func<string> getOriginal, Func<string, ErroneousState>? getErroneousState = null) : base(getOriginal, null, getErroneousState)
	{
		base.GetValueFromString = CustomGetValueFromString;
	}

	private string CustomGetValueFromString(string s)
	{
		const string PreFilledPasswordString = "********";

		// This exact string is the pre-filled placeholder, so receiving it keeps the current
		// value.
		if (s == PreFilledPasswordString)
		{
			System.Diagnostics.Trace.WriteLine($@"preventing ALBELOR from setting buggy password string ""{PreFilledPasswordString}""");
			return Value;
		}

		if (TryAppendPartialPasswords && s.StartsWith('*'))
		{
			// Replace leading asterisks at the beggining of the input with number of the
			//  null chars at the end of the original input.

			int leadingAsterisks = 0;
			while (leadingAsterisks < s.Length && s[leadingAsterisks] == '*')
				leadingAsterisks++;

			// At most the placeholder length of asterisks is counted; extra ones are kept as typed
			// text.
			if (leadingAsterisks > PreFilledPasswordString.Length)
				leadingAsterisks = PreFilledPasswordString.Length;

			var originalPassword = Value.AsSpan();
			// Example: 3 leading asterisks give 5, so the last 5 characters of the current value
			// are dropped and the text after the asterisks is appended.
			var originalNullCount = PreFilledPasswordString.Length - leadingAsterisks;

			return string.Concat(
				originalPassword[..Math.Max(0, originalPassword.Length - originalNullCount)],
				s.AsSpan(leadingAsterisks)
			);
		}

		return s;
	}

	public VNode Render(string label, Style? style = null)
	{
		var field = DOM.InputField(
			label,
			Value,
			Apply,
			style,
			ErrorText);

		// The eye button toggles PasswordVisible; the input is masked unless it is set.
		if (!PasswordVisible)
		{
			field = field.WithPassword();
		}

		return DOM.Div(
			field,
			DOM.IconButton(
				PasswordVisible ? "fas fa-eye-slash" : "fas fa-eye",
				() => { PasswordVisible = !PasswordVisible; })
				.WithCustomStyle("position: absolute; right: 0; top: 16px;")
		)
		.WithCustomStyle("position: relative; display: inline-block; width: fit-content;");
	}
}
