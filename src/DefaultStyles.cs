namespace ALBELOR.MUI;

/// <summary>
/// Marker styles whose look is given by the rules that name them, such as the floating label of an
/// empty input.
/// </summary>
internal class DefaultStyles
{
    public static ALBELOR.UI.React.Style Empty;
}
