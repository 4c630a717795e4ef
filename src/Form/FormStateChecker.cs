namespace ALBELOR.MUI.Form;

/// <summary>
/// Sometimes, one needs to compute something complex in a form in order to determine its basic state, like for example,
/// checking the internal order of a <see cref="Form"/>. This edit field provides easy methods to use such information.
/// </summary>
public class FormStateChecker : BaseEditField
{
	private readonly Func<bool>? GetHasChanged;
	private readonly Func<ErroneousState>? GetErroneousState;

	public override bool HasChanged => GetHasChanged?.Invoke() is true;
	/// <summary>
	/// Errors stay hidden until ShowErrors is set, regardless of what the delegate reports.
	/// </summary>
	public override bool IsErroneous => ShowErrors && GetErroneousState?.Invoke().IsErroneous is true;
	public override string? ErrorText => ShowErrors ? GetErroneousState?.Invoke().ErrorText : null;

	public FormStateChecker(Func<bool> getHasChanged) : this(getHasChanged, null) { }
	public FormStateChecker(Func<ErroneousState> getErroneousState) : this(null, getErroneousState) { }

	public FormStateChecker(Func<bool>? getHasChanged, Func<ErroneousState>? getErroneousState)
	{
		GetHasChanged = getHasChanged;
		GetErroneousState = getErroneousState;
	}

	/// <summary>
	/// There is nothing to reset: state comes only from the delegates.
	/// </summary>
	public override void Reset() { }
}
