/*
 * Builds CSS rule sets for buttons, inputs, dropdowns, modals, navigation, pagination, tables, a
 * calendar, charts and shared utility classes, coloring them from a Theme passed to the
 * constructor. The static Style fields act as class handles: they are used directly as selectors
 * in Def, interpolated into nested selector strings such as $"&.{Disabled}", and listed inside
 * other definitions to pull in their declarations. Each rule property is a getter, so its rules
 * are rebuilt and CurrentTheme is read again on every access. ChangeColor derives tinted
 * backgrounds from theme hex colors, and the Unit fields feed arithmetic that keeps label, bracket
 * and button offsets consistent with one another.
 */
using ALBELOR.CSS;
using System;

using static ALBELOR.CSS.DOM;


namespace ALBELOR.MUI;
    


/// <summary>
/// The Style handles are static and so are shared by every Styles instance. Per-instance state is
/// CurrentTheme plus the Unit offset fields. Two instances built with different themes therefore
/// produce differently colored rules over the same class handles.
/// </summary>
internal class Styles
{
    /// <summary>
    /// Color variants of buttons. The solid ones mix in SolidBtn and the Outline ones mix in
    /// OutlineBtn. Neither base rule sets margin or padding, so a button's spacing comes from one
    /// of the size classes BtnSizeDefault, BtnSizeSmall or BtnSizeLarge. BtnLink is the exception,
    /// since it sets its own padding.
    /// </summary>
    public static ALBELOR.UI.React.Style BtnPrimary;
    public static ALBELOR.UI.React.Style BtnOutlinePrimary;
    public static ALBELOR.UI.React.Style BtnSuccess;
    public static ALBELOR.UI.React.Style BtnOutlineSuccess;
    public static ALBELOR.UI.React.Style BtnSecondary;
    public static ALBELOR.UI.React.Style BtnOutlineSecondary;
    public static ALBELOR.UI.React.Style BtnDanger;
    public static ALBELOR.UI.React.Style BtnOutlineDanger;
    public static ALBELOR.UI.React.Style BtnAttention;
    public static ALBELOR.UI.React.Style BtnOutlineAttention;
    public static ALBELOR.UI.React.Style BtnLink;
    public static ALBELOR.UI.React.Style BtnSizeDefault;
    public static ALBELOR.UI.React.Style BtnSizeSmall;
    public static ALBELOR.UI.React.Style BtnSizeLarge;
    /// <summary>
    /// In this class it appears only as a modifier nested under BtnLink, where it sets margin-top
    /// to -0.5em.
    /// </summary>
    public static ALBELOR.UI.React.Style NegativeMarginSmall;
    public static ALBELOR.UI.React.Style DefaultCalendar;
    /// <summary>
    /// DropBtn mixes in BtnSecondary and BtnSizeDefault, so it looks like a secondary button of
    /// default size. Adding DropBtnNoMarginLeft as well zeroes the left margin that BtnSizeDefault
    /// gives, which is 0.3125em.
    /// </summary>
    public static ALBELOR.UI.React.Style DropBtn;
    public static ALBELOR.UI.React.Style DropBtnNoMarginLeft;
    public static ALBELOR.UI.React.Style Dropdown;
    public static ALBELOR.UI.React.Style DropContent;
    public static ALBELOR.UI.React.Style DropCaption;
    public static ALBELOR.UI.React.Style DropEntry;
    /// <summary>
    /// While a DropUp element is hovered, the sibling directly after it that carries Hide is
    /// switched to display block. That selector outweighs Hide's own single-class display none.
    /// </summary>
    public static ALBELOR.UI.React.Style DropUp;
    public static ALBELOR.UI.React.Style DropUpContent;
    public static ALBELOR.UI.React.Style HamburgerMenuIconWrapper;
    public static ALBELOR.UI.React.Style IconWidth;
    /// <summary>
    /// Draws a caret with no content of its own. The ::after box has a solid top border and
    /// transparent left and right borders, each 0.3em, which renders as a downward triangle. The
    /// element is placed absolutely at 40% from the top and 10px from the right of its positioned
    /// ancestor.
    /// </summary>
    public static ALBELOR.UI.React.Style DropdownArrow;
    /// <summary>
    /// Mark the first child wrapper of an InputField with this class for a multi-line input. The
    /// wrapper then skips the fixed BaseHeight of 3rem, so it can grow. A textarea inside a direct
    /// child carrying this class gets the same InputMacro look as a single-line input.
    /// </summary>
    public static ALBELOR.UI.React.Style InputMultiline;
    public static ALBELOR.UI.React.Style InputField;
    public static ALBELOR.UI.React.Style NoPaddingTop;
    public static ALBELOR.UI.React.Style InputGroup;
    public static ALBELOR.UI.React.Style FormGroup;
    public static ALBELOR.UI.React.Style SingleFieldWidth;
    /// <summary>
    /// SearchDeleteWrapper is absolutely positioned at right 0, top 1.5rem. Placed inside a
    /// SearchDeleteRow, which is position relative and fit-content wide, it is laid out against
    /// that row rather than a farther ancestor.
    /// </summary>
    public static ALBELOR.UI.React.Style SearchDeleteWrapper;
    public static ALBELOR.UI.React.Style SearchDelete;
    public static ALBELOR.UI.React.Style SearchDeleteRow;

    public static ALBELOR.UI.React.Style DateInput;
    /// <summary>
    /// Time-span inputs are sized in ch so they hold their digits: 2ch for TimeSpanInput, and 3ch
    /// right-aligned for TimeSpanDayInput. Their own horizontal padding is zeroed. Only the first
    /// and last input of the type get the InputPaddingX margin (0.5em) on the outer side, so a row
    /// like 3 : 12 : 05 sits tight between delimiters.
    /// </summary>
    public static ALBELOR.UI.React.Style TimeSpanInput;
    public static ALBELOR.UI.React.Style TimeSpanDayInput;
    public static ALBELOR.UI.React.Style TimeSpanInputDelimiter;

    /// <summary>
    /// Used both for the floating label text and for the three-sided bracket that the wrapper's
    /// :before pseudo-element draws under the input.
    /// </summary>
    private const string LabelColor = "#959a9f";

    /// <summary>
    /// Unlike the other handles, this one carries an explicit Name attribute. Its 2px transparent
    /// left border has the same width as the cyan border of FloatLabelEdited and the red border of
    /// FloatLabelError. Swapping between these classes therefore changes only the color, not the
    /// element's width.
    /// </summary>
    [Name("has-float-label", false)]
    public static ALBELOR.UI.React.Style HasFloatLabel;
    public static ALBELOR.UI.React.Style FloatLabelEdited;
    public static ALBELOR.UI.React.Style FloatLabelError;
    /// <summary>
    /// The error text and the old-value text share FloatLabelAdditionalTextBase and differ only in
    /// color. They are red and cyan, matching the left-border colors of FloatLabelError and
    /// FloatLabelEdited.
    /// </summary>
    public static ALBELOR.UI.React.Style FloatLabelErrorText;
    public static ALBELOR.UI.React.Style FloatLabelOldValueText;

    /// <summary>
    /// These boxes are built by TextBase from the theme's Success, Info, Attention and Danger
    /// colors. ChangeColor derives their background and throws unless the color is six hex digits.
    /// Each of those theme colors must therefore be in #RRGGBB or RRGGBB form before Texts is read.
    /// </summary>
    public static ALBELOR.UI.React.Style SuccessText;
    public static ALBELOR.UI.React.Style InfoText;
    public static ALBELOR.UI.React.Style AttentionText;
    public static ALBELOR.UI.React.Style DangerText;
    public static ALBELOR.UI.React.Style SpecialTextIconWrapper;

    public static ALBELOR.UI.React.Style ModalOuterContainer;
    public static ALBELOR.UI.React.Style ModalHeaderIcon;
    public static ALBELOR.UI.React.Style ModalContent;
    public static ALBELOR.UI.React.Style ModalHeader;
    public static ALBELOR.UI.React.Style ModalBody;
    public static ALBELOR.UI.React.Style ModalFooter;
    public static ALBELOR.UI.React.Style ModalDialog;
    public static ALBELOR.UI.React.Style ModalTitle;
    /// <summary>
    /// Size modifiers for ModalDialog. Without one the dialog is 50% of the width. ModalSm gives
    /// 30%, ModalLg 65% and ModalXl 80%.
    /// </summary>
    public static ALBELOR.UI.React.Style ModalSm;
    public static ALBELOR.UI.React.Style ModalLg;
    public static ALBELOR.UI.React.Style ModalXl;

    public static ALBELOR.UI.React.Style NavContainer;
    public static ALBELOR.UI.React.Style NavContentContainer;
    public static ALBELOR.UI.React.Style Nav;
    public static ALBELOR.UI.React.Style NavTabs;
    public static ALBELOR.UI.React.Style NavLink;
    public static ALBELOR.UI.React.Style NavItem;

