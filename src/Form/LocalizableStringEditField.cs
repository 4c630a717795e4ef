/*
 * Edits one language of a LocalizableString at a time: the language chosen in the shared
 * LanguagePicker decides which text is shown, compared and replaced.
 */
using ALBELOR.Sys;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <inheritdoc cref="EditField{T}"/>
public class LocalizableStringEditField : EditField<LocalizableString>
{
	private readonly LanguagePicker EditLanguage;

	public LocalizableStringEditField(Func<LocalizableString> getOriginal, LanguagePicker editLanguage, Func<LocalizableString, ErroneousState>? getErroneousState = null)
		: base(getOriginal, null, getErroneousState)
	{
		EditLanguage = editLanguage;
	}

	protected override string? ValueString => Value.GetValue(EditLanguage.Language);
	protected override string? OriginalString => GetOriginal().GetValue(EditLanguage.Language);

	protected override void Apply(string? s)
	{
		// An empty input stores null for that language instead of an empty string.
		Value = Value.SetValue(EditLanguage.Language, string.IsNullOrEmpty(s) ? null : s);
	}
}
