using System.Collections;
using System.Diagnostics.CodeAnalysis;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Form;

/// <summary>
/// An immutable list of <see cref="Form"/>s and <see cref="BaseEditField"/>s that correctly track changes and errors in the list.
/// Use <see cref="List{T}.ToArray"/> as parameter to <paramref name="getItems"/>.
/// </summary>
public abstract class FormItemList<T> : Form, IFormItemList<T>
{
	private readonly Func<IEnumerable<T>> GetItems;
	private T[] OriginalOrder;
	private List<T> List;
	private readonly FormStateChecker ListOrderTracker;

    /// <summary>
    /// A collection of event handlers that we have given to every "item" in the list. Good for re-applying them,
    /// so that <see cref="Changed"/> events happen even if you modify the children directly.
    /// </summary>
    protected readonly List<EventHandler> ChangedEventHandlers = new();

    public IEnumerable<T> Items => List;

	public FormItemList(Func<IEnumerable<T>> getItems) : base(false)
	{
		GetItems = getItems;

		InitArrays();

		// The order counts as changed whenever the current list differs from the snapshot,
		// including added or removed items.
		ListOrderTracker = new(() => !OriginalOrder.SequenceEqual(List));
	}

	[MemberNotNull(nameof(OriginalOrder), nameof(List))]
	private void InitArrays()
	{
		// A null result from getItems yields an empty list instead of throwing.
		this.OriginalOrder = GetItems()?.ToArray() ?? [];
		this.List = new(OriginalOrder);
	}

	protected override void OnReset()
	{
		// Reset restores the snapshot by calling getItems again, so the delegate must return the
		// original items. The base reset reached only the items listed before, so restored items are
		// reset here and get the handlers back, and items no longer listed lose them.
		var before = List.ToArray();
		InitArrays();
		lock (ChangedEventHandlers)
		{
			foreach (var item in before.Except(List))
			{
				foreach (var handler in ChangedEventHandlers)
				{
					RemoveChangedHandler(item, handler);
				}
			}

			foreach (var item in List.Except(before))
			{
				ResetItem(item);
				foreach (var handler in ChangedEventHandlers)
				{
					AddChangedHandler(item, handler);
				}
			}
		}
	}

	protected abstract void AddChangedHandler(T item, EventHandler handler);
	protected abstract void RemoveChangedHandler(T item, EventHandler handler);
	protected abstract void ResetItem(T item);

	#region Item list manipulation
	public void Add(T newItem)
	{
		List.Add(newItem);
		// Handlers registered through Changed are re-applied so the new item's changes raise
		// Changed too.
		lock (ChangedEventHandlers)
		{
			foreach (var handler in ChangedEventHandlers)
			{
				AddChangedHandler(newItem, handler);
			}
		}

		OnItemAdded(new(newItem));
		OnChanged();
	}

	public void Remove(T item)
	{
		// Handlers are detached and ItemRemoved fires even when the item was not in the list.
		List.Remove(item);
		lock (ChangedEventHandlers)
		{
			foreach (var handler in ChangedEventHandlers)
			{
				RemoveChangedHandler(item, handler);
			}
		}

		OnItemRemoved(new(item));
		OnChanged();
	}

	public void Clear()
	{
		T[] allItems;
		lock (ChangedEventHandlers)
		{
			// Items are copied before clearing so handlers can be detached and events raised per
			// item afterwards.
			allItems = List.ToArray();

			List.Clear();

			foreach (T item in allItems)
			{
				foreach (var handler in ChangedEventHandlers)
				{
					RemoveChangedHandler(item, handler);
				}
			}
		}

		foreach (var item in allItems)
		{
			OnItemRemoved(new(item));
		}
		OnChanged();
	}

	public int Count => List.Count;
	public T this[int index] => List[index];

	public VNode RenderUpDownHorizontal(T item) => DOM.Row(
		List.Count >= 3 ? BasicStyles.W6C : null,
		RenderUpButton(item),
		RenderDownButton(item));

	public VNode RenderUpDownVertical(T item) => DOM.Col(
		RenderUpButton(item),
		RenderDownButton(item));

	private VNode? RenderUpButton(T item)
	{
		int currentIndex = List.IndexOf(item);
		// Null items and the first item get no up button; an item not in the list has index -1 and
		// still gets one.
		if (item is null || currentIndex == 0)
			return null;
		
		return DOM.Button("▲", DOM.ButtonType.OutlinePrimary, () => Move(currentIndex - 1, item), true);
	}

	private VNode? RenderDownButton(T item) 
	{
		int currentIndex = List.IndexOf(item);
		if (item is null || currentIndex == List.Count - 1)
			return null;
		
		return DOM.Button("▼", DOM.ButtonType.OutlinePrimary, () => Move(currentIndex + 1, item), true);
	}

	public void Move(int newIndex, T item)
	{
		// Insert only happens when the item was found; the events are raised either way.
		if (List.Remove(item))
		{
			List.Insert(newIndex, item);
		}

		OnItemOrderChanged(new(newIndex, item));
		OnChanged();
	}

	#region Enumerator
	public IEnumerator<T> GetEnumerator() => List.GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator() => List.GetEnumerator();

	#endregion
	#endregion

	#region Event handling
	public event ItemAddedEventHandler<T>? ItemAdded;
	public event ItemRemovedEventHandler<T>? ItemRemoved;
	public event ItemOrderChangedEventHandler<T>? ItemOrderChanged;

	protected void OnItemAdded(ItemAddedEventArgs<T> e) => ItemAdded?.Invoke(this, e);
	protected void OnItemRemoved(ItemRemovedEventArgs<T> e) => ItemRemoved?.Invoke(this, e);
	protected void OnItemOrderChanged(ItemMovedEventArgs<T> e) => ItemOrderChanged?.Invoke(this, e);

	public override event EventHandler? Changed
	{
		add
		{
			lock (ChangedEventHandlers)
			{
				// The base attaches the handler to the items present now, as its fields or sub-forms;
				// items added later get it through ChangedEventHandlers in Add.
				base.Changed += value;
				ChangedEventHandlers.Add(value);
			}
		}
		remove
		{
			lock (ChangedEventHandlers)
			{
				base.Changed -= value;
				ChangedEventHandlers.Remove(value);
			}
		}
	}
	#endregion
}
