/*
 * Two ways a form counts its changes: by counting edit fields whose HasChanged is set, or by
 * comparing the JSON of the original and current objects.
 */
using Newtonsoft.Json;

namespace ALBELOR.MUI.Form;

internal interface IChangesCountStrategy
{
    int NumberOfChanges { get; }
    bool HasChanges { get; }
}

internal class DefaultChangesCountStrategy(Func<IEnumerable<BaseEditField>> GetFields) : IChangesCountStrategy
{
    public int NumberOfChanges => GetFields().Count(f => f.HasChanged);
    public bool HasChanges => GetFields().Any(f => f.HasChanged);
}

internal class SerializedChangesCountStrategy<T>(Func<T> GetOriginal, Func<T> GetCurrent) : IChangesCountStrategy
{
    /// <summary>
    /// JSON comparison only tells equal from unequal, so the count is 0 or 1.
    /// </summary>
    public int NumberOfChanges => HasChanges ? 1 : 0;
    public bool HasChanges
    {
        get
        {
            var a = JsonConvert.SerializeObject(GetOriginal());
            var b = JsonConvert.SerializeObject(GetCurrent());

            return a != b;
        }
    }
}
