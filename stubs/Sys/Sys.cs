// Stand-in for the framework's ALBELOR.Sys helpers (time, resources, files, languages, strings,
// dates). Written from the library's call sites.
using System.Globalization;
using System.Reflection;

namespace ALBELOR.Sys;

public static class Time
{
    public static DateTimeOffset Now => DateTimeOffset.Now;
    public static DateOnly Today => DateOnly.FromDateTime(DateTime.Today);
}

public static class IO
{
    /// <summary>The manifest resource of that exact name, or whose name ends in "." + name; null when absent.</summary>
    public static string? GetResourceString(Assembly assembly, string name)
    {
        var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(n => n == name)
            ?? assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + name));
        if (resourceName == null)
            return null;
        using var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName)!);
        return reader.ReadToEnd();
    }
}

public static class FileTools
{
    public static string MakePathEndOnSeparator(string path)
        => path.EndsWith(Path.DirectorySeparatorChar) ? path : path + Path.DirectorySeparatorChar;
}

public static class StringExtensions
{
    public static bool IsNotBlank(this string? s) => !string.IsNullOrWhiteSpace(s);
}

public enum Languages { EN, DE, FR, IT, ES }

public class LanguageSource(params Languages[] spokenLanguages)
{
    public Languages[] GetSpokenLanguages() => spokenLanguages;
}

/// <summary>A text to be shown in the user's language; this stand-in shows it as given.</summary>
public class InternationalString(string text)
{
    public static InternationalString T(string text) => new(text);

    public static implicit operator InternationalString(string text) => new(text);
    public static implicit operator string(InternationalString? text) => text?.ToString()!;

    public override string ToString() => text;
}

/// <summary>One text per language; SetValue gives a new instance.</summary>
public class LocalizableString
{
    public Dictionary<Languages, string> Values { get; init; } = new();

    public string? GetValue(Languages language) => Values.GetValueOrDefault(language);

    public LocalizableString SetValue(Languages language, string? value)
    {
        var values = new Dictionary<Languages, string>(Values);
        if (value == null)
            values.Remove(language);
        else
            values[language] = value;
        return new LocalizableString { Values = values };
    }

    public override string? ToString() => GetValue(Languages.EN) ?? Values.Values.FirstOrDefault();
}

/// <summary>A date and time without a time zone.</summary>
public readonly struct LocalDateTime(DateTime value) : IComparable
{
    private readonly DateTime Value = DateTime.SpecifyKind(value, DateTimeKind.Unspecified);

    public static LocalDateTime FromDateTime(DateTime dateTime) => new(dateTime);

    public string ToString(string format) => Value.ToString(format, CultureInfo.InvariantCulture);

    public override string ToString() => ToString("yyyy-MM-dd HH:mm:ss");

    public int CompareTo(object? obj) => obj is LocalDateTime other ? Value.CompareTo(other.Value) : 1;
}

[AttributeUsage(AttributeTargets.Method)]
public class PermutationAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Method)]
public class PermutationGeneratedAttribute : Attribute { }
