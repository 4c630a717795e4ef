/*
 * Builds VNode trees for the MUI layer: buttons, icons, text, headers, layout containers, a modal,
 * pickers and typed input fields. Most helpers map an enum to a Style with a switch, join it to
 * the caller's style with &, and pass the result to the lower-level ALBELOR.UI.React.DOM
 * functions. The Div, Row, Col and wrapping overloads all end in one full-parameter version that
 * takes either an Action or a Func<CommandAction?> click handler. Inputs go through BaseInput for
 * the label, the empty marker and the error or old-value line, and bounded inputs clamp values
 * both when shown and when written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;

using ALBELOR.MUI;
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Components.C3;
using ALBELOR.MUI.Controller;
using ALBELOR.MUI.Form;
using ALBELOR.Net;
using ALBELOR.Sys;
using ALBELOR.UI.React;

using static ALBELOR.UI.React.DOM;
using static ALBELOR.MUI.Styles;



namespace ALBELOR.MUI;



public static class DOM
{
    /// <summary>
    /// Shared by buttons and text areas, but each maps it on its own: Button treats ExtraLarge and
    /// Full like Large, while InputArea gives each value its own height.
    /// </summary>
    public enum Size { Small, Default, Large, ExtraLarge, Full }
    /// <summary>
    /// Each value maps to exactly one Btn* style in both Button overloads, so a new member needs a
    /// case in both switches or it reaches the throwing default arm.
    /// </summary>
    public enum ButtonType { Primary, Success, Secondary, Danger, Attention, OutlinePrimary, OutlineSuccess, OutlineSecondary, OutlineDanger, OutlineAttention, Link }
    /// <summary>
    /// Loaded once when the class is first used and attached to every node that Icon builds, so the
    /// Font Awesome script comes with any icon on the page.
    /// </summary>
    private static readonly JSFunc FontAwesomeJS = ChartComponent.LoadEmbeddedJS("font-awesome.min.js");


    //###########################################
    //  Atomic 
    //###########################################
    #region Atomic

    [Permutation]
    public static VNode Button(string title, ButtonType buttonType, Action? onClick, bool isEnabled = true, Size buttonSize = Size.Default, Style? additionalStyle = null)
    {
        // Size.Default, Small and Large get their own styles; any other value, including
        // ExtraLarge and Full, falls through to BtnSizeLarge.
        var sizeStyle = buttonSize switch
        {
            Size.Default => BtnSizeDefault,
            Size.Small => BtnSizeSmall,
            Size.Large => BtnSizeLarge,
            _ => BtnSizeLarge
        };

        // The default arm only throws for values outside the declared enum, such as a cast
        // integer.
        var typeStyle = buttonType switch
        {
            ButtonType.Primary => BtnPrimary,
            ButtonType.Success => BtnSuccess,
            ButtonType.Secondary => BtnSecondary,
            ButtonType.Danger => BtnDanger,
            ButtonType.Attention => BtnAttention,
            ButtonType.OutlinePrimary => BtnOutlinePrimary,
            ButtonType.OutlineSuccess => BtnOutlineSuccess,
            ButtonType.OutlineSecondary => BtnOutlineSecondary,
            ButtonType.OutlineDanger => BtnOutlineDanger,
            ButtonType.OutlineAttention => BtnOutlineAttention,
            ButtonType.Link => BtnLink,
            _ => throw new NotImplementedException()
        };

        // A disabled button keeps its type colour, adds the Disabled style, and is given a null
        // click handler below, so clicks do nothing rather than only looking greyed out.
        if (isEnabled == false)
            typeStyle &= Disabled;

        // The button is a Div whose children are the title text. additionalStyle is applied last
        // in the & chain, and null is passed for it when the caller gives none.
        return Div(typeStyle & sizeStyle & additionalStyle, isEnabled ? onClick : null, title);
    }

    /// <summary>
    /// Same as the main Button but always enabled, so a size can be given without naming isEnabled.
    /// </summary>
    [PermutationGenerated] public static VNode Button(string title, ButtonType buttonType, Action? onClick, Size buttonSize, Style? additionalStyle = null) => Button(title, buttonType, onClick, true, buttonSize, additionalStyle);

    /// <summary>
    /// Same as the Action version, but the click handler is a command factory. Its size switch has
    /// no ExtraLarge or Full arms either, so those also render as BtnSizeLarge.
    /// </summary>
    [PermutationGenerated] public static VNode Button(string title, ButtonType buttonType, Func<CommandAction?> onClick, bool isEnabled = true, Size buttonSize = Size.Default, Style? additionalStyle = null)
    {
        var sizeStyle = buttonSize switch
        {
            Size.Small => BtnSizeSmall,
            Size.Default => BtnSizeDefault,
            _ => BtnSizeLarge
        };

        var typeStyle = buttonType switch
        {
            ButtonType.Primary => BtnPrimary,
            ButtonType.Success => BtnSuccess,
            ButtonType.Secondary => BtnSecondary,
            ButtonType.Danger => BtnDanger,
            ButtonType.Attention => BtnAttention,
            ButtonType.OutlinePrimary => BtnOutlinePrimary,
            ButtonType.OutlineSuccess => BtnOutlineSuccess,
            ButtonType.OutlineSecondary => BtnOutlineSecondary,
            ButtonType.OutlineDanger => BtnOutlineDanger,
            ButtonType.OutlineAttention => BtnOutlineAttention,
            ButtonType.Link => BtnLink,
            _ => throw new NotImplementedException()
        };

        // Disabling drops the command factory as well as adding the Disabled style.
        if (isEnabled == false)
            typeStyle &= Disabled;

        return Div(typeStyle & sizeStyle & additionalStyle, isEnabled ? onClick : null, title);
    }

    /// <summary>
    /// Always enabled, with the size given by position.
    /// </summary>
    [PermutationGenerated] public static VNode Button(string title, ButtonType buttonType, Func<CommandAction?> onClick, Size buttonSize, Style? additionalStyle = null) => Button(title, buttonType, onClick, true, buttonSize, additionalStyle);


    /// <summary>
    /// Renders a clickable "x" text node; the caller's style is combined with
    /// BasicStyles.DeleteButton.
    /// </summary>
    [Permutation] public static VNode DeleteButton(Action action, Style? style = null) => Text("x", style & BasicStyles.DeleteButton, action);

    /// <summary>
    /// Empty Div with the delete button's styling, used to keep alignment where no delete button is
    /// shown.
    /// </summary>
    public static VNode DeleteButtonPlaceholder() => Div(BasicStyles.DeleteButtonPlaceholder);

    /// <summary>
    /// The icon string is a Font Awesome class list. The wrapper gets BasicStyles.IconWrapper plus
    /// the caller's wrapper style, and the click is attached to the wrapper that Icon returns.
    /// </summary>
    [Permutation]
    public static VNode IconButton(string icon, Action action, Style? wrapperDivStyle = null, Style? style = null, bool withMargin = true)
        => Icon(icon, style, wrapperDivStyle & BasicStyles.IconWrapper, withMargin).WithOnClick(action);


    /// <summary>
    /// Named icon buttons; GetIconAndStyle gives each one a class string and a wrapper colour.
    /// </summary>
    public enum IconButtonType
    {
        Trash, Remove, Add, Edit, Copy, Paste, Settings, Undo, Redo, Up, Down, Left, Right, Check
    }




    /// <summary>
    /// Looks up the icon and its coloured wrapper, for example Trash gives "fas fa-trash-alt" with
    /// RedIconWrapper, then builds the same node as the string overload.
    /// </summary>
    [Permutation]
    public static VNode IconButton(IconButtonType type, Action action, Style? wrapperDivStyle = null, Style? style = null, bool withMargin = true)
    {
        (var icon, var iconStyle) = GetIconAndStyle(type);
        return Icon(icon, style, wrapperDivStyle & iconStyle, withMargin).WithOnClick(action);
    }

    /// <summary>
    /// Command-factory form of the string IconButton.
    /// </summary>
    [PermutationGenerated]
    public static VNode IconButton(string icon, Func<CommandAction?> commandAction, Style? wrapperDivStyle = null, Style? style = null, bool withMargin = true)
        => Icon(icon, style, wrapperDivStyle & BasicStyles.IconWrapper, withMargin).WithOnClick(commandAction);


    /// <summary>
    /// Command-factory form of the typed IconButton.
    /// </summary>
    [PermutationGenerated]
    public static VNode IconButton(IconButtonType type, Func<CommandAction?> commandAction, Style? wrapperDivStyle = null, Style? style = null, bool withMargin = true)
    {
        (var icon, var iconStyle) = GetIconAndStyle(type);
        return Icon(icon, style, wrapperDivStyle & iconStyle, withMargin).WithOnClick(commandAction);
    }


    /// <summary>
    /// Every declared IconButtonType value has an arm. Trash and Remove get a red wrapper, Add gets
    /// a green one, and the rest use the neutral IconWrapper.
    /// </summary>
    private static (string icon, Style style) GetIconAndStyle(IconButtonType type)
    {
        // A value outside the enum returns an empty icon and a null style rather than throwing.
        return type switch
        {
            IconButtonType.Trash => ("fas fa-trash-alt", BasicStyles.RedIconWrapper),
            IconButtonType.Remove => ("fas fa-times", BasicStyles.RedIconWrapper),
            IconButtonType.Add => ("fas fa-plus", BasicStyles.GreenIconWrapper),
            IconButtonType.Edit => ("fas fa-pencil-alt", BasicStyles.IconWrapper),
            IconButtonType.Copy => ("fas fa-copy", BasicStyles.IconWrapper),
            IconButtonType.Paste => ("fas fa-paste", BasicStyles.IconWrapper),
            IconButtonType.Settings => ("fas fa-cog", BasicStyles.IconWrapper),
            IconButtonType.Undo => ("fas fa-undo", BasicStyles.IconWrapper),
            IconButtonType.Redo => ("fas fa-redo", BasicStyles.IconWrapper),
            IconButtonType.Up => ("fas fa-chevron-up", BasicStyles.IconWrapper),
            IconButtonType.Down => ("fas fa-chevron-down", BasicStyles.IconWrapper),
            IconButtonType.Left => ("fas fa-chevron-left", BasicStyles.IconWrapper),
            IconButtonType.Right => ("fas fa-chevron-right", BasicStyles.IconWrapper),
            IconButtonType.Check => ("fas fa-check", BasicStyles.IconWrapper),
            _ => (string.Empty, null!)
        };
    }




    /// <summary>
    /// Every text made through this helper gets TextOverflowEllipsis before the caller's style, so
    /// long text is cut off unless the caller's style changes that.
    /// </summary>
    [Permutation]
    public static VNode Text(string text, Style? style = null, Action? action = null)
        => ALBELOR.UI.React.DOM.Text(text, BasicStyles.TextOverflowEllipsis & style, action);

    /// <summary>
    /// Lets a click handler be passed without a style.
    /// </summary>
    [PermutationGenerated] public static VNode Text(string text, Action action) => Text(text, null, action);
    /// <summary>
    /// Style only, with no click handler.
    /// </summary>
    [PermutationGenerated] public static VNode Text(string text, Style style) => Text(text, style, null);

    /// <summary>
    /// Lays out a status line as a Row: a fixed icon without right margin on the left, then the
    /// caller's content. The style sets the colour scheme.
    /// </summary>
    private static VNode SpecialText(VNode content, Style style, string icon)
        => Row(style, Icon(icon, wrapperDivStyle: Styles.SpecialTextIconWrapper, withMargin: false), content);

    /// <summary>
    /// Pairs the success style with a check icon; the next three helpers pair info, attention and
    /// danger styles with their own icons.
    /// </summary>
    public static VNode SuccessText(VNode content) => SpecialText(content, Styles.SuccessText, "fas fa-check");
    public static VNode InfoText(VNode content) => SpecialText(content, Styles.InfoText, "fas fa-info-circle");
    public static VNode AttentionText(VNode content) => SpecialText(content, Styles.AttentionText, "fas fa-exclamation-triangle");
    public static VNode DangerText(VNode content) => SpecialText(content, Styles.DangerText, "fas fa-times");


    /// <summary>
    /// The icon is raw HTML, an i element whose class holds the Font Awesome classes and the
    /// style's CSS name. It sits inside an inline-block Div that carries the margin and wrapper
    /// style.
    /// </summary>
    public static VNode Icon(string icon, Style? style = null, Style? wrapperDivStyle = null, bool withMargin = true)
    {
        // The style is used by its CSSName, else its Selector. With no style the class gets only
        // the icon classes and a trailing space.
        var styleName = style?.CSSName ?? style?.Selector;
        // withMargin false leaves out BaseMarginRight. SpecialText does this so the icon sits
        // flush with its text.
        return Div(Styles.InlineBlock & (withMargin ? Styles.BaseMarginRight : null) & wrapperDivStyle,
                   RawCode($"<i class=\"{icon} {styleName}\"></i>")).WithRegisterJS(FontAwesomeJS);
    }






    /// <summary>
    /// Regular has no extra style and keeps the dialog's base width.
    /// </summary>
    public enum ModalSize { Small, Regular, Large, ExtraLarge }

    /// <summary>
    /// Always renders the modal. isVisible only adds the Show style, so the tree stays in place and
    /// can be shown or hidden by style. body is a function run while this tree is built, whether
    /// visible or not.
    /// </summary>
    public static VNode Modal(bool isVisible, string titleText, Func<VNode?>? body, VNode[] buttons, string? exception = null, ModalSize size = ModalSize.Regular, Action? requestClose = null, VNode[]? leftAlignedButtons = null)
    {
        // Maps the size to a dialog width style; Regular gives null so only ModalDialog applies.
        var modalSize = size switch
        {
            ModalSize.Small => Styles.ModalSm,
            ModalSize.Regular => null,
            ModalSize.Large => Styles.ModalLg,
            ModalSize.ExtraLarge => Styles.ModalXl,
            _ => throw new NotImplementedException()
        };

        // Clicking the outer container calls requestClose if one is given; with no requestClose
        // that click does nothing.
        return Div(Styles.ModalOuterContainer & (isVisible ? Styles.Show : null), () =>
        {
            // The same requestClose also drives the header's Remove icon, which is left out when
            // requestClose is null.
            if (requestClose != null)
                requestClose();

        },
        Div(Styles.ModalDialog & modalSize, Row(Styles.ModalHeader, () =>
        {
            // Do nothing to prevent strange click event triggering
        }, Text(titleText, Styles.ModalTitle), requestClose == null ? null : IconButton(IconButtonType.Remove, requestClose, Styles.ModalHeaderIcon)),

        Div(Styles.ModalBody, () =>
        {
            // Do nothing to prevent strange click event triggering
        }, body?.Invoke()),

        Div(Styles.ModalFooter, () =>
        {
            // Do nothing to prevent strange click event triggering
        }, Fragment(leftAlignedButtons), ALBELOR.UI.React.DOM.Text(exception, Styles.TextDanger & Styles.MrAuto), Fragment(buttons))));
    }


    /// <summary>
    /// The attribute tells the null analysis that the result is non-null whenever view is non-null.
    /// </summary>
    [return: NotNullIfNotNull("view")]
    public static VNode? ScrollContainer(ControllerView? view)
    {
        // With no view there is nothing to wrap, so null is returned rather than an empty
        // container.
        if (view == null)
        {
            return null;
        }
        else
        {
            // Unpacks the nullable struct view into its header, content and footer parts.
            return ScrollContainer(view.Value.Header, view.Value.Content, view.Value.Footer);
        }
    }

    /// <summary>
    /// Three stacked regions: the header and footer Divs stay fixed, and only the middle one
    /// scrolls. A null header or footer still gets an empty fixed Div.
    /// </summary>
    public static VNode ScrollContainer(VNode? Header, VNode Body, VNode? Footer = null)
        => Div(Styles.ScrollableContainer, Div(Styles.ScrollableContainerFixed, Header),
                                           Div(Styles.ScrollableContainerScrollBody, Body),
                                           Div(Styles.ScrollableContainerFixed, Footer));



    /// <summary>
    /// Groups children without a wrapping element; null is passed on as is.
    /// </summary>
    [Permutation] public static VNode Fragment(IEnumerable<VNode>? children = null) => ALBELOR.UI.React.DOM.Fragment(children);
    /// <summary>
    /// Params form for inline children; AsEnumerable only changes the static type, so a null array
    /// stays null.
    /// </summary>
    [PermutationGenerated] public static VNode Fragment(params VNode[]? children) => Fragment(children.AsEnumerable());
    /// <summary>
    /// Main Div overload. Every Action-based Div overload below ends here.
    /// </summary>
    [Permutation] public static VNode Div(Style? style = null, Action? onclick = null, IEnumerable<VNode>? children = null) => ALBELOR.UI.React.DOM.Div(style, onclick, children);
    /// <summary>
    /// Array children are turned into a sequence and passed to the main overload.
    /// </summary>
    [PermutationGenerated] public static VNode Div(Style? style, Action? onclick, params VNode[]? children) => Div(style, onclick, children.AsEnumerable());
    /// <summary>
    /// The (Action?) cast makes the call choose the Action overload, because a bare null would also
    /// fit the Func&lt;CommandAction?&gt; overloads and the call would be ambiguous.
    /// </summary>
    [PermutationGenerated] public static VNode Div(Style? style, IEnumerable<VNode>? children) => Div(style, (Action?)null, children);
    [PermutationGenerated] public static VNode Div(Style? style, params VNode[]? children) => Div(style, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode Div(Action? onclick, IEnumerable<VNode>? children) => Div(null, onclick, children);
    [PermutationGenerated] public static VNode Div(Action? onclick, params VNode[]? children) => Div(null, onclick, children.AsEnumerable());
    /// <summary>
    /// Clickable empty Div.
    /// </summary>
    [PermutationGenerated] public static VNode Div(Action? onclick) => Div(null, onclick, null);
    [PermutationGenerated] public static VNode Div(IEnumerable<VNode>? children) => Div(null, (Action?)null, children);
    [PermutationGenerated] public static VNode Div(params VNode[]? children) => Div(null, (Action?)null, children.AsEnumerable());
    /// <summary>
    /// Command-factory forms; they go to the lower-level Div directly instead of through the Action
    /// main overload.
    /// </summary>
    [PermutationGenerated] public static VNode Div(Style? style, Func<CommandAction?> onclick, params VNode[]? children) => Div(style, onclick, children.AsEnumerable());

    [PermutationGenerated] public static VNode Div(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode>? children = null) => ALBELOR.UI.React.DOM.Div(style, onclick, children);
    [PermutationGenerated] public static VNode Div(Func<CommandAction?> onclick, params VNode[]? children) => Div(null, onclick, children.AsEnumerable());



    /// <summary>
    /// Row mirrors the Div overloads one for one, with the same null casts to pick the Action path.
    /// </summary>
    [Permutation] public static VNode Row(Style? style = null, Action? onclick = null, IEnumerable<VNode>? children = null) => ALBELOR.UI.React.DOM.Row(style, onclick, children);
    [PermutationGenerated] public static VNode Row(Style? style, Action? onclick, params VNode[]? children) => Row(style, onclick, children.AsEnumerable()); 
    [PermutationGenerated] public static VNode Row(Style? style, IEnumerable<VNode> children) => Row(style, (Action?)null, children);
    [PermutationGenerated] public static VNode Row(Style? style, params VNode[]? children) => Row(style, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode Row(Action? onclick, IEnumerable<VNode>? children) => Row(null, onclick, children);
    [PermutationGenerated] public static VNode Row(Action? onclick, params VNode[]? children) => Row(null, onclick, children.AsEnumerable());
    [PermutationGenerated] public static VNode Row(Action? onclick) => Row(null, onclick, null);
    [PermutationGenerated] public static VNode Row(IEnumerable<VNode>? children) => Row(null, (Action?)null, children);
    [PermutationGenerated] public static VNode Row(params VNode[]? children) => Row(null, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode Row(Style? style, Func<CommandAction?> onclick, params VNode[]? children) => Row(style, onclick, children.AsEnumerable());

    /// <summary>
    /// Command-factory Row goes straight to the lower-level Row.
    /// </summary>
    [PermutationGenerated] public static VNode Row(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode>? children = null) => ALBELOR.UI.React.DOM.Row(style, onclick, children);
    [PermutationGenerated] public static VNode Row(Func<CommandAction?> onclick, params VNode[]? children) => Row(null, onclick, children.AsEnumerable());


    /// <summary>
    /// Adds FlexWrap before the caller's style, so children wrap onto new lines. Then it forwards
    /// to Row.
    /// </summary>
    [Permutation] public static VNode WrappingRow(Style? style = null, Action? onclick = null, IEnumerable<VNode>? children = null) => Row(BasicStyles.FlexWrap & style, onclick, children);
    [PermutationGenerated] public static VNode WrappingRow(Style? style, Action? onclick, params VNode[]? children) => WrappingRow(style, onclick, children.AsEnumerable());        //So it's possible to use lambda expression directly as 'onclick' action
    /// <summary>
    /// Same forwarding pattern as Row, with FlexWrap added once by the main overload.
    /// </summary>
    [PermutationGenerated] public static VNode WrappingRow(Style? style, IEnumerable<VNode> children) => WrappingRow(style, (Action?)null, children);
    [PermutationGenerated] public static VNode WrappingRow(Style? style, params VNode[]? children) => WrappingRow(style, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode WrappingRow(Action? onclick, IEnumerable<VNode>? children) => WrappingRow(null, onclick, children);
    [PermutationGenerated] public static VNode WrappingRow(Action? onclick, params VNode[]? children) => WrappingRow(null, onclick, children.AsEnumerable());
    [PermutationGenerated] public static VNode WrappingRow(Action? onclick) => WrappingRow(null, onclick, null);
    [PermutationGenerated] public static VNode WrappingRow(IEnumerable<VNode>? children) => WrappingRow(null, (Action?)null, children);
    [PermutationGenerated] public static VNode WrappingRow(params VNode[]? children) => WrappingRow(null, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode WrappingRow(Style style, Func<CommandAction?> onclick, params VNode[]? children) => WrappingRow(style, onclick, children.AsEnumerable());

    /// <summary>
    /// Command-factory wrapping row; FlexWrap is added here because this path skips the
    /// Action-based main overload.
    /// </summary>
    [PermutationGenerated] public static VNode WrappingRow(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode>? children = null) => Row(BasicStyles.FlexWrap & style, onclick, children);
    [PermutationGenerated] public static VNode WrappingRow(Func<CommandAction?> onclick, params VNode[]? children) => WrappingRow(null, onclick, children.AsEnumerable());




    /// <summary>
    /// Col mirrors the Row overload set.
    /// </summary>
    [Permutation] public static VNode Col(Style? style = null, Action? onclick = null, IEnumerable<VNode>? children = null) => ALBELOR.UI.React.DOM.Col(style, onclick, children);
    [PermutationGenerated] public static VNode Col(Style? style, Action? onclick, params VNode[]? children) => Col(style, onclick, children.AsEnumerable()); 
    [PermutationGenerated] public static VNode Col(Style? style, IEnumerable<VNode> children) => Col(style, (Action?)null, children);
    [PermutationGenerated] public static VNode Col(Style? style, params VNode[]? children) => Col(style, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode Col(Action? onclick, IEnumerable<VNode>? children) => Col(null, onclick, children);
    [PermutationGenerated] public static VNode Col(Action? onclick, params VNode[]? children) => Col(null, onclick, children.AsEnumerable());
    [PermutationGenerated] public static VNode Col(Action? onclick) => Col(null, onclick, null);
    [PermutationGenerated] public static VNode Col(IEnumerable<VNode>? children) => Col(null, (Action?)null, children);
    [PermutationGenerated] public static VNode Col(params VNode[]? children) => Col(null, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode Col(Style style, Func<CommandAction?> onclick, params VNode[]? children) => Col(style, onclick, children.AsEnumerable());

    /// <summary>
    /// Command-factory Col goes straight to the lower-level Col.
    /// </summary>
    [PermutationGenerated] public static VNode Col(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode>? children = null) => ALBELOR.UI.React.DOM.Col(style, onclick, children);
    [PermutationGenerated] public static VNode Col(Func<CommandAction?> onclick, params VNode[]? children) => Col(null, onclick, children.AsEnumerable());


    /// <summary>
    /// Wrapping column: FlexWrap comes first, then the caller's style, and then Col.
    /// </summary>
    [Permutation] public static VNode WrappingCol(Style? style = null, Action? onclick = null, IEnumerable<VNode>? children = null) => Col(BasicStyles.FlexWrap & style, onclick, children);
    [PermutationGenerated] public static VNode WrappingCol(Style? style, Action? onclick, params VNode[]? children) => WrappingCol(style, onclick, children.AsEnumerable());        //So it's possible to use lambda expression directly as 'onclick' action
    [PermutationGenerated] public static VNode WrappingCol(Style? style, IEnumerable<VNode> children) => WrappingCol(style, (Action?)null, children);
    [PermutationGenerated] public static VNode WrappingCol(Style? style, params VNode[]? children) => WrappingCol(style, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode WrappingCol(Action? onclick, IEnumerable<VNode>? children) => WrappingCol(null, onclick, children);
    [PermutationGenerated] public static VNode WrappingCol(Action? onclick, params VNode[]? children) => WrappingCol(null, onclick, children.AsEnumerable());
    [PermutationGenerated] public static VNode WrappingCol(Action? onclick) => WrappingCol(null, onclick, null);
    [PermutationGenerated] public static VNode WrappingCol(IEnumerable<VNode>? children) => WrappingCol(null, (Action?)null, children);
    [PermutationGenerated] public static VNode WrappingCol(params VNode[]? children) => WrappingCol(null, (Action?)null, children.AsEnumerable());
    [PermutationGenerated] public static VNode WrappingCol(Style style, Func<CommandAction?> onclick, params VNode[]? children) => WrappingCol(style, onclick, children.AsEnumerable());

    /// <summary>
    /// Command-factory path; it adds FlexWrap itself for the same reason as WrappingRow.
    /// </summary>
    [PermutationGenerated] public static VNode WrappingCol(Style? style, Func<CommandAction?> onclick, IEnumerable<VNode>? children = null) => Col(BasicStyles.FlexWrap & style, onclick, children);
    [PermutationGenerated] public static VNode WrappingCol(Func<CommandAction?> onclick, params VNode[]? children) => WrappingCol(null, onclick, children.AsEnumerable());







    /// <summary>
    /// Header helpers call the lower-level Text directly, so unlike this class's Text they do not
    /// add TextOverflowEllipsis. Each level adds its Header style first.
    /// </summary>
    [PermutationGenerated] public static VNode H1(string text, Action onclick) => H1(text, null, onclick);
    [Permutation] public static VNode H1(string text, Style? style = null, Action? onclick = null) => ALBELOR.UI.React.DOM.Text(text, Header1 & style, onclick);
    /// <summary>
    /// Needs a non-null style so the call is not ambiguous with the Action overload; passing null
    /// here needs a cast.
    /// </summary>
    [PermutationGenerated] public static VNode H1(string text, Style style, Func<CommandAction?> onclick) => ALBELOR.UI.React.DOM.Text(text, Header1 & style, onclick);

    [PermutationGenerated] public static VNode H2(string text, Action onclick) => H2(text, null, onclick);
    [Permutation] public static VNode H2(string text, Style? style = null, Action? onclick = null) => ALBELOR.UI.React.DOM.Text(text, Header2 & style, onclick);
    [PermutationGenerated] public static VNode H2(string text, Style style, Func<CommandAction?> onclick) => ALBELOR.UI.React.DOM.Text(text, Header2 & style, onclick);

    [PermutationGenerated] public static VNode H3(string text, Action onclick) => H3(text, null, onclick);
    [Permutation] public static VNode H3(string text, Style? style = null, Action? onclick = null) => ALBELOR.UI.React.DOM.Text(text, Header3 & style, onclick);
    [PermutationGenerated] public static VNode H3(string text, Style style, Func<CommandAction?> onclick) => ALBELOR.UI.React.DOM.Text(text, Header3 & style, onclick);

    [PermutationGenerated] public static VNode H4(string text, Action onclick) => H4(text, null, onclick);
    [Permutation] public static VNode H4(string text, Style? style = null, Action? onclick = null) => ALBELOR.UI.React.DOM.Text(text, Header4 & style, onclick);
    [PermutationGenerated] public static VNode H4(string text, Style style, Func<CommandAction?> onclick) => ALBELOR.UI.React.DOM.Text(text, Header4 & style, onclick);


    /// <summary>
    /// The box reads getState while it renders, to add the Selected marker. The click calls
    /// getState again and passes the opposite to setState, so it toggles from the current state
    /// rather than a captured one.
    /// </summary>
    public static VNode CheckBox(string label, Func<bool> getState, Action<bool> setState, Style? wrapperDivStyle = null, Style? style = null, bool hasError = false)
    {
        // FitContent on both row and label keeps the clickable area to the box and text instead of
        // the full width.
        return Row(Checkbox & FitContent & wrapperDivStyle & (getState() ? MarkerStyles.Selected : null), () => setState(!getState()),
               Div(RawCode("""<svg width="12px" height="10px"><polyline points="1.5 6 4.5 9 10.5 1"></polyline></svg>""")),
               Text(label, FitContent & BasicStyles.TextOverflowMultiLine & (hasError ? BasicStyles.DangerText : null) & style));

    }

    /// <summary>
    /// Info icon with a tooltip; the text only shows on hover.
    /// </summary>
    public static VNode Info(string content) => Icon("fas fa-info", null, BaseMarginPadding).WithTooltip(content);
    /// <summary>
    /// Dropdown form: the content is a hidden DropUp text that sits beside the icon instead of a
    /// tooltip.
    /// </summary>
    public static VNode Info2(string content) => Div(Icon("fas fa-info", null, DropUp),
                                                     ALBELOR.UI.React.DOM.Text(content, DropUpContent & Hide));




    //###########################################
    //  Other
    //###########################################
    #region Other

    public static object CreateMimeContent(string filename, Action<Stream> saveToStream)
    {
        // Buffers the whole payload in memory; the using frees the stream after the bytes are
        // copied out.
        using var s = new MemoryStream();
        saveToStream(s);
        // The MIME type comes from the filename, so the file extension decides how the content is
        // labelled.
        return new MimeContent(s.ToArray(), MimeTypeMapper.GetMimeType(filename), filename);
    }

    /// <summary>
    /// Builds a dropdown of every enum value except the blacklisted ones, labelled with the current
    /// value, and choosing one writes straight to field.Value.
    /// </summary>
    public static VNode EnumPicker<TEnum>(EditField<TEnum> field, Func<TEnum, string>? customLocalization = null, IEnumerable<TEnum>? blacklist = null, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart) where TEnum : struct, Enum, IConvertible
    {
        // If customLocalization is null or returns null, the enum name is used.
        string localize(TEnum value) => customLocalization?.Invoke(value) ?? value.ToString();
        VNode renderer(TEnum i) => Text(localize(i));
        void onSelect(TEnum i) => field.Value = i;

        // The field is passed as the component key, so each edited field keeps its own dropdown
        // state.
        return DropdownPickerComponent<TEnum>.Use(localize(field.Value),
                                                    Enum.GetValues<TEnum>().Except(blacklist ?? Enumerable.Empty<TEnum>()),
                                                    renderer,
                                                    selectItem: onSelect,
                                                    placement,
                                                    key: field);
    }


    /// <summary>
    /// EN is always added and Distinct drops repeats, keeping the first one. For example (DE, EN,
    /// FR) stays as given, and (DE, FR) becomes (DE, FR, EN).
    /// </summary>
    public static VNode LanguageSelection(EditField<Languages> editLanguage, params Languages[] languages)
     => Row(languages.Append(Languages.EN).Distinct().Select(l => editLanguage.Value != l ?
                            Button(l.ToString(), ButtonType.OutlinePrimary, () => editLanguage.Value = l)
                            :
                            Button(l.ToString(), ButtonType.Primary, () => editLanguage.Value = l))
           );


    /// <summary>
    /// Two hard colour stops per stripe make a sharp pattern that repeats every two stripe widths.
    /// For example, width 10 gives color1 from 0 to 10px, color2 from 10 to 20px, then it repeats.
    /// </summary>
    public static string LinearGradientXDegStriped(int degree, string color1, string color2, int stripeWidthPx)
        => $"repeating-linear-gradient({degree}deg,{color1},{color1} {stripeWidthPx}px,{color2} {stripeWidthPx}px,{color2} {stripeWidthPx * 2}px)";

    /// <summary>
    /// Adapts an EditField to the getter-and-setter form of IDSelection, reading the current value
    /// once while the tree is built.
    /// </summary>
    public static VNode IDSelection<TID, TEntry>(string caption, EditField<TID> currentID, IEnumerable<TEntry?> entries, Func<TID, TEntry?> getEntry, Func<TEntry, string> getText, Func<TEntry, TID> getID, bool showDefaultIDInDropdown = false, Style? captionStyle = null, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart) where TID : struct
    => IDSelection<TID, TEntry>(caption, currentID.Value, (id) => currentID.Value = id, entries, getEntry, getText, getID, showDefaultIDInDropdown, captionStyle, placement);




    /// <summary>
    /// Shows a caption and a dropdown of IDs. The label and each item's text are found by looking
    /// the ID back up with getEntry, so the entries themselves are only used to collect IDs.
    /// </summary>
    public static VNode IDSelection<TID, TEntry>(string caption, TID currentID, Action<TID> setID, IEnumerable<TEntry?> entries, Func<TID, TEntry?> getEntry, Func<TEntry, string> getText, Func<TEntry?, TID> getID, bool showDefaultIDInDropdown = false, Style? captionStyle = null, PopperComponent.Placement placement = PopperComponent.Placement.BottomStart) where TID : struct
    {
        // Null entries and entries equal to default give default instead of calling the selector,
        // so missing or placeholder entries never reach getText or getID.
        static TProp? getProperty<TProp>(TEntry? entry, Func<TEntry, TProp> getProp)
            => entry is null || entry.Equals(default(TEntry)) ? default : getProp(entry);

        // If the current ID has no entry, or its entry is default, the label falls back to
        // T.None's string below.
        var currentEntry = getEntry(currentID);

        // With showDefaultIDInDropdown, a default entry goes first; getProperty turns it into the
        // default ID, giving a "none" choice at the top.
        var ids = (showDefaultIDInDropdown ? new TEntry?[] { default }.Concat(entries) : entries).Select(e => getProperty(e, getID));

        // AlignItemsBaseline keeps the caption text level with the dropdown's label.
        return Row(BasicStyles.AlignItemsBaseline,
            ALBELOR.UI.React.DOM.Text(caption, captionStyle),
            DropdownPickerComponent<TID>.Use(label: getProperty(currentEntry, getText) ?? T.None.ToString(),
                  collection: ids,
                  renderItem: (id) => Text(getProperty(getEntry(id), getText) ?? T.None.ToString()), selectItem: setID, placement));
    }
    #endregion
    #endregion

    #region Inputs

    /// <summary>
    /// The inner wrapper is marked empty when the value is null or "", which is how BaseInput shows
    /// the empty state for the label.
    /// </summary>
    public static VNode InputField(string label, string? val, Action<string?>? setter, Style? style = null, string? errorText = null, string? oldValueText = null)
        => BaseInput(label, Input(val, setter), string.IsNullOrEmpty(val), style: style, errorText: errorText, oldValueText: oldValueText);

    /// <summary>
    /// Bit flags picking which parts TimeSpanInput shows; the combined members are only shortcuts.
    /// </summary>
    [Flags]
    public enum TimeDisplayModes
    {
        None = 0,
        Days = 1 << 0,
        Hours = 1 << 1,
        Minutes = 1 << 2,
        Seconds = 1 << 3,
        DaysHoursMinutes = Days | Hours | Minutes,
        HoursMinutes = Hours | Minutes,
        MinutesSeconds = Minutes | Seconds,
        DaysHoursMinutesSeconds = Days | Hours | Minutes | Seconds,
        HoursMinutesSeconds = Hours | Minutes | Seconds,
    }
    /// <summary>
    /// A multiline text input at full width; its height comes from size.
    /// </summary>
    public static VNode InputArea(string label, string? val, Action<string?>? setter, Style? style = null, Size size = Size.Small, string? errorText = null, string? oldValueText = null)
    {
        // Each Size has its own height class; the H1C default arm is only reached by values
        // outside the enum.
        var sizeStyle = size switch
        {
            Size.Small => BasicStyles.H3C,
            Size.Default => BasicStyles.H6C,
            Size.Large => BasicStyles.H12C,
            Size.ExtraLarge => BasicStyles.H25C,
            Size.Full => BasicStyles.H100,
            _ => BasicStyles.H1C
        };

        // The InputMultiline inner wrapper style is only used for this text area.
        return BaseInput(label, Input(val, setter, BasicStyles.W100 & sizeStyle).WithMultiline(), string.IsNullOrEmpty(val), innerWrapperStyle: Styles.InputMultiline, style: style, errorText: errorText, oldValueText: oldValueText);
    }

    /// <summary>
    /// A clear button shows only when there is text. It calls setter(null), and that null then
    /// counts as empty on the next render.
    /// </summary>
    public static VNode SearchInput(string label, string? val, Action<string?>? setter, Style? style = null, string? errorText = null, string? oldValueText = null)
        => Row(SearchDeleteRow, BaseInput(label, Input(val, setter), string.IsNullOrEmpty(val), style: style, errorText: errorText, oldValueText: oldValueText).WithNotify(),
                                  string.IsNullOrEmpty(val) ? null : IconButton("fas fa-times-circle", () => setter(null), SearchDeleteWrapper, SearchDelete));


    /// <summary>
    /// Wraps an InputField in form-group styling.
    /// </summary>
    public static VNode InputWrapper(string label, string value, Action<string> setter)
        => Div(InputGroup & FormGroup, InputField(label, value, setter));


    /// <summary>
    /// Built as a raw input node with type="color", because the plain Input helper makes text
    /// inputs. isEmpty is always false, since a colour picker always shows a value.
    /// </summary>
    public static VNode ColorInput(string label, string? value, Action<string?>? setter, Style? style = null, string? errorText = null, string? oldValueText = null)
    {
        var node = new VNode(VNodeType.input) { Text = value, Setter = setter, CustomAttributes = "type=\"color\"" };
        return BaseInput(label, node, false, style: style ?? BasicStyles.W6C, errorText: errorText, oldValueText: oldValueText);
    }

    /// <summary>
    /// Clamps value into [min, max], and either bound may be missing. Example: 5 with min 1 and max
    /// 3 gives 3, and 0 with only min 1 gives 1.
    /// </summary>
    private static T GetBetween<T>(T value, T? min, T? max) where T : struct, IComparable
    {
        // Checked before clamping, so reversed bounds throw even when value is already inside one
        // of them.
        if ((min.HasValue && max.HasValue) && (min.Value.CompareTo(max.Value) > 0))
            throw new ArgumentException("min can not be greater than max");

        if (min.HasValue && value.CompareTo(min.Value) < 0)
            value = min.Value;

        if (max.HasValue && value.CompareTo(max.Value) > 0)
            value = max.Value;

        return value;
    }

    /// <summary>
    /// Shared builder for HTML typed inputs. The shown value is clamped, and the written value is
    /// parsed and then clamped again.
    /// </summary>
    private static VNode GenericSpecializedInput<T>(string label, T val, Action<T> setter, Func<string, T> parse, string type, Func<T, string> format, T? min, T? max, Style? style, string? errorText = null, Action<VNode>? modifyInputNode = null) where T : struct, IComparable
    {
        // An empty browser value becomes default(T) before clamping. With a min, clearing the
        // field therefore writes min instead of default.
        var node = new VNode(VNodeType.input) { Text = format(GetBetween(val, min, max)), Setter = s => setter(GetBetween(string.IsNullOrEmpty(s) ? default : parse(s), min, max)), CustomAttributes = "type=\"" + type + "\"" };
        // The bounds use the same format as the value, so the browser limits the picker to the
        // range the setter enforces.
        if (min.HasValue)
            node.CustomAttributes += " min=\"" + format(min.Value) + "\"";

        if (max.HasValue)
            node.CustomAttributes += " max=\"" + format(max.Value) + "\"";

        // Runs after the min and max attributes are set, so the hook can change or add to them.
        if (modifyInputNode != null)
            modifyInputNode(node);

        // Every specialized input, not only dates, uses Styles.DateInput as the outer wrapper.
        return BaseInput(label, node, false, wrapperStyle: Styles.DateInput, style: style, errorText: errorText);
    }

    /// <summary>
    /// Dates are written as yyyy-MM-dd in the invariant culture, the date input's value format. The
    /// hook clears the text when the value is DateOnly's default, so an unset date shows as an
    /// empty field.
    /// </summary>
    [SuppressMessage("Usage", "ALBELOR1014:JSON may only be used in Client-Code")] public static VNode DateInput(string label, DateOnly val, Action<DateOnly> setter, Style? style = null, DateOnly? min = null, DateOnly? max = null, string? errorText = null)
        => GenericSpecializedInput(label, val, setter, s => DateOnly.Parse(s), "date", d => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), min, max, style ?? BasicStyles.W10C, errorText, node => { if (DateOnly.Parse(node.Text!) == default) node.Text = null; });

    /// <summary>
    /// The format, and the width when no style is given, follow showSeconds: HH:mm at W8C, or
    /// HH:mm:ss at W10C with an extra step attribute.
    /// </summary>
    [SuppressMessage("Usage", "ALBELOR1014:JSON may only be used in Client-Code")] public static VNode TimeInput(string label, TimeOnly val, Action<TimeOnly> setter, Style? style = null, TimeOnly? min = null, TimeOnly? max = null, bool showSeconds = false, string? errorText = null)
        => GenericSpecializedInput(label, val, setter, s => TimeOnly.Parse(s), "time", time => showSeconds ? FormatTime(time, "HH:mm:ss") : FormatTime(time, "HH:mm"), min, max, style ?? (showSeconds ? BasicStyles.W10C : BasicStyles.W8C), errorText, node => { if (showSeconds) node.CustomAttributes += "step='1'"; });
    /// <summary>
    /// The invariant culture keeps the colon separator and 24-hour digits whatever the current
    /// culture is.
    /// </summary>
    private static string FormatTime(TimeOnly time, string format) => time.ToString(format, CultureInfo.InvariantCulture);


    /// <summary>
    /// Written as date and minutes for a datetime-local input; no default style is used when none
    /// is given.
    /// </summary>
    [SuppressMessage("Usage", "ALBELOR1014:JSON may only be used in Client-Code")] public static VNode LocalDateTimeInput(string label, LocalDateTime val, Action<LocalDateTime> setter, Style? style = null, LocalDateTime? min = null, LocalDateTime? max = null, string? errorText = null)
        => GenericSpecializedInput(label, val, setter, s => LocalDateTime.FromDateTime(DateTime.Parse(s)), "datetime-local", d => d.ToString("yyyy-MM-ddTHH\\:mm"), min, max, style, errorText);
    /// <summary>
    /// Bad or empty text gives 0. For example "ab" gives 0 and "07" gives 7.
    /// </summary>
    private static int ParseOrZero(string s) { if (!int.TryParse(s, out var v)) return 0; return v; }
    /// <summary>
    /// Renders one small text input per part selected in mode, separated by colons. Each edit
    /// rebuilds the whole TimeSpan from the edited part plus the other parts of val.
    /// </summary>
    [SuppressMessage("Usage", "ALBELOR1014:JSON may only be used in Client-Code")] public static VNode TimeSpanInput(string label, TimeSpan val, Action<TimeSpan> setter, Style? style = null, TimeSpan? min = null, TimeSpan? max = null, TimeDisplayModes mode = TimeDisplayModes.HoursMinutesSeconds, bool hideFormatInLabel = false, string? errorText = null)
    {
        var nodes = new List<VNode>();

        // Each part is clamped to its range, and to zero when its flag is missing, before the min
        // and max bounds apply. With HoursMinutes, a value of 1 day 2 hours 30 minutes edited to
        // 45 minutes becomes 02:45:00, since the hidden day drops to 0.
        void modify(int days, int hours, int minutes, int seconds)
        {
            // Days have no upper limit when shown because they are the largest part; 30 hours
            // typed into Hours would clamp to 23.
            days = Math.Clamp(days, 0, mode.HasFlag(TimeDisplayModes.Days) ? int.MaxValue : 0);
            hours = Math.Clamp(hours, 0, mode.HasFlag(TimeDisplayModes.Hours) ? 23 : 0);
            minutes = Math.Clamp(minutes, 0, mode.HasFlag(TimeDisplayModes.Minutes) ? 59 : 0);
            seconds = Math.Clamp(seconds, 0, mode.HasFlag(TimeDisplayModes.Seconds) ? 59 : 0);
            setter(GetBetween(new TimeSpan(days, hours, minutes, seconds), min, max));
        }

        // Days are shown without padding, while the other parts are padded to two digits.
        if (mode.HasFlag(TimeDisplayModes.Days))
            nodes.Add(Input($"{val.Days:0}", d => modify(ParseOrZero(d), val.Hours, val.Minutes, val.Seconds), TimeSpanDayInput));

        if (mode.HasFlag(TimeDisplayModes.Hours))
            nodes.Add(Input($"{val.Hours:00}", h => modify(val.Days, ParseOrZero(h), val.Minutes, val.Seconds), Styles.TimeSpanInput));

        if (mode.HasFlag(TimeDisplayModes.Minutes))
            nodes.Add(Input($"{val.Minutes:00}", m => modify(val.Days, val.Hours, ParseOrZero(m), val.Seconds), Styles.TimeSpanInput));

        if (mode.HasFlag(TimeDisplayModes.Seconds))
            nodes.Add(Input($"{val.Seconds:00}", s => modify(val.Days, val.Hours, val.Minutes, ParseOrZero(s)), Styles.TimeSpanInput));

        // Each part selects its text when clicked, so typing replaces it.
        foreach (var index in Enumerable.Range(0, nodes.Count))
            nodes[index] = nodes[index].WithCustomAttributes("onclick=\"this.select()\";");

        // Inserting from the highest index down keeps the earlier indices valid. Three inputs A,
        // B, C get ":" at 2 and then 1, giving A : B : C; Math.Max stops a negative count when no
        // part is selected.
        foreach (var index in Enumerable.Range(1, Math.Max(nodes.Count - 1, 0)).Reverse())
            nodes.Insert(index, ALBELOR.UI.React.DOM.Text(":", TimeSpanInputDelimiter));

        // Adds the shown format to the label, for example HoursMinutesSeconds gives " (hh:mm:ss)"
        // and DaysHoursMinutes gives " (d:hh:mm)".
        if (!hideFormatInLabel)
            label += " (" + string.Join(':',
                new (TimeDisplayModes Enum, string Format)[] { (TimeDisplayModes.Days, "d"), (TimeDisplayModes.Hours, "hh"), (TimeDisplayModes.Minutes, "mm"), (TimeDisplayModes.Seconds, "ss") }
                   .Select(t => mode.HasFlag(t.Enum) ? t.Format : null).WhereNotNull()) + ")";




        // The parts sit in one Row passed as the input, and isEmpty is false because a TimeSpan
        // always has a value.
        return BaseInput(label, Row(nodes), false, style: style ?? BasicStyles.W8C, errorText: errorText);
    }

    #region Private Functions

    /// <summary>
    /// An error text beats an old-value text; with neither, a hidden label is still made so the
    /// node layout stays the same.
    /// </summary>
    private static VNode ErrorOrChangedText(string? errorText, string? oldValueText) => errorText.IsNotBlank() ? Label(errorText, FloatLabelErrorText) : oldValueText.IsNotBlank() ? Label(oldValueText, FloatLabelOldValueText) : Label(null, Hide);
    /// <summary>
    /// The outer wrapper holds the input and its label, then the error or old-value line. With no
    /// style the inner wrapper is W20C, and an empty value adds DefaultStyles.Empty.
    /// </summary>
    private static VNode BaseInput(string label, VNode input, bool isEmpty, Style? innerWrapperStyle = null, Style? wrapperStyle = null, Style? style = null, string? errorText = null, string? oldValueText = null)
        => Div(wrapperStyle & Styles.InputField,
               Div(innerWrapperStyle & (isEmpty ? DefaultStyles.Empty : null) & (style ?? BasicStyles.W20C), input, Label(label)),
               ErrorOrChangedText(errorText, oldValueText));


    #endregion


    #endregion
}
