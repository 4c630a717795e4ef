
namespace ALBELOR.MUI.Form;

/// <summary>
/// An immutable list of <see cref="EditField{T}"/>s that correctly track changes and errors in the list.
/// </summary>
/// <inheritdoc cref="FormItemList{T}"/>
public sealed class EditFieldList<T> : FormItemList<T>
    where T : BaseEditField
{
    public EditFieldList(Func<IEnumerable<T>> getItems) : base(getItems)
    {
    }

    /// <summary>
    /// List items count as fields, so their changes and errors add to this list's totals.
    /// </summary>
    protected override IEnumerable<BaseEditField> Fields => base.Fields.Concat(Items);

    protected override void AddChangedHandler(T item, EventHandler handler) => item.ValueChanged += handler;
    protected override void RemoveChangedHandler(T item, EventHandler handler) => item.ValueChanged -= handler;
    protected override void ResetItem(T item) => item.Reset();
}
