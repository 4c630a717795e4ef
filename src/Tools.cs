/*
 * Collects sequence extension helpers, a weekday offset calculation and MIME content creation from
 * a file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;

using DayOfWeek = System.DayOfWeek;

using ALBELOR.UI;
using Newtonsoft.Json.Linq;
using System.Collections;

namespace ALBELOR.MUI;

public static class Tools
{
    /// <summary>
    /// Groups items by index / batchSize, so five items with size 2 give [a,b], [c,d], [e];
    /// evaluation is deferred, so a batchSize of zero throws DivideByZeroException only when
    /// enumerated.
    /// </summary>
    public static IEnumerable<IEnumerable<T>> Batchify<T>(this IEnumerable<T> collection, int batchSize)
    {
        return
            from x in collection.Select((item, index) => new { item, index })
            group x by x.index / batchSize into g
            select g.Select(x => x.item);
    }
    public static IEnumerable<T> Yield<T>(this T item) { yield return item; }
    public static IEnumerable<(T item, int index)> WithIndex<T>(this IEnumerable<T> collection) => collection.Select((item, index) => (item, index));

    public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> collection) where T : class => collection.Where(t => t != null)!;

    /// <summary>
    /// This overload takes Nullable&lt;T&gt;, so its parameter type differs from the class overload
    /// and both can coexist.
    /// </summary>
    public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> collection) where T : struct => collection.Where(t => t.HasValue).Select(t => t!.Value);

    public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T>? collection) => collection ?? Enumerable.Empty<T>();
    public static T[] EmptyIfNull<T>(this T[]? collection) => collection ?? [];

    public static (int firstDayIndex, int daysInWeek) GetDayIndexInWeek(DayOfWeek day, DayOfWeek firstDayInWeek)
    {
        var daysInWeek = 7;
        // Adding 7 before the modulo keeps the result non-negative: Sunday with a Monday start
        // gives (0 - 1 + 7) % 7 = 6.
        return (((int)day - (int)firstDayInWeek + daysInWeek) % daysInWeek, daysInWeek);
    }

    public static Net.IMimeContent GetMimeContent(string filename, byte[] bytes)
    {
        // Lowercasing uses the current culture; "My File.PDF" becomes "my_file.pdf".
        filename = filename.ToLower().Replace(' ', '_');
        return new Net.MimeContent(bytes, filename);
    }
}