    /// <summary>
    /// A Badge with no content is hidden through the :empty rule. A counter element can stay in the
    /// markup and simply disappears when its text is empty.
    /// </summary>
    public static ALBELOR.UI.React.Style Badge;
    public static ALBELOR.UI.React.Style BadgeInfo;
    /// <summary>
    /// Absolutely placed at right 0.1rem, top 0.7rem. Inside a TopbarNavItem, which is position
    /// relative, it is positioned against that tile.
    /// </summary>
    public static ALBELOR.UI.React.Style BadgePosition;

    /// <summary>
    /// Mixes in MenuToggleHoverBase: a transparent 1px border with rounded corners that keeps the
    /// box size stable, a pointer cursor, and the NavSBLinkHoverColor background on hover.
    /// </summary>
    public static ALBELOR.UI.React.Style ToggleSidebarIcon;
    public static ALBELOR.UI.React.Style MenuToggleRow;
    public static ALBELOR.UI.React.Style MenuToggleHoverBase;

    /// <summary>
    /// The left sidebar neither grows nor shrinks and has a 12rem flex basis, so it holds its width
    /// while the main area takes the rest. The right sidebar takes its width from its content. Both
    /// sidebars and HeaderOrFooterContainer are set to display none under the print media query.
    /// </summary>
    public static ALBELOR.UI.React.Style LeftSidebarContainer;
    public static ALBELOR.UI.React.Style RightSidebarContainer;
    public static ALBELOR.UI.React.Style OuterContainer;
    public static ALBELOR.UI.React.Style InnerContainer;
    public static ALBELOR.UI.React.Style SidebarAndMainAreaContainer;
    public static ALBELOR.UI.React.Style MainAreaContainer;
    public static ALBELOR.UI.React.Style HeaderOrFooterContainer;

    public static ALBELOR.UI.React.Style Sidebar;
    public static ALBELOR.UI.React.Style SidebarNav;
    public static ALBELOR.UI.React.Style NavDivider;
    public static ALBELOR.UI.React.Style NavTitle;
    /// <summary>
    /// A NavDropdown holds a NavDropdownToggle, whose ToggleIcon is absolutely centered at the
    /// right edge, and a NavDropdownItems list. The icon starts rotated 90deg and eases back to
    /// 0deg when the dropdown also has Open.
    /// </summary>
    public static ALBELOR.UI.React.Style NavDropdown;
    public static ALBELOR.UI.React.Style NavDropdownToggle;
    /// <summary>
    /// The item list is collapsed by max-height 0 with overflow hidden. With Show its max-height
    /// becomes 2500px, and the 0.3s max-height transition animates the opening. Lists taller than
    /// 2500px would be clipped.
    /// </summary>
    public static ALBELOR.UI.React.Style NavDropdownItems;
    public static ALBELOR.UI.React.Style ToggleIcon;
    public static ALBELOR.UI.React.Style Open;
    /// <summary>
    /// A NavLinkSidebar that also has HideIcon gets 2.2rem of left padding. That is a little more
    /// than the 2rem width of NavIcon, so text without an icon lines up roughly with text that has
    /// one.
    /// </summary>
    public static ALBELOR.UI.React.Style HideIcon;
    public static ALBELOR.UI.React.Style NavLinkSidebar;
    public static ALBELOR.UI.React.Style NavIcon;
    
    /// <summary>
    /// Topbar navigation lays out its items as wrapping tiles, at most 75% wide and centered. Each
    /// tile is at least 5rem square, uses the primary color with white text, and cuts long captions
    /// with an ellipsis.
    /// </summary>
    public static ALBELOR.UI.React.Style TopbarNavContainer;
    public static ALBELOR.UI.React.Style TopbarNav;
    public static ALBELOR.UI.React.Style TopbarNavItem;
    public static ALBELOR.UI.React.Style TopbarNavLink;
    public static ALBELOR.UI.React.Style TopbarNavIcon;
    /// <summary>
    /// The hover color appends "d9" to PrimaryColor, forming an eight-digit CSS hex color with an
    /// alpha channel (about 85% opaque). This works only when the theme color is a six-digit hex
    /// string starting with #. The same suffix is used on TopbarNavItem hover.
    /// </summary>
    public static ALBELOR.UI.React.Style TopbarHomeButton;
    public static ALBELOR.UI.React.Style TopbarTitle;

    public static ALBELOR.UI.React.Style UserAndLogout;
    public static ALBELOR.UI.React.Style UserAndLogoutIcon;
    public static ALBELOR.UI.React.Style UserAndLogoutIconWrapperDiv;

    /// <summary>
    /// PagerText and Pager mix in Pagination, a flex row with no list bullets. PagerText justifies
    /// to the start and may wrap, while Pager justifies to the end. ArrowStyle and
    /// PaginationFlowText both build on PageLink; the second fixes the width at 3rem.
    /// </summary>
    public static ALBELOR.UI.React.Style PaginationContainer;
    public static ALBELOR.UI.React.Style Pagination;
    public static ALBELOR.UI.React.Style PaginationBar;
    public static ALBELOR.UI.React.Style PagerText;
    public static ALBELOR.UI.React.Style PageItem;
    public static ALBELOR.UI.React.Style PageLink;
    public static ALBELOR.UI.React.Style ArrowStyle;
    public static ALBELOR.UI.React.Style Pager;
    public static ALBELOR.UI.React.Style PaginationFlowText;
    /// <summary>
    /// Combined with PageItem, it sets the cursor to default.
    /// </summary>
    public static ALBELOR.UI.React.Style NoClick;

    /// <summary>
    /// Set once by the constructor and never replaced. Every rule property reads its colors when
    /// the property is accessed, not when the instance is created.
    /// </summary>
    internal readonly Theme CurrentTheme;

