/*
 * Callback signatures for item additions, removals and reorderings in a FormItemList. Each
 * receives the list and typed event data.
 */
namespace ALBELOR.MUI.Form
{
    public delegate void ItemAddedEventHandler<T>(FormItemList<T> sender, ItemAddedEventArgs<T> e);
    public delegate void ItemRemovedEventHandler<T>(FormItemList<T> sender, ItemRemovedEventArgs<T> e);
    public delegate void ItemOrderChangedEventHandler<T>(FormItemList<T> sender, ItemMovedEventArgs<T> e);
}
