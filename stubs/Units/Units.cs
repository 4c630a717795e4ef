// Stand-in for the framework's ALBELOR.Units measurements. Conversions are handed on to UnitsNet.
using System.Globalization;
using UnitsNet;
using UnitsNet.Units;

namespace ALBELOR.Units;

public interface IMeasurement<TSelf, TUnit>
{
    string ToString(TUnit unit);
}

public enum AltitudeUnit { Meter, Foot }
public enum WeightUnit { Kilogram, Pound }
public enum HeightUnit { Centimeter, Meter, Inch }

public readonly struct Altitude(Length length) : IMeasurement<Altitude, AltitudeUnit>
{
    private readonly Length Length = length;

    public static Altitude Parse(string input, AltitudeUnit unit)
        => new(Length.From(double.Parse(input, CultureInfo.InvariantCulture), unit == AltitudeUnit.Foot ? LengthUnit.Foot : LengthUnit.Meter));

    public string ToString(AltitudeUnit unit)
        => Measurements.Format(Length.As(unit == AltitudeUnit.Foot ? LengthUnit.Foot : LengthUnit.Meter));

    public override string ToString() => ToString(AltitudeUnit.Meter);
}

public readonly struct Height(Length length) : IMeasurement<Height, HeightUnit>
{
    private readonly Length Length = length;

    private static LengthUnit ToLengthUnit(HeightUnit unit) => unit switch
    {
        HeightUnit.Centimeter => LengthUnit.Centimeter,
        HeightUnit.Inch => LengthUnit.Inch,
        _ => LengthUnit.Meter
    };

    public static Height Parse(string input, HeightUnit unit)
        => new(Length.From(double.Parse(input, CultureInfo.InvariantCulture), ToLengthUnit(unit)));

    public string ToString(HeightUnit unit) => Measurements.Format(Length.As(ToLengthUnit(unit)));

    public override string ToString() => ToString(HeightUnit.Meter);
}

public readonly struct Weight(Mass mass) : IMeasurement<Weight, WeightUnit>
{
    private readonly Mass Mass = mass;

    public static Weight Parse(string input, WeightUnit unit)
        => new(Mass.From(double.Parse(input, CultureInfo.InvariantCulture), unit == WeightUnit.Pound ? MassUnit.Pound : MassUnit.Kilogram));

    public string ToString(WeightUnit unit)
        => Measurements.Format(Mass.As(unit == WeightUnit.Pound ? MassUnit.Pound : MassUnit.Kilogram));

    public override string ToString() => ToString(WeightUnit.Kilogram);
}

internal static class Measurements
{
    /// <summary>At most two decimals, with the invariant decimal point.</summary>
    public static string Format(double value) => Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
}

public static class UnitTranslations
{
    public static string T(AltitudeUnit unit) => unit == AltitudeUnit.Foot ? "ft" : "m";
    public static string T(WeightUnit unit) => unit == WeightUnit.Pound ? "lb" : "kg";
    public static string T(HeightUnit unit) => unit switch { HeightUnit.Centimeter => "cm", HeightUnit.Inch => "in", _ => "m" };
}