    /// <summary>
    /// General utility classes. Several are also mixed into component rules: for example
    /// BasePadding appears in DropContent, DropEntry and ModalBody, BaseMarginTop in DropCaption,
    /// and BaseMarginPadding in DropUp and in the calendar head icons.
    /// </summary>
    public static ALBELOR.UI.React.Style BaseMargin;
    public static ALBELOR.UI.React.Style BaseMarginRight;
    public static ALBELOR.UI.React.Style BaseMarginTop;
    public static ALBELOR.UI.React.Style BaseMarginBottom;
    public static ALBELOR.UI.React.Style BasePadding;
    /// <summary>
    /// Fixes height at 3rem. Text and the non-multiline InputField wrapper use it, so a read-only
    /// Text line and an input line are the same height.
    /// </summary>
    public static ALBELOR.UI.React.Style BaseHeight;
    public static ALBELOR.UI.React.Style InlinePadding;
    public static ALBELOR.UI.React.Style BasePaddingY;
    public static ALBELOR.UI.React.Style BaseMarginPadding;
    /// <summary>
    /// Padding-top of 1.45rem with a 3rem height and left padding of InlinePaddingValue. This
    /// places plain text roughly where an InputField's value sits beneath its floating label.
    /// </summary>
    public static ALBELOR.UI.React.Style Text;
    public static ALBELOR.UI.React.Style BaseFont;
    public static ALBELOR.UI.React.Style Inline;
    public static ALBELOR.UI.React.Style InlineBlock;
    public static ALBELOR.UI.React.Style TextDanger;
    public static ALBELOR.UI.React.Style MrAuto;
    /// <summary>
    /// The rule is written with a literal ":hover" selector, so the class alone adds no
    /// declarations. Only the hover state gets the light-gray background and pointer cursor.
    /// </summary>
    public static ALBELOR.UI.React.Style Clickable;
    /// <summary>
    /// Its effect depends on the component it is combined with. It sets visibility visible on
    /// DropContent and display block on DropUpContent and ModalOuterContainer. On NavDropdownItems
    /// it raises max-height, and on a NavItem it underlines the contained NavLink in NavTabs.
    /// </summary>
    public static ALBELOR.UI.React.Style Show;
    /// <summary>
    /// Sets display none. ModalOuterContainer mixes it in so a modal starts hidden until Show is
    /// added, and a hovered DropUp reveals the Hide element directly after it.
    /// </summary>
    public static ALBELOR.UI.React.Style Hide;
    /// <summary>
    /// DropContent mixes in ZIndex9002, which puts open dropdown content above elements using
    /// ZIndex9001 and above the modal overlay at z-index 11.
    /// </summary>
    public static ALBELOR.UI.React.Style ZIndex9001;
    public static ALBELOR.UI.React.Style ZIndex9002;
    /// <summary>
    /// Fixed positioning with all four offsets at 0 stretches the element over the whole viewport,
    /// whatever its scroll position.
    /// </summary>
    public static ALBELOR.UI.React.Style WholeScreen;
    public static ALBELOR.UI.React.Style FitContent;
    public static ALBELOR.UI.React.Style Pointer;
    /// <summary>
    /// Active gives a tab link a primary-colored bottom border and a sidebar link the active
    /// background. On a page item it applies the active pagination colors.
    /// </summary>
    public static ALBELOR.UI.React.Style Active;
    public static ALBELOR.UI.React.Style Disabled;
    public static ALBELOR.UI.React.Style TextAlignCenter;
    public static ALBELOR.UI.React.Style NoMargin;
    public static ALBELOR.UI.React.Style OverflowXAuto;
    /// <summary>
    /// Only sets display block while hovered. Nothing here hides the element otherwise, so the
    /// default state must come from another class such as Hide.
    /// </summary>
    public static ALBELOR.UI.React.Style ShowOnHover;
    public static ALBELOR.UI.React.Style Section;
    public static ALBELOR.UI.React.Style Header1;
    public static ALBELOR.UI.React.Style Header2;
    public static ALBELOR.UI.React.Style Header3;
    public static ALBELOR.UI.React.Style Header4;
    /// <summary>
    /// Builds a custom checkbox from two child divs. The first is an 18px box holding an svg check
    /// mark, and the last holds the label. The mark's stroke is hidden by a 16px dash offset. The
    /// Selected marker sets that offset to 0 so the stroke draws in over 0.3s after a 0.1s delay,
    /// fills the box with CheckboxColor and plays Wave4Keyframes.
    /// </summary>
    public static ALBELOR.UI.React.Style Checkbox;
    /// <summary>
    /// Used as an animation name in the Checkbox rule. Its single 50% step scales the box to 0.9,
    /// so the box briefly shrinks and returns over 0.4s.
    /// </summary>
    public static ALBELOR.UI.React.Style Wave4Keyframes;
    /// <summary>
    /// Combined with ExpandableText, it switches white-space to break-spaces so the full text wraps
    /// with its spacing kept.
    /// </summary>
    public static ALBELOR.UI.React.Style BreakSpaces;
    public static ALBELOR.UI.React.Style ExpandableText;
    /// <summary>
    /// A column flex container with min-height 0, so it can shrink inside a flex parent instead of
    /// growing to fit its content. A direct ScrollableContainerFixed child does not shrink, while a
    /// ScrollableContainerScrollBody child takes the overflow and scrolls.
    /// </summary>
    public static ALBELOR.UI.React.Style ScrollableContainer;
    public static ALBELOR.UI.React.Style ScrollableContainerFixed;
    public static ALBELOR.UI.React.Style ScrollableContainerScrollBody;
    /// <summary>
    /// Mixes in TableHead to get the dark header row look. TableRow stripes odd rows and lightens
    /// the row background on hover.
    /// </summary>
    public static ALBELOR.UI.React.Style TableColumnHeader;
    public static ALBELOR.UI.React.Style TableRow;
    public static ALBELOR.UI.React.Style TableCell;
    public static ALBELOR.UI.React.Style TableHeaderCell;
    public static ALBELOR.UI.React.Style TableHeaderCellContent;
    public static ALBELOR.UI.React.Style TableHead;
    public static ALBELOR.UI.React.Style TableHeadText;
    public static ALBELOR.UI.React.Style TableBody;
    public static ALBELOR.UI.React.Style Table;

    /// <summary>
    /// Base button declarations with no margin, padding or border color. Those come from the size
    /// classes and the color variants. The border width is the static ButtonBorderWidth of
    /// 0.1875em, which the default size subtracts from its margins.
    /// </summary>
    Rule BaseBtn => new Rule(LineHeight("1em"),
            Height("fit-content"), FlexShrink("0"), FontWeight("400"),
            TextAlign("center"), VerticalAlign("middle"),
            Display("inline-block"), BorderWidth(ButtonBorderWidth),
            BorderStyle("solid"), Width("fit-content"),
            Color(CurrentTheme.FilledBtnTextColor),
            Cursor("pointer"), BaseFont);

    /// <summary>
    /// Solid buttons darken to 90% brightness on hover. With Disabled they go to 70% brightness and
    /// show a not-allowed cursor, but nothing here stops clicks.
    /// </summary>
    Rule SolidBtn =>
        new Rule(BaseBtn,
            Def("&:hover",
            Filter("brightness(0.9)"),
            Color(CurrentTheme.FilledBtnTextColor)),
            Def($"&.{Disabled}", Filter("brightness(0.7)"), Cursor("not-allowed")));

    /// <summary>
    /// The outline look is a white background with OutlineBtnTextColor text. Each outline variant
    /// sets its hover background to its theme color, and this rule switches the hover text to
    /// FilledBtnTextColor, so the button looks filled while hovered. Disabled restores the white
    /// background and outline text color and dims to 80%.
    /// </summary>
    Rule OutlineBtn =>
        new Rule(BaseBtn, BackgroundColor("white"),
            Color(CurrentTheme.OutlineBtnTextColor),
            Def("&:hover",
                Filter("brightness(0.9)"),
                Color(CurrentTheme.FilledBtnTextColor)),
            Def($"&.{Disabled}", Filter("brightness(0.8)"), Cursor("not-allowed"),
                BackgroundColor("white"), Color(CurrentTheme.OutlineBtnTextColor)));

    /// <summary>
    /// The default size subtracts the border width from its margins so that margin plus border
    /// keeps the intended spacing. Vertically that is 0.375em - 0.1875em = 0.1875em; on the left it
    /// is 0.5em - 0.1875em = 0.3125em. Horizontal padding is 0.5em and vertical padding 0.625em.
    /// BtnLink removes the border, underlines the text, overrides the top padding to 0.8em after
    /// the shorthand, and uses a fixed hover color.
    /// </summary>
    Rule[] ButtonRules => RuleSet(
            Def(BtnSizeDefault,
                Margin($"{ButtonMarginY - ButtonBorderWidth} 0 {ButtonMarginY - ButtonBorderWidth} {InlinePaddingValue - ButtonBorderWidth}"),
                PaddingLeft(InlinePaddingValue), PaddingRight(InlinePaddingValue),
                PaddingTop(ButtonPaddingY), PaddingBottom(ButtonPaddingY),
                FontSize("1em"), LineHeight("1em"), BorderRadius("0.25em")),

            Def(BtnSizeSmall,
                Margin("0"),
                Padding("0.15em 0.5em"),
                FontSize("1em"), BorderRadius("0.2em")),

            Def(BtnSizeLarge,
                Margin("0.5em 0 0.5em 0.5em"),
                Padding("0.6em 1em"),
                FontSize("1.25em"), BorderRadius("0.3em")),

            Def(BtnPrimary, SolidBtn, BackgroundColor(CurrentTheme.PrimaryColor),
                BorderColor(CurrentTheme.PrimaryColor)),
            Def(BtnSuccess, SolidBtn, BackgroundColor(CurrentTheme.SuccessColor),
                BorderColor(CurrentTheme.SuccessColor)),
            Def(BtnSecondary, SolidBtn, BackgroundColor(CurrentTheme.SecondaryColor),
                BorderColor(CurrentTheme.SecondaryColor)),
            Def(BtnDanger, SolidBtn, BackgroundColor(CurrentTheme.DangerColor),
                BorderColor(CurrentTheme.DangerColor)),
            Def(BtnAttention, SolidBtn, BackgroundColor(CurrentTheme.AttentionColor),
                BorderColor(CurrentTheme.AttentionColor)),
            Def(BtnLink, BaseBtn, Padding("0.375rem 0.75rem"),
                Color(CurrentTheme.OutlineBtnTextColor), Border("none"),
                    TextDecoration("underline"), PaddingTop("0.8em"),
                Def("&:hover", Color("#4169E1"), Filter("brightness(1)")),
                Def($"&.{Disabled}", Filter("brightness(0.7)"),
                    Color(CurrentTheme.OutlineBtnTextColor), Cursor("default")),
                Def($"&.{NegativeMarginSmall}",
                    MarginTop("-0.5em"))),
            Def(BtnOutlinePrimary, BorderColor(CurrentTheme.PrimaryColor),
                Def("&:hover", BackgroundColor(CurrentTheme.PrimaryColor)),
                OutlineBtn),
            Def(BtnOutlineSuccess, BorderColor(CurrentTheme.SuccessColor),
                Def("&:hover", BackgroundColor(CurrentTheme.SuccessColor)),
                OutlineBtn),
            Def(BtnOutlineSecondary, BorderColor(CurrentTheme.SecondaryColor),
                Def("&:hover", BackgroundColor(CurrentTheme.SecondaryColor)),
                OutlineBtn),
            Def(BtnOutlineDanger, BorderColor(CurrentTheme.DangerColor),
                Def("&:hover", BackgroundColor(CurrentTheme.DangerColor)),
                OutlineBtn),
            Def(BtnOutlineAttention, BorderColor(CurrentTheme.AttentionColor),
                Def("&:hover", BackgroundColor(CurrentTheme.AttentionColor)),
                OutlineBtn)
    );

