/*
 * Holds the language chosen for editing, starting with the first allowed one, and renders one
 * button per language that switches the choice and calls OnLanguageChange.
 */
using ALBELOR.Sys;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <summary>
/// Allows to choose a language. Does not support any form states by itself.
/// </summary>
public class LanguagePicker
{
	private readonly Languages[] PossibleLanguages;

	public Languages Language { get; private set; }

	public LanguagePicker(LanguageSource languageSrc, params Languages[] possibleLanguages)
	{
		// With no languages passed, the source's spoken languages are used; First then throws if
		// that list is empty too.
		PossibleLanguages = possibleLanguages.Length > 0 ? possibleLanguages : languageSrc.GetSpokenLanguages();
		Language = PossibleLanguages.First();
	}


	public VNode? Render()
	{
		// A single language leaves nothing to pick, so no row is rendered.
		if (PossibleLanguages.Length < 2)
			return null;
		return DOM.Row(PossibleLanguages.Select(l => DOM.Button(
			l.ToString(),
			DOM.ButtonType.OutlinePrimary,
			() =>
			{
				Language = l;
				OnLanguageChange?.Invoke(l);
			},
			Language != l
		)));
	}

	public Action<Languages>? OnLanguageChange { get; set; }
}
