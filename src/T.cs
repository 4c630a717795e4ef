/*
 * Gives the library's user-facing texts as static properties, and two methods format a translated
 * pattern with an argument. Each property read calls InternationalString.T again with the English
 * message as its key, so nothing is cached.
 */
using ALBELOR.Sys;

namespace ALBELOR.MUI;

/// <summary>
/// The library's texts, translated through <see cref="InternationalString.T"/>.
/// </summary>
public static class T
{
    public static InternationalString Add => InternationalString.T("Add");
    public static InternationalString Apply => InternationalString.T("Apply");
    public static InternationalString Cancel => InternationalString.T("Cancel");
    public static InternationalString Clear => InternationalString.T("Clear");
    public static InternationalString Close => InternationalString.T("Close");
    public static InternationalString Create => InternationalString.T("Create");
    /// <summary>
    /// DateInFuture's text asks for a date not in the past, and DateInPast's asks for one not in
    /// the future.
    /// </summary>
    public static InternationalString DateInFuture => InternationalString.T("The date must not be in the past");
    public static InternationalString DateInPast => InternationalString.T("The date must not be in the future");
    public static InternationalString Delete => InternationalString.T("Delete");
    public static InternationalString DeleteConfirmation => InternationalString.T("Do you really want to delete this entry?");
    public static InternationalString DeletionReason => InternationalString.T("Reason for the deletion");
    public static InternationalString Disable => InternationalString.T("Disable");
    public static InternationalString Edit => InternationalString.T("Edit");
    public static InternationalString Enable => InternationalString.T("Enable");
    public static InternationalString InvalidEmail => InternationalString.T("Invalid e-mail address");
    public static InternationalString NoData => InternationalString.T("No data");
    public static InternationalString NoLower1Number => InternationalString.T("The number must be at least 1");
    public static InternationalString NoLowerOrEqual0Number => InternationalString.T("The number must be greater than 0");
    public static InternationalString NoNegativeNumber => InternationalString.T("The number must not be negative");
    public static InternationalString NoWhiteSpaceString => InternationalString.T("The text must not be empty");
    public static InternationalString NoZeroOrNegativeTimeSpan => InternationalString.T("The duration must be greater than 0");
    public static InternationalString None => InternationalString.T("None");
    /// <summary>
    /// Holds three placeholders for string.Format; with 1, 10 and 42 the key reads 1-10 / 42.
    /// </summary>
    public static InternationalString PaginationPageInfo_EntriesCount => InternationalString.T("{0}-{1} / {2}");
    public static InternationalString PaginationPageInfo_NoEntries => InternationalString.T("No entries");
    public static InternationalString ReverseDeletion => InternationalString.T("Reverse deletion");
    public static InternationalString Search => InternationalString.T("Search");
    public static InternationalString SelectAll => InternationalString.T("Select all");
    public static InternationalString ShowDeleted => InternationalString.T("Show deleted");

    /// <summary>
    /// The pattern is translated and turned into text first, and the argument is then inserted
    /// untranslated. The string result becomes an InternationalString through an implicit
    /// conversion. While the pattern stays as its key, Edit2("Price") gives Edit Price and
    /// NotMoreThanXCharacters(50) gives Not more than 50 characters. A translation with a malformed
    /// placeholder makes string.Format throw FormatException.
    /// </summary>
    public static InternationalString Edit2(string name) => string.Format(InternationalString.T("Edit {0}").ToString(), name);
    public static InternationalString NotMoreThanXCharacters(int max) => string.Format(InternationalString.T("Not more than {0} characters").ToString(), max);
}
