namespace ALBELOR.MUI.Form;

/// <summary>
/// A form that is also the list of its items.
/// </summary>
public interface IFormItemList<T> : IEnumerable<T>
{
}
