/*
 * Base for a style sheet type T that picks a theme and gathers CSS rules from the shared style
 * types and itself. The static constructor runs once for each closed T, registering the shared
 * types and then T.
 */
using ALBELOR.UI.React;
using static ALBELOR.UI.React.DOM.styles;
using System.Runtime.CompilerServices;
using ALBELOR.UI;
using System.Linq;
using System;
using ALBELOR.CSS;

namespace ALBELOR.MUI;

public class StylesBase<T>
{
    public Theme CurrentTheme { get; }

    static StylesBase()
    {
        ALBELOR.UI.React.DOM.RegisterStyles<DefaultStyles>(null);
        ALBELOR.UI.React.DOM.RegisterStyles<Styles>(null);
        ALBELOR.UI.React.DOM.RegisterStyles<BasicStyles>(null);
        ALBELOR.UI.React.DOM.RegisterStyles<T>(null);
    }

    public StylesBase(string theme)
    {
        // Matching is exact and case-sensitive; null or any other string throws
        // NotImplementedException.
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
        // Rules are concatenated default, basic, shared, then this instance's, so later groups
        // follow earlier ones in the array.
        return ALBELOR.CSS.DOM.GetRulesOfType(new DefaultStyles())
            .Concat(ALBELOR.CSS.DOM.GetRulesOfType(new BasicStyles(CurrentTheme)))
            .Concat(ALBELOR.CSS.DOM.GetRulesOfType(new Styles(CurrentTheme)))
            .Concat(ALBELOR.CSS.DOM.GetRulesOfType(this))
            .ToArray();
    }
}