    /// <summary>
    /// Styles for chart elements with c3-prefixed class names. They are written as literal selector
    /// strings and raw Declaration name and value pairs rather than Style handles, so these class
    /// names are fixed and are not produced by this class.
    /// </summary>
    private Rule[] C3Rules => RuleSet(
        Def(".c3 svg",
            new Declaration("font", "10px sans-serif"),
            new Declaration("-webkit-tap-highlight-color", "transparent")),
        Def(".c3 line, .c3 path",
            new Declaration("fill", "none"),
            new Declaration("stroke", "#000")),
        Def(".c3 text",
            new Declaration("-webkit-user-select", "none"),
            new Declaration("-moz-user-select", "none"),
            new Declaration("user-select", "none")),
        Def(".c3-bars path, .c3-event-rect, .c3-legend-item-tile, .c3-xgrid-focus, .c3-ygrid",
            new Declaration("shape-rendering", "crispEdges")),
        Def(".c3-chart-arc path",
            new Declaration("stroke", "#fff")),
        Def(".c3-chart-arc rect",
            new Declaration("stroke", "#fff"),
            new Declaration("stroke-width", "1")),
        Def(".c3-chart-arc text",
            new Declaration("fill", "#fff"),
            new Declaration("font-size", "13px")),
        Def(".c3-grid line",
            new Declaration("stroke", "#aaa")),
        Def(".c3-grid text",
            new Declaration("fill", "#aaa")),
        Def(".c3-xgrid, .c3-ygrid",
            new Declaration("stroke-dasharray", "3 3")),
        Def(".c3-text.c3-empty",
            new Declaration("fill", "grey"),
            new Declaration("font-size", "2em")),
        Def(".c3-line",
            new Declaration("stroke-width", "1px")),
        Def(".c3-circle._expanded_",
            new Declaration("stroke-width", "1px"),
            new Declaration("stroke", "#fff")),
        Def(".c3-selected-circle",
            new Declaration("fill", "#fff"),
            new Declaration("stroke-width", "2px")),
        Def(".c3-bar",
            new Declaration("stroke-width", "0")),
        Def(".c3-bar._expanded_",
            new Declaration("fill-opacity", "1"),
            new Declaration("fill-opacity", ".75")),
        Def(".c3-target.c3-focused",
            new Declaration("opacity", "1")),
        Def(".c3-target.c3-focused path.c3-line, .c3-target.c3-focused path.c3-step",
            new Declaration("stroke-width", "2px")),
        Def(".c3-target.c3-defocused",
            new Declaration("opacity", ".3 !important")),
        Def(".c3-region",
            new Declaration("fill", "#4682b4"),
            new Declaration("fill-opacity", ".1")),
        Def(".c3-brush .extent",
            new Declaration("fill-opacity", ".1")),
        Def(".c3-legend-item",
            new Declaration("font-size", "12px")),
        Def(".c3-legend-item-hidden",
            new Declaration("opacity", ".15")),
        Def(".c3-legend-background",
            new Declaration("opacity", ".75"),
            new Declaration("fill", "#fff"),
            new Declaration("stroke", "#d3d3d3"),
            new Declaration("stroke-width", "1")),
        Def(".c3-title",
            new Declaration("font", "14px sans-serif")),
        Def(".c3-tooltip-container",
            new Declaration("z-index", "10")),
        Def(".c3-tooltip",
            new Declaration("border-collapse", "collapse"),
            new Declaration("border-spacing", "0"),
            new Declaration("background-color", "#fff"),
            new Declaration("empty-cells", "show"),
            new Declaration("-webkit-box-shadow", "7px 7px 12px -9px #777"),
            new Declaration("-moz-box-shadow", "7px 7px 12px -9px #777"),
            new Declaration("box-shadow", "7px 7px 12px -9px #777"),
            new Declaration("opacity", ".9")),
        Def(".c3-tooltip tr",
            new Declaration("border", "1px solid #ccc")),
        Def(".c3-tooltip th",
            new Declaration("background-color", "#aaa"),
            new Declaration("font-size", "14px"),
            new Declaration("padding", "2px 5px"),
            new Declaration("text-align", "left"),
            new Declaration("color", "#fff")),
        Def(".c3-tooltip td",
            new Declaration("font-size", "13px"),
            new Declaration("padding", "3px 6px"),
            new Declaration("background-color", "#fff"),
            new Declaration("border-left", "1px dotted #999")),
        Def(".c3-tooltip td>span",
            new Declaration("display", "inline-block"),
            new Declaration("width", "10px"),
            new Declaration("height", "10px"),
            new Declaration("margin-right", "6px")),
        Def(".c3-tooltip td.value",
            new Declaration("text-align", "right")),
        Def(".c3-area",
            new Declaration("stroke-width", "0"),
            new Declaration("opacity", ".2")),
        Def(".c3-chart-arcs-title",
             new Declaration("dominant-baseline", "middle"),
            new Declaration("font-size", "1.3em")),
        Def(".c3-chart-arcs .c3-chart-arcs-background",
            new Declaration("fill", "#e0e0e0"),
            new Declaration("stroke", "#fff")),
        Def(".c3-chart-arcs .c3-chart-arcs-gauge-unit",
            new Declaration("fill", "#000"),
            new Declaration("font-size", "16px")),
        Def(".c3-chart-arcs .c3-chart-arcs-gauge-max",
            new Declaration("fill", "#777")),
        Def(".c3-chart-arcs .c3-chart-arcs-gauge-min",
            new Declaration("fill", "#777")),
        Def(".c3-chart-arc .c3-gauge-value",
            new Declaration("fill", "#000")),
        Def(".c3-chart-arc.c3-target g path",
            new Declaration("opacity", "1")),
        Def(".c3-chart-arc.c3-target.c3-focused g path",
            new Declaration("opacity", "1")),
        Def(".c3-drag-zoom.enabled",
            new Declaration("pointer-events", "all !important"),
            new Declaration("visibility", "visible")),
        Def(".c3-drag-zoom.disabled",
            new Declaration("pointer-events", "none !important"),
            new Declaration("visibility", "hidden")),
        Def(".c3-drag-zoom .extent",
            new Declaration("fill-opacity", ".1"))
    );

    /// <summary>
    /// The calendar is centered by auto side margins and is only as wide as its content. The head
    /// is a primary-colored flex row with rounded top corners. In the body, the first row is
    /// justified to the end, and each day cell is at least 4rem wide. A transparent border reserves
    /// space on day cells. The marker classes Selected, Clickable, NotInteractable and
    /// CalendarCurrentDay change a day's colors and cursor.
    /// </summary>
    private Rule[] CalendarRules => RuleSet(
        Def(DefaultCalendar,
            MarginLeft("auto"), MarginRight("auto"),
            FitContent,
            BackgroundColor("hsl(0, 0%, 95%)"),
            Def($"& > .{CalendarMarkerStyles.CalendarHead}",
                FontSize("1.3em"),
                Display("flex"), AlignItems("flex-start"),
                JustifyContent("space-between"),
                Padding("1rem 1rem"),
                BorderBottom("1px solid #ecf0f1"),
                BackgroundColor(CurrentTheme.PrimaryColor),
                Color("white"),
                BorderTopLeftRadius("0.3rem"), BorderTopRightRadius("0.3rem"),
                Def($"& > .{CalendarMarkerStyles.CalendarHeadText}",
                    PaddingLeft("0.5rem"), PaddingTop("1rem"),
                    LineHeight("1"), Height("3rem")),
                Def($"& > .{CalendarMarkerStyles.CalendarHeadIcon}",
                    Cursor("pointer"), BaseMarginPadding,
                    AndDef(MarkerStyles.NotInteractable,
                           Cursor("default"), Color("#a5a5a5")))),
            Def($"& > .{CalendarMarkerStyles.CalendarBody}",
                Padding("0 0.75rem"),
                Def($"& > .{CalendarMarkerStyles.CalendarWeekDayRow}",
                    BorderBottom("1px solid #32383e"), MarginBottom("0.5rem")),
                Def($"& > .{CalendarMarkerStyles.CalendarFirstRow}",
                    Display("flex"), JustifyContent("flex-end"))),
            Def($"& .{CalendarMarkerStyles.CalendarDay}",
                TextAlign("center"),
                MarginBottom("0.5rem !important"),
                Padding("0.2rem"),
                MinWidth("4rem"),
                FontSize("1.3rem"),
                BorderRadius("0.2rem"),
                BorderStyle("solid"), BorderColor("transparent"),
                Def($"&.{MarkerStyles.Selected}",
                    BackgroundColor(CurrentTheme.PrimaryColor),
                    Color("white")),
                Def($"&.{MarkerStyles.Clickable}",
                    Cursor("pointer"),
                    AndDef(":hover",
                           BackgroundColor(CurrentTheme.PrimaryColor),
                           Color("white"))),
                Def($"&.{MarkerStyles.NotInteractable}",
                    Color("lightgray")),
                Def($"&.{CalendarMarkerStyles.CalendarCurrentDay}",
                    Color("blue")))
            ));

