/*
 * Renders a sortable table whose columns are BaseColumn subclasses, each drawing its own cells and
 * a header that changes its sort direction when clicked. Use and UsePaginated wrap rendering in a
 * ComponentNode whose TableComponent state keeps the first column array it receives. Later renders
 * of that state therefore reuse the same column objects and their sort state. Each render sorts
 * the collection through GetSortedCollection, which chains OrderBy and ThenBy over every column
 * that has a direction. It then renders the headers and one row per item, either directly or
 * through PagerComponent.
 */
using ALBELOR.UI.React;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ALBELOR.MUI.Components
{
    public class TableComponent<T>
    {
        private BaseColumn[]? Columns;

        public static VNode Use(IEnumerable<T> collection, BaseColumn[] columns, Action<T>? rowOnclick = null)
        {
            return new ComponentNode<TableComponent<T>>(state =>
            {
                // Only the first columns array is stored, and arrays passed on later renders of
                // the same state are ignored. This keeps the Direction and LastClicked values set
                // by header clicks on the objects that sorting reads.
                state.Columns ??= columns;
                return DOM.Div(Styles.Table,
                    RenderColumnHeaders(state),
                    DOM.Fragment(state.GetSortedCollection(collection).Select(item => RenderRow(state, item, rowOnclick)))
            );
            }, null);
        }

        public static VNode UsePaginated(IEnumerable<T> collection, BaseColumn[] columns, int count, int pageSize = 20, Action<T>? rowOnclick = null)
        {
            return new ComponentNode<TableComponent<T>>(state =>
            {
                state.Columns ??= columns;
                return DOM.Div(Styles.Table,
                    RenderColumnHeaders(state),
                    PagerComponent<T>.Use(state.GetSortedCollection(collection), count, pageSize, item => RenderRow(state, item, rowOnclick), "key")
            );
            }, null);
        }

        /// <summary>
        /// The column whose direction was set earliest is the primary key, and later-set columns
        /// break ties. Example: Name is clicked at t1 (Ascending), Age at t2, then Name again at t3
        /// (now Descending). The result is Age ascending, then Name descending, because each click
        /// moves that column's LastClicked to the end.
        /// </summary>
        private IEnumerable<T> GetSortedCollection(IEnumerable<T> sourceCollection)
        {
            var sortedColumns = Columns?.Where(c => c.HasDirection).OrderBy(c => c.LastClicked);
            // This is null only when Columns was never assigned; an empty set of sorted columns
            // falls through to the next check.
            if (sortedColumns == null)
            {
                return sourceCollection;
            }
            var enumerator = sortedColumns.GetEnumerator();
            if (!enumerator.MoveNext())
            {
                return sourceCollection;
            }
            // The first column binds to the IEnumerable overload, which uses OrderBy. The loop
            // then binds to the IOrderedEnumerable overload, so later columns become ThenBy keys
            // instead of restarting the sort.
            var orderedCollection = GetOrderedCollection(sourceCollection, enumerator.Current);
            while (enumerator.MoveNext())
            {
                orderedCollection = GetOrderedCollection(orderedCollection, enumerator.Current);
            }
            return orderedCollection;
        }

        /// <summary>
        /// Keys are typed object, so LINQ compares them with the default object comparer. Each key
        /// must implement IComparable, and keys from one column should share a type, or enumeration
        /// throws. The ordering is deferred and runs when the rows are enumerated.
        /// </summary>
        internal static IOrderedEnumerable<T> GetOrderedCollection(IEnumerable<T> oc, BaseColumn col)
        {
            // None never reaches this switch, because GetSortedCollection passes only columns
            // whose HasDirection is true.
            return col.Direction switch
            {
                BaseColumn.SortDirection.Ascending => oc.OrderBy(e => col.GetSortObject(e)),
                BaseColumn.SortDirection.Descending => oc.OrderByDescending(e => col.GetSortObject(e)),
                _ => throw new NotImplementedException()
            };
        }

        internal static IOrderedEnumerable<T> GetOrderedCollection(IOrderedEnumerable<T> oc, BaseColumn col)
        {
            return col.Direction switch
            {
                BaseColumn.SortDirection.Ascending => oc.ThenBy(e => col.GetSortObject(e)),
                BaseColumn.SortDirection.Descending => oc.ThenByDescending(e => col.GetSortObject(e)),
                _ => throw new NotImplementedException()
            };
        }

        private static VNode RenderColumnHeaders(TableComponent<T> state)
        {
            return DOM.Div(Styles.TableHead, state.Columns?
                .Select(c => c.RenderHeader()));
        }

        private static VNode RenderRow(TableComponent<T> state, T rowItem, Action<T>? onclick)
        {
            // The row handler is always attached and does nothing when rowOnclick is null. Cells
            // follow the order of the stored columns.
            return DOM.Row(Styles.TableRow, () => { onclick?.Invoke(rowItem); },
                state.Columns?
                    .Select(c =>
                        DOM.Div(Styles.TableCell,
                            c.RenderCell(rowItem)
                    ))
            );
        }

        public class RenderedColumn : BaseColumn
        {
            private Func<T, VNode> GetDisplayNode { get; }

            /// <summary>
            /// A sort key is required here, whereas the other column types fall back to their
            /// displayed value.
            /// </summary>
            public RenderedColumn(string title, Func<T, VNode> getDisplayNode, decimal widthInRem, Func<T, object> getSortObject) : base(title, getSortObject, widthInRem)
            {
                GetDisplayNode = getDisplayNode;
            }

            public override VNode RenderCell(T rowItem)
            {
                return DOM.Div(GetDisplayNode(rowItem))
                    .WithCustomStyle($"width: {WidthInRem}rem;");
            }
        }

        public class CheckboxColumn : BaseColumn
        {
            private Func<T, bool> GetDisplayBool { get; }

            /// <summary>
            /// Without a sort key, the displayed bool is used, boxed as object, so Ascending puts
            /// unchecked rows before checked ones.
            /// </summary>
            public CheckboxColumn(string title, Func<T, bool> getDisplayBool, decimal widthInRem, Func<T, object>? getSortObject = null) : base(title, getSortObject ?? (t => getDisplayBool(t)), widthInRem)
            {
                GetDisplayBool = getDisplayBool;
            }

            public override VNode RenderCell(T rowItem)
            {
                return DOM.Div(
                        GetDisplayBool(rowItem) ? DOM.Icon("far fa-check-square") : DOM.Icon("far fa-square")
                    )
                    .WithCustomStyle($"width: {WidthInRem}rem;");
            }
        }

        public class TextColumn : BaseColumn
        {
            private Func<T, string> GetDisplayString { get; }

            /// <summary>
            /// Without a sort key, the displayed string itself is the key and is compared with the
            /// default string comparison.
            /// </summary>
            public TextColumn(string title, Func<T, string> getDisplayString, decimal widthInRem, Func<T, object>? getSortObject = null) : base(title, getSortObject ?? (t => getDisplayString(t)), widthInRem)
            {
                GetDisplayString = getDisplayString;
            }

            public override VNode RenderCell(T rowItem)
            {
                return DOM.Div(
                        DOM.Text(GetDisplayString(rowItem))
                    )
                    .WithCustomStyle($"width: {WidthInRem}rem;");
            }
        }

        public abstract class BaseColumn
        {
            /// <summary>
            /// Writing this public field directly skips the cycle in the Direction setter and
            /// leaves LastClicked unchanged, so sort priority is not updated.
            /// </summary>
            public SortDirection _Direction = SortDirection.None;

            public abstract VNode RenderCell(T rowItem);

            public enum SortDirection
            {
                None, Ascending, Descending
            }
            /// <summary>
            /// Keeps its default value until the Direction setter first runs. Only columns with a
            /// direction are ordered by it, so that default never affects sorting.
            /// </summary>
            public DateTimeOffset LastClicked { get; private set; }
            public SortDirection Direction
            {
                get
                {
                    return _Direction;
                }
                // The assigned value is ignored. Every set advances None to Ascending, Ascending
                // to Descending, and Descending back to None, and stamps LastClicked with the
                // current UTC time.
                set
                {
                    LastClicked = DateTimeOffset.UtcNow;
                    _Direction = _Direction switch
                    {
                        SortDirection.None => SortDirection.Ascending,
                        SortDirection.Ascending => SortDirection.Descending,
                        SortDirection.Descending => SortDirection.None,
                        _ => throw new NotImplementedException(),
                    };
                }
            }
            public bool HasDirection => Direction != SortDirection.None;
            protected string Title { get; }
            public Func<T, object> GetSortObject { get; }
            protected string WidthInRem { get; }

            public BaseColumn(string title, Func<T, object> getSortObject, decimal widthInRem)
            {
                Title = title;
                GetSortObject = getSortObject;
                // Formatted with the invariant culture so the CSS width always uses a dot. For
                // example, 7.5m becomes "7.5" and yields "width: 7.5rem;", even where the current
                // culture writes "7,5".
                WidthInRem = widthInRem.ToString(CultureInfo.InvariantCulture);
            }

            public VNode RenderHeader()
            {
                // Chooses one of three inline SVG markups by the current direction and passes it
                // to DOM.RawCode.
                var directionSVG = Direction switch
                {
                    SortDirection.Descending => ALBELOR.UI.React.DOM.RawCode(@"<svg class=""svg-inline--fa fa-w-10"" aria-hidden=""true"" xmlns=""http://www.w3.org/2000/svg"" viewBox=""0 0 320 512""><g id=""sort-none""><path id=""sort-down"" fill=""currentColor"" d=""M272 288H48.1c-42.6 0-64.2 51.7-33.9 81.9l111.9 112c18.7 18.7 49.1 18.7 67.9 0l112-112c30-30.1 8.7-81.9-34-81.9z""></path><path id=""sort-up"" fill=""currentColor"" d=""M48 224h223.9c42.6 0 64.2-51.7 33.9-81.9l-111.9-112c-18.7-18.7-49.1-18.7-67.9 0l-112 112C-16 172.2 5.3 224 48 224zM160 64l112 112H48L160 64z""></path></g></svg>"),
                    SortDirection.Ascending => ALBELOR.UI.React.DOM.RawCode(@"<svg class=""svg-inline--fa fa-w-10"" aria-hidden=""true"" xmlns=""http://www.w3.org/2000/svg"" viewBox=""0 0 320 512""><g id=""sort-none""><path id=""sort-down"" fill=""currentColor"" d=""M272 288H48.1c-42.6 0-64.2 51.7-33.9 81.9l111.9 112c18.7 18.7 49.1 18.7 67.9 0l112-112c30-30.1 8.7-81.9-34-81.9zM160 448L48 336h224L160 448z""></path><path id=""sort-up"" fill=""currentColor"" d=""M48 224h223.9c42.6 0 64.2-51.7 33.9-81.9l-111.9-112c-18.7-18.7-49.1-18.7-67.9 0l-112 112C-16 172.2 5.3 224 48 224z""></path></g></svg>"),
                    SortDirection.None => ALBELOR.UI.React.DOM.RawCode(@"<svg class=""svg-inline--fa fa-w-10"" aria-hidden=""true"" xmlns=""http://www.w3.org/2000/svg"" viewBox=""0 0 320 512""><g id=""sort-none""><path id=""sort-down"" fill=""currentColor"" d=""M272 288H48.1c-42.6 0-64.2 51.7-33.9 81.9l111.9 112c18.7 18.7 49.1 18.7 67.9 0l112-112c30-30.1 8.7-81.9-34-81.9zM160 448L48 336h224L160 448z""></path><path id=""sort-up"" fill=""currentColor"" d=""M48 224h223.9c42.6 0 64.2-51.7 33.9-81.9l-111.9-112c-18.7-18.7-49.1-18.7-67.9 0l-112 112C-16 172.2 5.3 224 48 224zM160 64l112 112H48L160 64z""></path></g></svg>"),
                    _ => throw new NotImplementedException()
                };

                return DOM.Div(Styles.TableHeaderCell,
                    DOM.Div(Styles.TableHeaderCellContent, () => { Direction = SortDirection.None; },
                        DOM.Div(directionSVG),
                        DOM.Text(Title, Styles.TableHeadText)
                    )
                    .WithCustomStyle($"width: {WidthInRem}rem;")
                );
            }
        }
    }
}
