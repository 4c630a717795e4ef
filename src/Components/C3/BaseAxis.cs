/*
 * Holds the options shared by the x, y and y2 axes (show, max, min and label) and the label type
 * itself. Derived axes yield these properties first, so these keys come before their own.
 * AxisLabel takes a required text and an optional position.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3;

public abstract class BaseAxis : PropertyObject
{
    public bool? Show { get; init; }
    public decimal? Max { get; init; }
    public decimal? Min { get; init; }
    public AxisLabel Label { get; init; }

    public override IEnumerable<string> GetProperties()
    {
        if (Show.HasValue)
            yield return BoolProp("show", Show.Value);
        if (Max.HasValue)
            yield return DecimalProp("max", Max.Value);
        if (Min.HasValue)
            yield return DecimalProp("min", Min.Value);
        if (Label != null)
            yield return PropertyProp("label", Label);
    }
}

public class AxisLabel : PropertyObject
{
    public AxisLabel(string text, string position = null)
    {
        Text = text;
        Position = position;
    }

    public string Text { get; }
    public string Position { get; }

    public override IEnumerable<string> GetProperties()
    {
        // With a position, both keys come out as one comma-joined string, so the caller sees a
        // single entry; without one, only the text is written.
        if (Position == null)
            yield return StringProp("text", Text);
        else
            yield return StringProp("text", Text) + ", " + StringProp("position", Position);
    }
}
