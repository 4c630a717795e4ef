/*
 * Label options for arc charts. LabelWithThreshold adds a threshold after the show flag and
 * formatter that Label emits.
 */
using System;
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class Label : PropertyObject
    {
        public Label(bool show = true, string format = null)
        {
            Show = show;
            Format = format;
        }

        public bool Show { get; }

        public string Format { get; }

        public override IEnumerable<string> GetProperties()
        {
            yield return BoolProp("show", Show);

            // Format is inserted unquoted as the body of a function of value, ratio and id, so it
            // must be JavaScript, such as return value + '%';.
            if(Format != null) yield return "format: function (value, ratio, id) { " + Format + " }";
        }
    }

    public class LabelWithThreshold : Label
    {
        public LabelWithThreshold(decimal threshold = 0, bool show = true, string format = null) : base(show, format)
        {
            Threshold = threshold;
        }

        public decimal Threshold { get; }

        public override IEnumerable<string> GetProperties()
        {
            foreach (var prop in base.GetProperties())
                yield return prop;

            // Zero counts as unset. F2 rounds, so a threshold of 0.001 is written as 0.00.
            if (Threshold != 0) yield return FormattableString.Invariant( $"threshold: {Threshold:F2}");
        }
    }
}
