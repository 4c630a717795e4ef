/*
 * Declares shared utility styles as static fields and gives them CSS in two rule sets. One holds
 * fixed layout and size rules; the other holds pointer, hover and colour rules for icons and
 * delete buttons, with colours taken from the theme passed to the constructor. The fields are
 * static while the theme belongs to the instance, so instances with different themes define the
 * same style names with different colours.
 */
using ALBELOR.CSS;

using static ALBELOR.CSS.DOM;

namespace ALBELOR.MUI;

/// <summary>
/// Small utility styles used across the components. Sizes ending in C count characters: widths in
/// ch, heights in lines of 1em.
/// </summary>
internal class BasicStyles
{
    /// <summary>
    /// None of these fields has an initializer or is assigned in this class; the rule sets only
    /// refer to them.
    /// </summary>
    public static ALBELOR.UI.React.Style Absolute;
    public static ALBELOR.UI.React.Style AlignItemsBaseline;
    public static ALBELOR.UI.React.Style DangerText;
    public static ALBELOR.UI.React.Style DeleteButton;
    public static ALBELOR.UI.React.Style DeleteButtonPlaceholder;
    public static ALBELOR.UI.React.Style FlexWrap;
    public static ALBELOR.UI.React.Style GreenIconWrapper;
    public static ALBELOR.UI.React.Style H100;
    public static ALBELOR.UI.React.Style H12C;
    public static ALBELOR.UI.React.Style H1C;
    public static ALBELOR.UI.React.Style H25C;
    public static ALBELOR.UI.React.Style H3C;
    public static ALBELOR.UI.React.Style H6C;
    public static ALBELOR.UI.React.Style IconWrapper;
    public static ALBELOR.UI.React.Style RedIconWrapper;
    public static ALBELOR.UI.React.Style Section;
    public static ALBELOR.UI.React.Style TextOverflowEllipsis;
    public static ALBELOR.UI.React.Style TextOverflowMultiLine;
    public static ALBELOR.UI.React.Style W100;
    public static ALBELOR.UI.React.Style W10C;
    public static ALBELOR.UI.React.Style W20C;
    public static ALBELOR.UI.React.Style W6C;
    public static ALBELOR.UI.React.Style W8C;
    public static ALBELOR.UI.React.Style WidthMaxContent;

    private readonly Theme CurrentTheme;

    public BasicStyles(Theme theme)
    {
        CurrentTheme = theme;
    }

    /// <summary>
    /// An expression-bodied property, so each read builds a new array of rules and nothing is
    /// cached.
    /// </summary>
    Rule[] LayoutRules => RuleSet(
        Def(Absolute, Position("absolute")),
        Def(AlignItemsBaseline, AlignItems("baseline")),
        Def(FlexWrap, ALBELOR.CSS.DOM.FlexWrap("wrap")),
        Def(Section, Margin("0.5rem"), Padding("0.5rem")),
        Def(TextOverflowEllipsis, Overflow("hidden"), TextOverflow("ellipsis"), WhiteSpace("nowrap")),
        Def(TextOverflowMultiLine, WhiteSpace("normal"), Overflow("visible")),
        Def(WidthMaxContent, Width("max-content")),
        Def(W100, Width("100%")),
        Def(W6C, Width("6ch")),
        Def(W8C, Width("8ch")),
        Def(W10C, Width("10ch")),
        Def(W20C, Width("20ch")),
        Def(H100, Height("100%")),
        Def(H1C, Height("1em")),
        Def(H3C, Height("3em")),
        Def(H6C, Height("6em")),
        Def(H12C, Height("12em")),
        Def(H25C, Height("25em"))
    );

    /// <summary>
    /// Read afresh on each access, so the colours follow CurrentTheme. RedIconWrapper and
    /// GreenIconWrapper list IconWrapper among their items and add only a colour.
    /// </summary>
    Rule[] IconRules => RuleSet(
        Def(IconWrapper, Cursor("pointer"), Def("&:hover", Filter("brightness(0.7)"))),
        Def(RedIconWrapper, IconWrapper, Color(CurrentTheme.DangerColor)),
        Def(GreenIconWrapper, IconWrapper, Color(CurrentTheme.SuccessColor)),
        Def(DangerText, Color(CurrentTheme.DangerColor)),
        Def(DeleteButton, Cursor("pointer"), Color(CurrentTheme.DangerColor), FontWeight("bold"), Padding("0 0.5rem")),
        Def(DeleteButtonPlaceholder, Width("1.5rem"))
    );
}
