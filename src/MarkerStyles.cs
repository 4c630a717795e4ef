/*
 * Holds static marker state styles: box-shadow rings for selected and highlighted, half saturation
 * for non-interactable, and a pointer cursor for clickable, all created before the static
 * constructor registers the type.
 */
using ALBELOR.UI.React;
using static ALBELOR.UI.React.DOM.styles;
using System.Runtime.CompilerServices;
using ALBELOR.UI;
using ALBELOR.CSS;

namespace ALBELOR.MUI;


public class MarkerStyles
{
    static MarkerStyles()
    {
        ALBELOR.UI.React.DOM.RegisterStyles<MarkerStyles>(null);
    }

    public static Style Selected = Style.Create(new
    {
        boxShadow = "0px 0px 1px 2px yellow"
    });

    public static Style Highlighted = Style.Create(new
    {
        boxShadow = "0px 0px 1px 1px hotpink"
    });

    public static Style NotInteractable = Style.Create(new
    {
        filter = "saturate(50%)",
    });

    public static Style Clickable = Style.Create(new
    {
        cursor = "pointer",
    });
}
