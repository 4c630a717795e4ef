namespace ALBELOR.MUI.Form;

/// <summary>
/// The texts of an edit dialog: its caption, the apply button's text and the last error.
/// </summary>
public record ModalTexts(string Caption, string Apply, string? Exception = null)
{
	public static ModalTexts Add => new(T.Add, T.Create);
	public static ModalTexts Edit => new(T.Edit, T.Apply);
}