    /// <summary>
    /// DropContent is a scrollable panel at most 24rem tall, layered by ZIndex9002, and only gains
    /// visibility visible under Show. DropUpContent is absolutely positioned with z-index 1 and
    /// becomes display block under Show. DropEntry rows take the secondary color brightened to 125%
    /// on hover.
    /// </summary>
    private Rule[] DropdownRules => RuleSet(
        Def(DropBtn,
            BtnSecondary,
            BtnSizeDefault,
            VerticalAlign("unset"),
            AndDef(DropBtnNoMarginLeft,
                MarginLeft("0"))
        ),
        Def(HamburgerMenuIconWrapper, PaddingLeft("0.5rem"), PaddingRight("0.5rem"), MarginTop("0.5rem"), Height("1.5rem"), Width("1.5rem"),
            Def("&:hover", Pointer)),
        Def(IconWidth,
            Width("0.3rem")
        ),
        Def(Dropdown,
            Padding("0 0.75rem 0 0")
        ),
        Def(DropContent,
            BasePadding,
            BackgroundColor("#f9f9f9"),
            MinWidth("160px"),
            ALBELOR.CSS.DOM.BoxShadow("0px 8px 16px 0px rgba(0,0,0,0.2)"),
            Def($"&.{Show}",
                Visibility("visible")),
            MaxHeight("24rem"), Overflow("auto"),
            ZIndex9002
        ),
        Def(DropCaption,
            ALBELOR.CSS.DOM.FontWeight("bold"),
            BaseMarginTop
        ),
        Def(DropEntry,
            BasePadding,
            Cursor("pointer"),
            Def("&:hover",
                BackgroundColor(CurrentTheme.SecondaryColor),
                Filter("brightness(1.25)"),
                Color(CurrentTheme.FilledBtnTextColor))
        ),

        Def(DropUpContent,
            BasePadding,
            Position("absolute"),
            BackgroundColor("#f9f9f9"),
            MinWidth("160px"),
            ALBELOR.CSS.DOM.BoxShadow("0px 8px 16px 0px rgba(0,0,0,0.2)"),
            ZIndex("1"),
            MaxHeight("24rem"), Overflow("auto"),
            Def($"&.{Show}",
                Display("block"))
        ),
        Def(DropUp,
            BaseMarginPadding,
            Def($"&:hover + .{Hide}", Display("block"))
        )
    );

    /// <summary>
    /// Shared look for input and textarea elements: no border, a transparent background, black
    /// text, full width, and InputPaddingX (0.5em) on both sides. It is mixed into the InputField
    /// rule for both element kinds.
    /// </summary>
    Rule InputMacro
    {
        get
        {
            return Def(Border("none"), LineHeight("1.4"), BackgroundColor("transparent"),
                Color(TextColor), Width("100%"), PaddingLeft(InputPaddingX), PaddingRight(InputPaddingX));
        }
    }

    /// <summary>
    /// Height of the three-sided bracket drawn under the input. It is offset by half its height,
    /// -0.5em / 2 = -0.25em, so the bracket straddles the wrapper's bottom edge.
    /// </summary>
    private Unit LabelBracketHeight = Unit.Em(0.5M);
    /// <summary>
    /// Top padding of the label wrapper, which leaves room for the small label. It is also how far
    /// an empty field's label is shifted down: translateY(0.8em - 0em) = 0.8em, which puts the
    /// label over the input text.
    /// </summary>
    private Unit InputPaddingTop = Unit.Em(0.8M);
    /// <summary>
    /// Horizontal padding inside the input. It is added to InlinePaddingValue for the label's left
    /// offset, 0.5em + 0.5em = 1em, so label and text start at the same column.
    /// </summary>
    private Unit InputPaddingX = Unit.Em(0.5M);
    private Unit LabelTop = Unit.Em(0);
    /// <summary>
    /// Base horizontal inset used across the rules. It sets the bracket's left edge and Text's left
    /// padding, and half of the FloatLabelAdditionalTextBase padding (2 × 0.5em = 1em). It also
    /// feeds the button margin arithmetic.
    /// </summary>
    private Unit InlinePaddingValue = Unit.Em(0.5M);

    /// <summary>
    /// Floating label mechanics: the label is absolutely positioned over the input at TinyFontSize.
    /// When the wrapper has DefaultStyles.Empty, the label grows to NormalFontSize and shifts down
    /// 0.8em into the input. The 0.2s font-size and transform transition animates between the two
    /// states. The label ignores pointer events so clicks reach the input. Invalid inputs get a
    /// translucent red background.
    /// </summary>
    public Rule[] InputFields => ALBELOR.CSS.DOM.RuleSet(
        Def(DropdownArrow,
            Position("absolute"),
            Top("40%"),
            Right("10px"),
            Padding("3px"),
            Def("&::after",
                 Display("inline-block"),
                 Content("\"\""),
                 MarginLeft("0.255em"),
                 VerticalAlign("0.255em"),
                 BorderTop("0.3em solid"),
                 BorderRight("0.3em solid transparent"),
                 BorderBottom("0"),
                 BorderLeft("0.3em solid transparent"))
            ),
        Def(SearchDeleteWrapper,
           Position("absolute"), Right("0"), Padding("0.1rem"),
           Top("1.5rem")),
        Def(SearchDelete,
           Padding("0")),
        Def(SearchDeleteRow,
           Width("fit-content"), Position("relative")),
        Def(InputField,
            BaseFont,
            LineHeight("1"),
            PaddingTop(InlinePaddingValue),
            Def("& > div:first-child",
                Position("relative"), PaddingTop(InputPaddingTop),
                InlinePadding, FontWeight("bold"),
                Def("& > label",
                    PointerEvents("none"), Position("absolute"),
                    Left(InputPaddingX + InlinePaddingValue), Top(LabelTop),
                    Color(LabelColor),
                    FontSize(TinyFontSize),
                    TransitionProperty("font-size, transform"),
                    TransitionDuration("0.2s"),
                    TransitionTimingFunction("ease-out")
                    ),
                Def($"&.{DefaultStyles.Empty} > label",
                    FontSize(NormalFontSize),
                    Transform($"translateY({InputPaddingTop - LabelTop})")
                    ),
                Def("&:before",
                    Content("''"), Position("absolute"),
                    Bottom(-LabelBracketHeight / 2), Left(InlinePaddingValue),
                    Height(LabelBracketHeight), Right("0"),
                    BorderBottomWidth("1px"), BorderBottomStyle("solid"),
                    BorderBottomColor(LabelColor),
                    BorderLeftWidth("1px"), BorderLeftStyle("solid"),
                    BorderLeftColor(LabelColor),
                    BorderRightWidth("1px"), BorderRightStyle("solid"),
                    BorderRightColor(LabelColor),
                    MarginBottom("0.2rem")
                    ),
                Def($"&:not(.{InputMultiline})", BaseHeight)
            ),
            Def($"& input, & > .{InputMultiline} textarea", BaseFont, InputMacro,
                Def("&[type=color]", MarginBottom("-3px")),
            AndDef(":invalid", BackgroundColor("#ff353570")))
        ),
        Def(NoPaddingTop,
            PaddingTop("0")
        ),
        Def(InputGroup,
            Position("relative"), Display("flex"),
            FlexWrap("wrap"), AlignItems("stretch"),
            Width("100%"), LineHeight("1.5")
        ),
        Def(FormGroup,
            MarginBottom("1rem") //form group
        ),
        Def(SingleFieldWidth,
            Width("6rem")
        ),
        Def($"input.{TimeSpanInput}",
            Width("2ch")
        ),
        Def($"input.{TimeSpanDayInput}",
            Width("3ch"),
            TextAlign("end")
        ),
        Def($"input.{TimeSpanInput}, input.{TimeSpanDayInput}",
            Cursor("default"), PaddingLeft("0"), PaddingRight("0"),
            Def("&:first-of-type",
                MarginLeft(InputPaddingX)),
            Def("&:last-of-type",
                MarginRight(InputPaddingX))
        ),
        Def(TimeSpanInputDelimiter,
            AlignSelf("center"), MarginBottom("2px")
        )
    );

    /// <summary>
    /// Width 0 combined with nowrap and visible horizontal overflow lets the message draw to the
    /// right past its box while taking no layout width. A long error or old-value text does not
    /// widen the field. The left padding of 1em lines the text up with the label column.
    /// </summary>
    private Rule FloatLabelAdditionalTextBase => Def(
        MarginTop("0"),
        MarginBottom("0"),
       PaddingLeft(2 * InlinePaddingValue),
       FontSize("75%"),
       Width("0"),
       OverflowX("visible"),
       WhiteSpace("nowrap"),
       LineHeight("1.2")
   );

