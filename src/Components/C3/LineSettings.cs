/*
 * Line drawing options: whether null values are bridged and which step interpolation is used.
 */
using System.Collections.Generic;

namespace ALBELOR.MUI.Components.C3
{
    public class LineSettings : PropertyObject
    {
        public LineSettings(bool? connectNull = null, StepTypes? stepType = null)
        {
            ConnectNull = connectNull;
            StepType = stepType;
        }

        public bool? ConnectNull { get; }
        public StepTypes? StepType { get; }

        public override IEnumerable<string> GetProperties()
        {
            if (ConnectNull.HasValue) yield return BoolProp("connectNull", ConnectNull.Value);
            // A hyphen is added before the suffix of the enum name, so stepafter is written as
            // step: {type: 'step-after'} and step stays step.
            if (StepType.HasValue) yield return "step: {" + StringProp("type", StepType.ToString().Replace("after", "-after").Replace("before", "-before")) + "}";
        }

        public enum StepTypes { step, stepafter, stepbefore }
    }
}
