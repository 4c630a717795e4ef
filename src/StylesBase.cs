using ALBELOR.UI.React;
using ALBELOR.UI.React.DOM;
using static ALBELOR.UI.React.DOM.styles;
using static ALBELOR.UI.React.DOM.attributes;
using static ALBELOR.UI.React.svg;
using ALBELOR.UI.Common;
using static ALBELOR.MUI.ACLUI;
using System.Runtime.CompilerServices;
using ALBELOR.UI;
using System.Linq;
using System;
using ALBELOR.CSS;

namespace ALBELOR.MUI;

/// <summary>
/// T is the concrete styles class; its rules are registered next to the shared default, basic and
/// general styles.
/// </summary>
public class StylesBase<T>
{
    public Theme CurrentTheme { get; }

    static StylesBase()
    {
        DOM.RegisterStyles<DefaultStyles>(null);
        DOM.RegisterStyles<Styles>(null);
        DOM.RegisterStyles<BasicStyles>(null);
        DOM.RegisterStyles<T>(null);
    }

    public StylesBase(string theme)
    {
        // Only "default", "light" and "dark" are accepted, case-sensitively; any other string
        // throws.
        CurrentTheme = theme switch
        {
            "default" or "light" => Theme.GetTheme(ThemeType.Light),
            "dark" => Theme.GetTheme(ThemeType.Dark),
            _ => throw new NotImplementedException(),
        };
    }

    public StylesBase(Theme theme)
    {
        CurrentTheme = theme;
    }

    public ALBELOR.CSS.Rule[] GetRules()
    {
        // Rules are concatenated in this order so that later sets, ending with this instance,
        // follow the shared ones in the output.
        return DOM.GetRulesOfType(new DefaultStyles())
            .Concat(DOM.GetRulesOfType(new BasicStyles(CurrentTheme)))
            .Concat(DOM.GetRulesOfType(new Styles(CurrentTheme)))
            .Concat(DOM.GetRulesOfType(this))
            .ToArray();
    }
}
