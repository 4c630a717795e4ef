using System;
using ALBELOR.MUI.Components;
using ALBELOR.UI.React;
using ALBELOR.Units;

namespace ALBELOR.MUI.Form
{
    /// <summary>
    /// The UnitEditField class represents an edit field for a unit measurement.
    /// </summary>
    /// <typeparam name="T">The type of the unit measurement.</typeparam>
    /// <typeparam name="TUnit">The type of the unit.</typeparam>
    public abstract class UnitEditField<T, TUnit> : BaseEditField<T>
        where T : struct, IMeasurement<T, TUnit> where TUnit : struct, Enum, IConvertible
    {
        /// <summary>
        /// Parses the input string into a value of type T based on the given unit.
        /// </summary>
        /// <param name="input">The input string to be parsed.</param>
        /// <param name="unit">The unit used for parsing.</param>
        /// <returns>The parsed value of type T.</returns>
        protected abstract T Parse(string input, TUnit unit);
        /// <summary>
        /// Retrieves the localized string representation of the given unit.
        /// </summary>
        /// <param name="unit">The unit for which to retrieve the localization.</param>
        /// <returns>The localized string representation of the unit.</returns>
        protected abstract string UnitLocalization(TUnit unit);

        
        /// <summary>
        /// The display unit of the editfield, so not always the value's unit.
        /// </summary>
        public EditField<TUnit> DisplayUnit { get; }

        /// <summary>
        /// Represents an edit field for a unit.
        /// </summary>
        /// <param name="getOriginal">A function that returns the original value.</param>
        /// <param name="defaultUnit">The default unit value.</param>
        /// <param name="getErroneousState">A function that returns the erroneous state of the value.</param>
        /// <remarks>
        /// This constructor initializes a new instance of the <see cref="UnitEditField{T, TUnit}"/> class.
        /// </remarks>
        public UnitEditField(Func<T>? getOriginal, TUnit defaultUnit, Func<T, ErroneousState>? getErroneousState = null) : base(getOriginal, null, getErroneousState)
        {
            // The default unit is captured in the closure, so DisplayUnit starts at it and resets
            // to it, while the value itself is stored independent of any display unit.
            DisplayUnit = new EditField<TUnit>(() => defaultUnit, null);
            // Parsing reads DisplayUnit when the text arrives, so typed digits are read in
            // whichever unit is selected at that moment and not in the unit the value was created
            // with.
            GetValueFromString = s => Parse(s, DisplayUnit!.Value);
        }

        /// <summary>
        /// Renders the unit edit field.
        /// </summary>
        /// <param name="label">The label for the edit field.</param>
        /// <param name="style">The style for the edit field.</param>
        /// <returns>The rendered unit edit field.</returns>
        public VNode Render(string label, Style? style = null) =>
            DOM.Div(
                DOM.Row(
                    DOM.InputField(label, Value.ToString(DisplayUnit!.Value), Apply, style, ErrorText),
                    DOM.EnumPicker(DisplayUnit, UnitLocalization, null, PopperComponent.Placement.BottomStart)
                )
            );

        /// <summary>
        /// Renders the unit edit field without the unit.
        /// </summary>
        /// <param name="label">The label for the edit field.</param>
        /// <param name="style">The optional style for the edit field.</param>
        /// <returns>The rendered edit field without the unit.</returns>
        public VNode RenderWithoutUnit(string label, Style? style = null) =>
            DOM.Div(
                DOM.InputField(label, Value.ToString(DisplayUnit!.Value), Apply, style, ErrorText)
            );
    }

     
    /// <summary>
    /// Represents an edit field for an altitude value.
    /// </summary>
    public class AltitudeEditField : UnitEditField<Altitude, AltitudeUnit>
    {
        /// <summary>
        /// Represents an edit field for an altitude value.
        /// </summary>
        public AltitudeEditField(Func<Altitude>? getOriginal, AltitudeUnit defaultUnit, Func<Altitude, ErroneousState>? getErroneousState = null) : base(getOriginal, defaultUnit, getErroneousState)
        { }

        /// <summary>
        /// Parses an input string into an Altitude object using the specified unit.
        /// </summary>
        /// <param name="input">The input string representing an altitude value.</param>
        /// <param name="unit">The altitude unit to use for parsing.</param>
        /// <returns>An Altitude object representing the parsed altitude value.</returns>
        protected override Altitude Parse(string input, AltitudeUnit unit) => Altitude.Parse(input, unit);

        /// <summary>
        /// Returns the localized string representation of the specified AltitudeUnit.
        /// </summary>
        /// <param name="unit">The AltitudeUnit to be localized.</param>
        /// <returns>The localized string representation of the AltitudeUnit.</returns>
        protected override string UnitLocalization(AltitudeUnit unit) => UnitTranslations.T(unit);
    }

    /// <summary>
    /// Represents a weight edit field.
    /// </summary>
    public class WeightEditField : UnitEditField<Weight, WeightUnit>
    {
        /// <summary>
        /// Represents a weight edit field.
        /// </summary>
        public WeightEditField(Func<Weight>? getOriginal, WeightUnit defaultUnit, Func<Weight, ErroneousState>? getErroneousState = null) : base(getOriginal, defaultUnit, getErroneousState)
        { }

        /// <summary>
        /// Parses the input string into a Weight object based on the specified weight unit.
        /// </summary>
        /// <param name="input">The input string representing the weight.</param>
        /// <param name="unit">The weight unit to parse the input with.</param>
        /// <returns>A Weight object representing the parsed weight.</returns>
        protected override Weight Parse(string input, WeightUnit unit) => Weight.Parse(input, unit);

        /// <summary>
        /// Returns the localized string representation of a weight unit.
        /// </summary>
        /// <param name="unit">The weight unit to localize.</param>
        /// <returns>The localized string representation of the weight unit.</returns>
        protected override string UnitLocalization(WeightUnit unit) => UnitTranslations.T(unit);
    }

    /// <summary>
    /// Represents an edit field for entering a height measurement.
    /// </summary>
    public class HeightEditField : UnitEditField<Height, HeightUnit>
    {
        /// <summary>
        /// Represents an edit field for height measurement.
        /// </summary>
        public HeightEditField(Func<Height>? getOriginal, HeightUnit defaultUnit, Func<Height, ErroneousState>? getErroneousState = null) : base(getOriginal, defaultUnit, getErroneousState)
        { }

        /// <summary>
        /// Parses the input string and converts it to a Height object based on the specified unit.
        /// </summary>
        /// <param name="input">The input string to be parsed.</param>
        /// <param name="unit">The unit of measurement for the height.</param>
        /// <returns>A Height object representing the parsed height value.</returns>
        protected override Height Parse(string input, HeightUnit unit) => Height.Parse(input, unit);

        /// <summary>
        /// Returns the localized string representation of the given height unit.
        /// </summary>
        /// <param name="unit">The height unit to localize.</param>
        /// <returns>The localized string representation of the height unit.</returns>
        protected override string UnitLocalization(HeightUnit unit) => UnitTranslations.T(unit);
    }
}
