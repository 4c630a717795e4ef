
namespace ALBELOR.MUI.Form;

/// <summary>
/// An immutable list of <see cref="Form"/>s that correctly track changes and errors in the list.
/// </summary>
/// <inheritdoc cref="FormItemList{T}"/>
public sealed class FormList<T>(Func<IEnumerable<T>> getItems) : FormItemList<T>(getItems)
    where T : IForm
{
    /// <summary>
    /// The cast relies on T being IForm; items are treated as sub-forms for counts and errors.
    /// </summary>
    protected override IEnumerable<IForm> AdditionalForms => base.AdditionalForms.Concat((IEnumerable<IForm>)Items);

    protected override void AddChangedHandler(T item, EventHandler handler) => item.Changed += handler;
    protected override void RemoveChangedHandler(T item, EventHandler handler) => item.Changed -= handler;
    protected override void ResetItem(T item) => item.Reset();
}