    /// <summary>
    /// A field shows one of three left-border states: the transparent default, cyan when edited,
    /// and red on error. The texts below the field reuse those colors.
    /// </summary>
    private Rule[] FloatLabelRules => RuleSet(
            Def(HasFloatLabel,
                BorderLeft("2px solid transparent")
                ),
            Def(FloatLabelEdited,
                BorderLeft($"2px solid cyan")
                ),
            Def(FloatLabelError,
                BorderLeft("2px solid red")
                ),
            Def(FloatLabelErrorText,
                FloatLabelAdditionalTextBase,
                Color("red")
                ),
            Def(FloatLabelOldValueText,
                FloatLabelAdditionalTextBase,
                Color("cyan")
                )
        );

    /// <summary>
    /// The background is ChangeColor(color, 0.75), three quarters of the way from the color to
    /// white, with the color itself for text and border. For example "#204080" gives the background
    /// "#C7CFDF". A color that ChangeColor cannot parse throws an exception as soon as Texts is
    /// read.
    /// </summary>
    private Rule TextBase(string color) => Def(Display("inline-flex"),
        Color(color), BackgroundColor(ChangeColor(color, 0.75)), Border($"1px solid {color}"),
            BorderRadius("0.25rem"),
            Padding("0.25rem 0.5rem"), Margin("0.25rem"), AlignItems("baseline"));

    Rule[] Texts => RuleSet(
        Def(SuccessText,
            TextBase(CurrentTheme.SuccessColor)
            ),
        Def(InfoText,
            TextBase(CurrentTheme.InfoColor)
            ),
        Def(AttentionText,
            TextBase(CurrentTheme.AttentionColor)
            ),
        Def(DangerText,
            TextBase(CurrentTheme.DangerColor)
            ),
        Def(SpecialTextIconWrapper,
            ALBELOR.CSS.DOM.PaddingRight("0.5rem")
            )
);

    /// <summary>
    /// Shifts each of the three bytes of a six-digit hex color toward white (positive factor) or
    /// toward black (negative factor). A leading # is kept when present, and the output uses
    /// uppercase hex digits. Inputs such as "#fff", "white", "rgb(...)" or an eight-digit color
    /// with alpha throw an exception.
    /// </summary>
    string ChangeColor(string color, double changeFactor)
    {
        // A positive factor moves a channel byte the given fraction of the way to 255, and a
        // negative one scales it toward 0. Results are truncated by the int cast. For example,
        // with 0.75 a byte of 64 becomes (255 - 64) × 0.75 + 64 = 207.25, truncated to 207. With
        // -0.5, 200 becomes 100. With factors in [-1, 1] the result stays in 0..255.
        int applyFactor(int colorByte)
        {
            if (changeFactor < 0)
                return (int)(colorByte * (1d + changeFactor));
            else
                return (int)((255 - colorByte) * changeFactor + colorByte);
        }
        // Checked before parsing. The range check is what keeps every applyFactor result within
        // one byte, so shifted channels cannot spill into their neighbors.
        if (changeFactor < -1 || changeFactor > 1)
            throw new Exception("changeFactor can only be between -1 and 1");
        color = color.Trim();
        // The leading # is optional. Whether it was present is remembered so the output uses the
        // same form.
        bool isHex = color.StartsWith('#');
        if (isHex)
            color = color.Substring(1);
        // Length is checked after trimming and stripping the #, so only six characters are
        // accepted. Non-hex characters of the right length are rejected by int.Parse with a
        // FormatException.
        if (color.Length != 6)
            throw new Exception($"cannot work with this color ({color})");
        int colorNumber = int.Parse(color, System.Globalization.NumberStyles.HexNumber);
        // No mask is needed here: six hex digits are at most 0xFFFFFF, so shifting right by 16
        // leaves only the top byte. The top byte is held in b and the lowest in r. Each is shifted
        // back to the same position on output, so channel order is preserved.
        int b = colorNumber >> 16;
        int g = (colorNumber >> 8) & 0x00FF;
        int r = colorNumber & 0x0000FF;
        // "X6" pads with zeros to six digits. A shifted value such as 0x0000FF therefore still
        // yields "0000FF" and keeps the length the caller expects.
        string outputHex = (((applyFactor(b) << 16) + (applyFactor(g) << 8) + (applyFactor(r))).ToString("X6"));
        return (isHex ? "#" : string.Empty) + outputHex;
    }

    /// <summary>
    /// The outer container is a fixed, full-viewport, translucent dark overlay at z-index 11. It is
    /// hidden by Hide and shown by Show. The dialog is a full-height flex column, and the closing
    /// rule stops the header and footer from shrinking. The scrollable body is therefore the part
    /// that gives way when content exceeds the height.
    /// </summary>
    private Rule[] ModalRules => RuleSet(
        Def(ModalOuterContainer,
            Hide, BasePadding, Position("fixed"), ZIndex("11"),
            Left("0"), Top("0"),
            Width("100%"), Height("100%"), Overflow("auto"),
            BackgroundColor("rgba(0,0,0,0.4)"),
            Def($"&.{Show}",
                Display("block")
                )
        ),
        Def(ModalHeaderIcon,
            Color(CurrentTheme.ModalHeaderIconColor)
        ),
        Def(ModalDialog,
            Display("flex"), FlexDirection("column"), Height("100%"), Position("relative"),
            Padding("0"), Margin("auto"), Width("50%"),
            Def($"&.{ModalSm}",
                Width("30%")),
            Def($"&.{ModalLg}",
                Width("65%")),
            Def($"&.{ModalXl}",
                Width("80%"))
        ),
        Def(ModalHeader,
            Display("flex"), AlignItems("flex-start"),
            JustifyContent("space-between"), Padding("1rem 1rem"),
            BorderBottom("1px solid #ecf0f1"),
            BackgroundColor(CurrentTheme.ModalHeaderBackgroundColor),
            Color(CurrentTheme.ModalHeaderTextColor),
            BoxShadow,
            BorderTopLeftRadius("0.3rem"), BorderTopRightRadius("0.3rem")
        ),
        Def(ModalBody,
            BasePadding,
            Overflow("auto"), Height("fit-content"),
            BackgroundColor(CurrentTheme.BackgroundColor),
            BoxShadow
        ),
        Def(ModalTitle,
            MarginBottom("0"), LineHeight("1.5rem"),
            FontSize("1.2rem")
        ),
        Def(ModalFooter,
            Display("flex"), AlignItems("flex-end"), PlaceItems("baseline"), BackgroundColor(CurrentTheme.BackgroundColor),
            BoxShadow, BasePadding,
            BorderTop("1px solid #ecf0f1"),
            BorderBottomLeftRadius("0.3rem"), BorderBottomRightRadius("0.3rem")
        ),
        Def($".{ModalFooter}, .{ModalHeader}", FlexShrink("0"))
    );

    /// <summary>
    /// This property's name hides the statically imported BoxShadow function inside the class.
    /// Calls that need a custom shadow therefore name ALBELOR.CSS.DOM.BoxShadow in full, while the
    /// modal parts use this fixed shadow.
    /// </summary>
    private Declaration BoxShadow => ALBELOR.CSS.DOM.BoxShadow("6px 8px 6px 0px rgb(0 0 0 / 20%)");

