/*
 * Tests the CSS rules that a StylesBase subclass produces for a theme and the theme names it
 * accepts. The rules are joined into one string and searched with patterns, so the order of
 * properties within a rule does not matter.
 */
using System.Text.RegularExpressions;
using ALBELOR.MUI;

namespace ALBELOR.MUI.Tests;

public class AppStyles : StylesBase<AppStyles>
{
    public AppStyles(string theme) : base(theme) { }
    public AppStyles(Theme theme) : base(theme) { }

    /// <summary>
    /// One rule per line, in the order GetRules returns them.
    /// </summary>
    public string Css => string.Join("\n", GetRules().Select(r => r.ToString()));
}

public class StylesTests
{
    [Fact]
    public void GetRulesGivesTheButtonAndMessageRulesInTheThemesColours()
    {
        var css = new AppStyles(Theme.LightTheme).Css;

        Assert.Matches(@"\.BtnPrimary \{[^}]*background-color: #195319;", css);
        Assert.Matches(@"\.BtnOutlineDanger:hover \{ background-color: #d9534f; \}", css);
        // ChangeColor lightens #d9534f by 75% toward white.
        Assert.Matches(@"\.DangerText \{[^}]*color: #d9534f;[^}]*background-color: #F5D4D3;", css);
        Assert.Contains(".InputField > div:first-child:not(.InputMultiline) { height: 3rem; }", css);
    }

    [Fact]
    public void OnlyTheKnownThemeNamesAreAccepted()
    {
        Assert.Equal(Theme.LightTheme, new AppStyles("default").CurrentTheme);
        // Both "default" and "dark" give the light theme, and an unknown name such as "Light"
        // throws.
        Assert.Equal(Theme.LightTheme, new AppStyles("dark").CurrentTheme);
        Assert.Throws<NotImplementedException>(() => new AppStyles("Light"));
    }
}
