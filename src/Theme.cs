/*
 * Stores a set of named color strings as a positional record and exposes one built-in light
 * palette. GetTheme returns that same LightTheme instance for every ThemeType value.
 */
using ALBELOR.UI;
using ALBELOR.UI.React;
using static ALBELOR.UI.React.DOM.styles;
using ALBELOR.CSS;

using System.Runtime.CompilerServices;

namespace ALBELOR.MUI;

public record Theme(
        string FilledBtnTextColor,
        string OutlineBtnTextColor,
        string PrimaryColor,
        string SuccessColor,
        string SecondaryColor,
        string DangerColor,
        string AttentionColor,
        string InfoColor,
        string DisabledColor,
        string NavSBLinkHoverColor,
        string NavSBBackgroundColor,
        string NavSBDropdownBackgroundColor,
        string NavSBActiveBackgroundColor,
        string CheckboxColor,
        string BackgroundColor,
        string PaginationColor,
        string PaginationColorActive,
        string PaginationColorDisabled,
        string ModalHeaderBackgroundColor,
        string ModalHeaderTextColor,
        string ModalHeaderIconColor
    )
{
    /// <summary>
    /// Arguments bind by position to the 21 record parameters, so inserting or reordering a
    /// parameter shifts every color after it; for example the sixteenth value, #9999ff, becomes
    /// PaginationColor. Because Theme is a record, variants can be made with a with expression.
    /// </summary>
    public static readonly Theme LightTheme = new Theme("#ffffff",
        "#000000",
        "#195319",
        "#195319",
        "grey",
        "#d9534f",
        "#f0ad4e",
        "#328bc7",
        "hsl(0, 0%, 66%)",
        "#8da1d3",
        "#374b83",
        "#75809e",
        "#03163f",
        "#0077ff",
        "#edeeee",
        "#9999ff",
        "#6666ff",
        "#e6e6ff",
        "#5cb85c",
        "white",
        "red");


    public static Theme GetTheme(ThemeType type) =>
        type switch
        {
            ThemeType.Light => LightTheme,
            _ => LightTheme,
        };
}