    /// <summary>
    /// Page frame and navigation. OuterContainer is an absolutely placed full-size flex column.
    /// Header and footer keep their size, and the sidebar-and-main area fills the rest, with
    /// MainAreaContainer scrolling its own content. The two print media queries hide header, footer
    /// and sidebars, add 10rem of bottom padding to the main area and hide WebKit scrollbars. In
    /// NavTabs, items overlap the tab bar's bottom border by 1px so an active link's primary bottom
    /// border covers it.
    /// </summary>
    private Rule[] NavigationRules => RuleSet(
        Def(NavContainer,
            Height("100%"), OverflowY("hidden"), Display("flex"),
            FlexDirection("column")
            ),
        Def(MenuToggleHoverBase,
            Border("1px solid transparent"), BorderRadius("0.25rem"), Padding("0.25rem"),
            Cursor("pointer"),
            AndDef(":hover",
                BackgroundColor(CurrentTheme.NavSBLinkHoverColor)
                )
        ),
        Def(ToggleSidebarIcon,
            MenuToggleHoverBase
            ),
        Def(MenuToggleRow,
            Padding("0.75rem")
            ),
        Def(NavContentContainer,
            OverflowY("auto")),
        Def(Nav,
            Display("flex"), FlexWrap("wrap"),
            ListStyle("none"), FontSize("0.9375rem"),
            FontWeight("400"),
            FontSize("1.5rem")
            ),
        Def(TopbarHomeButton,
            FontSize("2rem"),
            Color(CurrentTheme.PrimaryColor),
            Cursor("pointer"),
            Width("fit-content"),
            Margin("0.5rem 1rem 1rem 1rem"),
            Def("&:hover",
                Color($"{CurrentTheme.PrimaryColor}d9")
                )),
        Def(TopbarTitle,
            FontSize("3rem"), Width("100%"), TextAlign("center"),
            Padding("1rem"), MarginRight("8%")
            ),
        Def(UserAndLogout,
            FontSize("1.5rem"), LineHeight("3rem"), Color(CurrentTheme.PrimaryColor), FontWeight("600"),
            MarginLeft("auto"), MarginRight("1rem")
            ),
        Def(UserAndLogoutIconWrapperDiv,
            MarginTop("0.5rem")
            ),
        Def(UserAndLogoutIcon,
            MarginTop("0.3rem")
            ),
        Def(TopbarNavContainer,
            MarginTop("10rem"), Width("100%"),
            Def($"& > .{TopbarNav}",
                Display("flex"), FlexWrap("wrap"), MaxWidth("75%"), Margin("auto"),
                MarginBottom("3rem"),
                Def($"& > .{TopbarNavItem}",
                    BackgroundColor(CurrentTheme.PrimaryColor),
                    Height("5rem"), MinWidth("5rem"), Color("white"), FontSize("1.4rem"),
                    Margin("0.5rem 0.5rem 0 0"), Padding("1.4rem"),
                    Cursor("pointer"),
                    Overflow("hidden"), TextOverflow("ellipsis"),
                    TextAlign("center"), Position("relative"),
                    Def("&:hover",
                        BackgroundColor($"{CurrentTheme.PrimaryColor}d9"))
                )
            )
        ),
        Def(NavTabs,
            BorderBottom("1px solid #444"),
            Def($"& .{NavItem}",
                MarginBottom("-1px")
                ),
            Def($"& .{NavLink}",
                Border("3px solid transparent"), BorderTopLeftRadius("0.25rem"),
                BorderTopRightRadius("0.25rem"),
                Def($"&.{NavLink}:hover, &.{NavLink}:focus",
                    BorderColor($"{CurrentTheme.PrimaryColor} transparent")
                ),
                Def($"&.{Disabled}",
                    Color("#adb5bd"), BackgroundColor("transparent"), BorderColor("transparent")
                ),
                Def($"&.{Active}, &.{NavItem}.{Show} .{NavLink}",
                    BorderBottomColor(CurrentTheme.PrimaryColor)
                ),
                Def($"&.{Dropdown}",
                    MarginTop("-1px"), BorderTopLeftRadius("0"), BorderTopRightRadius("0")
                )
            )
        ),
        Def(Badge,
            Display("inline-block"), Padding("0.25rem 0.4rem"), FontSize("90%"), FontWeight("700"),
            LineHeight("1"),
            TextAlign("center"), WhiteSpace("nowrap"), VerticalAlign("baseline"),
            BorderRadius("0.25rem"),
            Def("&:empty",
                Display("none")
            )
        ),
        Def(BadgeInfo,
            Color("#fff"), BackgroundColor(CurrentTheme.AttentionColor)
        ),
        Def(BadgePosition,
            Position("absolute"), Right("0.1rem"), Top("0.7rem")
        ),
        Def(NavLink,
            Display("block"), Padding("0.5rem 2rem"),
            Def("&:hover",
                TextDecoration("none")
                ),
            Def("&:focus",
                TextDecoration("none")
                ),
            Def($"&.{Disabled}",
                Color("#adb5bd"),
                PointerEvents("none"), Cursor("default"))
        ),
        Def(OuterContainer,
            Position("absolute"), Height("100%"), Width("100%"), Overflow("hidden"),
            Display("flex"), FlexDirection("column"), BackgroundColor(CurrentTheme.BackgroundColor)
        ),
        ALBELOR.CSS.DOM.MediaQuery("print",
            Def($".{HeaderOrFooterContainer}, .{LeftSidebarContainer}, .{RightSidebarContainer}",
                 Display("none"))
        ),
        Def(InnerContainer,
            Height("100%")
        ),
        Def(HeaderOrFooterContainer,
            FlexGrow("0"), FlexShrink("0"), Width("100%")
        ),
        Def(SidebarAndMainAreaContainer,
            Width("100%"), Height("100%"), Overflow("hidden")
        ),
        Def(MainAreaContainer,
            InnerContainer,
            Width("100%"), Overflow("auto"), Display("flex"), FlexDirection("column")
        ),
        ALBELOR.CSS.DOM.MediaQuery("print", RuleSet(Def(MainAreaContainer,
                                    PaddingBottom("10rem")), Def("::-webkit-scrollbar", Display("none")))
        ),
        Def(LeftSidebarContainer,
            InnerContainer,
            BackgroundColor(CurrentTheme.NavSBBackgroundColor), FlexGrow("0"),
            FlexShrink("0"), FlexBasis("12rem"), OverflowY("auto")
        ),
        Def(RightSidebarContainer,
            InnerContainer,
            FlexGrow("0"), FlexShrink("0"), OverflowX("hidden"), OverflowY("auto")
        ),
        Def(Sidebar,
            Def($"& .{SidebarNav}"),
            Def($"& .{NavDivider}",
                Height("10px")),
            Def($"& .{NavTitle}",
                Padding("0.75rem 1rem")),
            Def($"& .{Nav}",
                FlexDirection("column")),
            Def($"& .{NavLink}",
                Display("block"), Padding("0.75rem 1rem")
            ),
            Def($"& .{NavLink}:hover",
                BackgroundColor(CurrentTheme.NavSBLinkHoverColor), Cursor("pointer")
            ),
            Def($"& .{NavLink}.{Active}",
                BackgroundColor(CurrentTheme.NavSBActiveBackgroundColor)
            ),
            Def($"& .{NavDropdownToggle}",
                Position("relative")
            ),
            Def($"& .{NavDropdownToggle} .{ToggleIcon}",
                Position("absolute"), Top("50%"), Right("1rem"), Display("block"), Padding("0"),
                MarginTop("-7px"), Transition("transform .3s"), Transform("rotate(90deg)")
            ),
            Def($"& .{NavDropdown}",
                BackgroundColor(CurrentTheme.NavSBBackgroundColor), Transition("background-color .3s ease-in-out")
            ),
            Def($"& .{NavDropdown}.{Open} > .{NavDropdownToggle} .{ToggleIcon}",
                Transform("rotate(0deg)")
            ),
            Def($"& .{NavDropdownItems}",
                Transition("max-height .3s ease-in-out"),
                MaxHeight("0px"), Overflow("hidden"), Margin("0 0.5rem 0 0.5rem")
            ),
            Def($"& .{NavDropdownItems}.{Show}",
                MaxHeight("2500px"), BackgroundColor(CurrentTheme.NavSBDropdownBackgroundColor),
                BorderRadius("0.25rem")
            )
        ),
        Def(NavLinkSidebar,
            Display("flex"), FlexDirection("row"), AlignItems("center"), Color("white"),
            FontSize("0.975rem"), FontWeight("400"),
            AndDef(HideIcon,
                PaddingLeft("2.2rem"))
        ),
        Def(NavIcon,
            Display("inline-block"), Margin("0"), Width("2rem"), TextAlign("center")
        ),
        Def(NavDropdown,
            Def($"&.{Open}")
            ),
        Def(NavTitle,
           Color("white"), FontSize("120%")
        )
    );

    /// <summary>
    /// Page items form a joined bar. Only the first and last child get rounded outer corners, and
    /// the theme's pagination colors distinguish the normal, Active and Disabled states.
    /// </summary>
    private Rule[] PaginationRules => RuleSet(
        Def(Pagination,
            Display("flex"),
            ListStyle("none")
        ),
        Def(PaginationContainer,
            Width("fit-content")
        ),
        Def(PagerText,
            Padding("0rem 0.75rem"), Display("flex"), FlexFlow("row wrap"), JustifyContent("start"),
            Pagination
        ),
        Def(PageItem,
            Display("list-item"), TextAlign("-webkit-match-parent"),
            Padding("0.5rem 0rem"),
            Color(CurrentTheme.FilledBtnTextColor),
            BackgroundColor(CurrentTheme.PaginationColor),
            Border($"1px solid {CurrentTheme.PaginationColor}"),
            Def($"&.{NoClick}",
                Cursor("default")),
            Cursor("pointer"),
            Def("&:first-child",
                BorderBottomLeftRadius("0.2rem"), BorderTopLeftRadius("0.2rem")),
            Def("&:last-child",
                BorderBottomRightRadius("0.2rem"), BorderTopRightRadius("0.2rem")),
            Def($"&.{Active}",
                BackgroundColor(CurrentTheme.PaginationColorActive),
                BorderColor(CurrentTheme.PaginationColorActive)),
            Def($"&.{Disabled}",
                BackgroundColor(CurrentTheme.PaginationColorDisabled),
                BorderColor(CurrentTheme.PaginationColorDisabled),
                Cursor("default"))
        ),
        Def(Pager,
            Pagination, Padding("0rem 0.75rem"), Display("flex"), FlexFlow("row"), JustifyContent("end")
        ),
        Def(PaginationBar,
            Display("flex"), JustifyContent("space-between"), FlexFlow("row wrap")
        ),
        Def(PageLink,
            Position("relative"), Display("block"), Padding("0rem 0.35rem")
        ),
        Def(ArrowStyle,
            PageLink, Display("flex"), AlignItems("center")
        ),
        Def(PaginationFlowText,
            PageLink, Width("3rem")
        )
    );

