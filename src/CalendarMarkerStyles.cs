/*
 * Defines static calendar styles, built from anonymous objects or selector-keyed dictionaries,
 * some merged with the shared GridDisplay or FlexDisplay styles through Style.Combine. Because the
 * class has an explicit static constructor, every field initializer below runs before the
 * RegisterStyles call, so all styles already exist when the type is registered.
 */
using ALBELOR.UI.React;
using static ALBELOR.UI.React.DOM.styles;
using System.Runtime.CompilerServices;
using ALBELOR.UI;
using ALBELOR.CSS;

namespace ALBELOR.MUI;

public class CalendarMarkerStyles
{
    static CalendarMarkerStyles()
    {
        ALBELOR.UI.React.DOM.RegisterStyles<CalendarMarkerStyles>(null);
    }

    public static Style CalendarBody = Style.Create(new
    {
        //// Sizes
        minWidth = 350,
        maxWidth = 400,
        fontSize = ".65em"
    });

    public static Style CalendarWeekDayRow = Style.Combine(GridDisplay, Style.Create(new
    {
        //// Sizes
        maxHeight = 20,

        //// Display
        alignItems = "Center",
        backgroundColor = "#FFF",
        rowGap = 1,
    }));

    /// <summary>
    /// A dictionary is used because the key is a CSS selector, which cannot be a C# property name;
    /// here the first child of a WeekRow element gets a solid left border.
    /// </summary>
    public static Style CalendarFirstRow = Style.Create(new Dictionary<string, object>
    {
        [".WeekRow > :first-child"] = new { borderLeftStyle = "solid" }
    });

    /// <summary>
    /// The nested selector entry needs the dictionary form; it gives each child of a WeekDayRow
    /// solid top, bottom and right borders.
    /// </summary>
    public static Style CalendarDay = Style.Combine(FlexDisplay, Style.Create(new Dictionary<string, object>
    {
        //// Sizes
        ["flex"] = "1 1 auto",
        ["minWidth"] = 40,
        ["height"] = 20,

        //// Display
        ["justifyContent"] = "center",
        ["alignItems"] = "center",

        [".WeekDayRow > *"] = new
        {
            borderTopStyle = "solid",
            borderBottomStyle = "solid",
            borderRightStyle = "solid",
        }
    }));

    public static Style CalendarCurrentDay = Style.Create(new
    {
        //// Fonts
        fontWeight = "bold",

        //// Display
        backgroundColor = "#9999ff",
        color = "#000",
    });

    public static Style CalendarHead = Style.Combine(FlexDisplay, Style.Create(new
    {
        //// Layout
        justifyContent = "space-between",

        //// Sizes
        maxHeight = 20,

        //// Display
        backgroundColor = "#9999ff",
        borderBottomStyle = "solid"
    }));

    public static Style CalendarHeadText = Style.Create(new
    {
        //// Layout
        padding = 0
    });

    public static Style CalendarHeadIcon = Style.Create(new
    {
        //// Layout
        padding = 0,

        //// Fonts
        fontSize = "larger"
    });
}
