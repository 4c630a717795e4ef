using System;
using System.Collections.Generic;
using System.Linq;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Components
{
	public class PagerComponent<T>
	{
		private int CurrentPageIndex;
		private int PageCount;
		private int StartPageIndex;
		private int EndPageIndex;
		private int CurrentPageStartItemIndex;
		private int CurrentPageEndItemIndex;

		private bool CanGoForward => CurrentPageIndex < PageCount - 1;
		private bool CanGoBackward => CurrentPageIndex > 0;

		/// <summary>
		/// Clamps the current page and computes the visible window of at most five page buttons
		/// plus the item range shown in the text.
		/// </summary>
		private void UpdateState(int itemCount, int pageSize)
		{
			int maxDisplayItemCount = 5;

			// Compute basic metrics.
			PageCount = (int)Math.Ceiling((decimal)itemCount / pageSize);
			// Keeps the index valid after the item count shrinks. With zero items PageCount is 0
			// and this yields -1; RenderPager returns early in that case.
			CurrentPageIndex = Math.Min(PageCount - 1, Math.Max(0, CurrentPageIndex));

			if (PageCount <= maxDisplayItemCount)
			{
				// No need to craft splitted pager because we can display all pages.
				StartPageIndex = 0;
				EndPageIndex = PageCount - 1;
			}
			else
			{
				// We display 5 pages at any time, centering the active page, when we can.

				int minimumMarginBeforePage = (int)Math.Floor((decimal)maxDisplayItemCount / 2);
				// For five buttons: two before and two after the active page.
				int minimumMarginAfterPage = (int)Math.Ceiling((decimal)maxDisplayItemCount / 2) - 1;

				if (CurrentPageIndex < minimumMarginBeforePage)
				{
					// Start page is too soon, we pack pages at the beginning.
					StartPageIndex = 0;
					EndPageIndex = maxDisplayItemCount - 1;
				}
				else if (CurrentPageIndex + minimumMarginAfterPage >= PageCount)
				{
					// There won't be enough pages after the active page, so we pack pages at the end.
					StartPageIndex = PageCount - maxDisplayItemCount;
					EndPageIndex = PageCount - 1;
				}
				else
				{
					// There are enough pages both before and after the active page, so we center it.
					StartPageIndex = CurrentPageIndex - minimumMarginBeforePage;
					EndPageIndex = CurrentPageIndex + minimumMarginAfterPage;
				}
			}

			CurrentPageStartItemIndex = CurrentPageIndex * pageSize;
			// The last page may be partial: 23 items, page size 10, index 2 gives items 20..22.
			CurrentPageEndItemIndex = Math.Min(CurrentPageStartItemIndex + pageSize - 1, itemCount - 1);
		}

		/// <summary>
		/// itemCount is passed separately and must match collection's length; it drives the counts
		/// and text, while collection supplies the rows.
		/// </summary>
		public static VNode? Use(IEnumerable<T> collection, int itemCount, int pageSize, Func<T, VNode?> renderRow, string key = "key")
		{
			return new ComponentNode<PagerComponent<T>>(state =>
			{
				state.UpdateState(itemCount, pageSize);
				return DOM.Div(Styles.PaginationContainer,
					DOM.Div(collection.Skip(state.CurrentPageIndex * pageSize).Take(pageSize).Select(item => renderRow(item))),
					DOM.Div(Styles.PaginationBar,
						RenderPagerText(state, itemCount),
						RenderPager(state, itemCount)));
			}, key);
		}

		private static VNode? RenderPagerText(PagerComponent<T> state, int itemCount)
		{
			return DOM.Div(Styles.PagerText,
				DOM.Div(Styles.PageItem & Styles.NoClick, DOM.Text(itemCount > 0
						? string.Format(ALBELOR.MUI.T.PaginationPageInfo_EntriesCount.ToString() ?? "{0}-{1} / {2}",
							state.CurrentPageStartItemIndex + 1,
							state.CurrentPageEndItemIndex + 1,
							itemCount)
						: ALBELOR.MUI.T.PaginationPageInfo_NoEntries,
					Styles.PageLink & Styles.Active)));
		}
		
		private static VNode? RenderPager(PagerComponent<T> state, int itemCount)
		{
			// no entries, we don't want to show a pager
			if (itemCount < 1)
			{
				return null;
			}

			// Used for all four arrow buttons; when the move is not allowed it gets no click
			// handler, not just the disabled style.
			VNode RenderArrow(string icon, int targetPageIndex, bool canGo)
			{
				return DOM.Div(Styles.PageItem & (canGo ? null : Styles.Disabled), canGo ? () => state.CurrentPageIndex = targetPageIndex : null,
					DOM.Icon(icon, null, Styles.ArrowStyle, false));
			}

			VNode RenderButton(int pageIndex)
			{
				return DOM.Div(Styles.PageItem & (pageIndex == state.CurrentPageIndex ? Styles.Active : null) & Styles.TextAlignCenter,
						pageIndex == state.CurrentPageIndex ? null : () => state.CurrentPageIndex = pageIndex,
						ALBELOR.UI.React.DOM.FlowText($"{pageIndex + 1}", Styles.PaginationFlowText));
			}

			return DOM.Div(Styles.Pager,
				RenderArrow("fas fa-angle-double-left", 0, state.CanGoBackward),
				RenderArrow("fas fa-angle-left", state.CurrentPageIndex - 1, state.CanGoBackward),
				DOM.Fragment(Enumerable.Range(state.StartPageIndex, state.EndPageIndex - state.StartPageIndex + 1).Select(RenderButton).ToArray()),
				RenderArrow("fas fa-angle-right", state.CurrentPageIndex + 1, state.CanGoForward),
				RenderArrow("fas fa-angle-double-right", state.PageCount - 1, state.CanGoForward));
		}
	}
}