    /// <summary>
    /// The theme is only stored here. No rule is built until one of the rule properties is read.
    /// </summary>
    public Styles(Theme theme)
    {
        this.CurrentTheme = theme;
    }

    /// <summary>
    /// Global rules included here: every element uses border-box sizing, and focus outlines are
    /// removed from every element. ExpandableText shows a pointer and a light-gray hover. Checkbox
    /// hover appends "0f" to CheckboxColor for a faint tint, which assumes a six-digit hex theme
    /// color. The header classes step font size from 2em down to 1em at a fixed line height of 1.4.
    /// </summary>
    Rule[] BasicRules =>
        RuleSet(
            Def(":focus",
                Outline("0")),
            Def(ExpandableText,
                Cursor("pointer"),
                AndDef(BreakSpaces,
                    ALBELOR.CSS.DOM.WhiteSpace("break-spaces")),
                Def("&:hover",
                    BackgroundColor("lightgray"))),
            Def("*",
                BoxSizing("border-box")),
            Def(Text,
                PaddingLeft(InlinePaddingValue),
                PaddingTop("1.45rem"), LineHeight("1"),
                BaseHeight),
            Def(Checkbox,
                ALBELOR.CSS.DOM.UserSelect("none"),
                Cursor("pointer"),
                Padding("6px 8px"), BorderRadius("6px"),
                AndDef(":hover",
                    BackgroundColor(CurrentTheme.CheckboxColor + "0f"),
                        ChildDef("div:first-child",
                            BorderColor(CurrentTheme.CheckboxColor))),
                ChildDef("div",
                    Float("left"), VerticalAlign("middle"), Transform("translate3d(0, 0, 0)"),
                    AndDef(":first-child",
                        Position("relative"), Width("18px"), Height("18px"), BorderRadius("4px"),
                        Transform("scale(1)"), Border("1px solid #cccfdb"), Transition("background-color 0.2s ease"),
                        ALBELOR.CSS.DOM.BoxShadow("0 1px 1px rgba(0,16,75,0.05)"), FlexShrink("0"),
                        ChildDef("svg",
                            Position("absolute"), Top("3px"), Left("2px"), Fill("none"),
                            Stroke("#fff"), StrokeWidth("2"), StrokeLinecap("round"), StrokeLinejoin("round"),
                            StrokeDasharray("16px"), StrokeDashoffset("16px"),
                            Transition("all 0.3s ease"), TransitionDelay("0.1s"),
                            Transform("translate3d(0, 0, 0)"))
                    ),
                    AndDef(":last-child",
                        PaddingLeft("8px"), LineHeight("18px"), Overflow("visible"))),
                AndDef($".{MarkerStyles.Selected} div:first-child",
                    Background(CurrentTheme.CheckboxColor),
                    BorderColor(CurrentTheme.CheckboxColor),
                    Animation($"{Wave4Keyframes} 0.4s ease"),
                    ChildDef("svg", StrokeDashoffset("0")))
                ),
            Def(Wave4Keyframes,
                Def("50%", Transform("scale(0.9)"))),
            Def(BaseMargin,
                Margin("0.5rem 0 0.5rem 0.5rem")),
            Def(BaseHeight, Height("3rem")),

            Def(Header1, LineHeight("1.4"), FontSize("2em"), FontWeight("bolder")),
            Def(Header2, LineHeight("1.4"), FontSize("1.5em"), FontWeight("bolder")),
            Def(Header3, LineHeight("1.4"), FontSize("1.17em"), FontWeight("bolder")),
            Def(Header4, LineHeight("1.4"), FontSize("1em"), FontWeight("bolder")),

            Def(BaseMarginRight,
                MarginRight("0.5rem")),
            Def(BaseMarginTop,
                MarginTop("0.5rem")),
            Def(BaseMarginBottom,
                MarginBottom("0.5rem")),
            Def(BasePadding,
                Padding("0.375rem 0.75rem")),
            Def(InlinePadding,
                PaddingLeft(InlinePaddingValue)),
            Def(BasePaddingY,
                PaddingTop("0.375rem"), PaddingBottom("0.375rem")),
            Def(BaseMarginPadding,
                BaseMargin, BasePadding),
            Def(BaseFont,
                FontFamily("Lato, -apple-system, BlinkMacSystemFont, 'Segoe UI', Roboto, " +
                            "'Helvetica Neue', Arial, sans-serif, " +
                            "'Apple Color Emoji', 'Segoe UI Emoji', 'Segoe UI Symbol'")),
            Def(InlineBlock, Display("inline-block")),
            Def(Inline, Display("inline")),
            Def(TextDanger,
                Color("red")),
            Def(MrAuto,
                MarginRight("auto")),
            Def($".{Clickable}:hover",
                BackgroundColor("lightgray"), Cursor("pointer")),
            Def(Hide,
                Display("none")),
            Def(ShowOnHover,
                Def("&:hover", Display("block"))),
            Def(ZIndex9001,
                ZIndex("9001")),
            Def(ZIndex9002,
                ZIndex("9002")),
            Def(WholeScreen,
                Top("0"), Bottom("0"), Left("0"), Right("0"), Position("fixed")),
            Def(FitContent,
                Width("fit-content")),
            Def(Pointer, Cursor("pointer")),
            Def(TextAlignCenter, TextAlign("center")),
            Def(NoMargin, Margin("0")),
            Def(OverflowXAuto, OverflowX("auto")),
            Def(ScrollableContainer, Height("100%"), Display("flex"), FlexDirection("column"), MinHeight("0"),
                DirectChildDef(ScrollableContainerFixed, FlexShrink("0")),
                DirectChildDef(ScrollableContainerScrollBody, Overflow("auto"), Height("fit-content")))
    );

    /// <summary>
    /// Tables are built from flex rows rather than table elements. TableHead is a dark fit-content
    /// row, and rows and cells use 0.5rem padding. TableHeadText truncates with an ellipsis and
    /// keeps BaseMarginRight of space from what follows.
    /// </summary>
    private Rule[] TableRules => RuleSet(
        Def(TableColumnHeader, TableHead),
        Def(TableRow, Width("fit-content"),
            BorderTop("1px solid #32383e"),
            PaddingTop("0.50rem"), PaddingBottom("0.50rem"),
            Def("&:nth-of-type(odd)",
                BackgroundColor("rgba(59, 57, 57, 0.1)")),
            Def("&:hover",
                BackgroundColor("rgba(59, 57, 57, 0.05)"))),
        Def(TableCell,
            PaddingLeft("0.50rem"),
            PaddingRight("0.50rem")),
        Def(TableHead,
            Color("#fff"),
            Display("flex"), FlexFlow("row"),
            Background("#212529"),
            BorderColor("#32383e"),
            PaddingTop("0.50rem"), PaddingBottom("0.50rem"),
            Width("fit-content")),
        Def(TableHeaderCell,
            Display("flex"), FlexFlow("row"),
            PaddingLeft("0.50rem"),
            PaddingRight("0.50rem"),
            Def("&:hover", Color("#17a2b8 !important;"))),
        Def(TableHeaderCellContent,
            Display("flex"), FlexFlow("row"),
            AlignItems("center"),
            LineHeight("1.4")),
        Def(TableHeadText,
            Overflow("hidden"), TextOverflow("ellipsis"),
            BaseMarginRight),
        Def(Table,
            Overflow("auto"),
            Margin("0.5rem"))
    );

    /// <summary>
    /// Static button spacing shared by all instances. The border width is subtracted from
    /// ButtonMarginY and InlinePaddingValue in the default size, so changing it shifts those
    /// margins by the same amount in the opposite direction.
    /// </summary>
    static Unit ButtonBorderWidth = Unit.Em(0.1875M);
    static Unit ButtonPaddingY = Unit.Em(0.625M);
    static Unit ButtonMarginY = Unit.Em(0.375M);

    /// <summary>
    /// The label is shown at TinyFontSize while the field has a value and at NormalFontSize while
    /// it is empty. The InputField transition animates between the two.
    /// </summary>
    static readonly string TinyFontSize = ".6em";
    static readonly string NormalFontSize = "1em";

    /// <summary>
    /// Text color applied by InputMacro to inputs and textareas, independent of the theme.
    /// </summary>
    static readonly string TextColor = "black";
}
