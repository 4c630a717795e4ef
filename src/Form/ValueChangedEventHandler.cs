/*
 * Callback signatures for edit-field value changes, in untyped and typed forms.
 */
namespace ALBELOR.MUI.Form
{
    public delegate void ValueChangedEventHandler(BaseEditField sender, System.EventArgs e);
    public delegate void ValueChangedEventHandler<T>(BaseEditField<T> sender, ValueChangedEventArgs<T> e);
}
