using System.ComponentModel;
using System.Globalization;

namespace ALBELOR.MUI.Form;

/// <summary>
/// Common base of all edit fields: change and error state, and the event a form listens to.
/// </summary>
public abstract class BaseEditField
{
	/// <summary>
	/// Errors are only reported while this is set; a form sets it, and so does user input into
	/// the field.
	/// </summary>
	public bool ShowErrors { get; set; }

	public abstract bool HasChanged { get; }
	public abstract bool IsErroneous { get; }
	public abstract string? ErrorText { get; }
	public abstract void Reset();

	public event EventHandler? ValueChanged;

	protected void OnValueChanged() => ValueChanged?.Invoke(this, EventArgs.Empty);
}

/// <summary>
/// An edit field holding a value of type T next to its original, which <see cref="Reset"/>
/// restores.
/// </summary>
public abstract class BaseEditField<T> : BaseEditField
{
	private T _Value;
	private readonly Func<T, ErroneousState>? GetErroneousState;

	protected Func<T> GetOriginal { get; }
	protected Func<string, T>? GetValueFromString { get; set; }

	protected BaseEditField(Func<T>? getOriginal = null, Func<string, T>? getValueFromString = null, Func<T, ErroneousState>? getErroneousState = null)
	{
		GetOriginal = getOriginal ?? (() => default!);
		GetValueFromString = getValueFromString;
		GetErroneousState = getErroneousState;
		_Value = GetOriginal();
	}

	/// <summary>
	/// Setting a different value shows the field's errors and raises ValueChanged.
	/// </summary>
	public T Value
	{
		get => _Value;
		set
		{
			ShowErrors = true;
			if (EqualityComparer<T>.Default.Equals(_Value, value))
				return;

			_Value = value;
			OnValueChanged();
		}
	}

	protected virtual string? ValueString => Value?.ToString();
	protected virtual string? OriginalString => GetOriginal()?.ToString();

	/// <summary>
	/// Takes typed text. Without GetValueFromString the text is converted in the current culture;
	/// text that cannot be read as T leaves the value as it was.
	/// </summary>
	protected virtual void Apply(string? s)
	{
		try
		{
			Value = GetValueFromString != null ? GetValueFromString(s!) : ConvertFromString(s);
		}
		catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException or NotSupportedException)
		{
			ShowErrors = true;
		}
	}

	private static T ConvertFromString(string? s)
	{
		var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
		if (string.IsNullOrEmpty(s) && (!typeof(T).IsValueType || type != typeof(T)))
			return default!;
		if (typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
			return (T)Convert.ChangeType(s!, type, CultureInfo.CurrentCulture);
		return (T)TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, s!)!;
	}

	public override bool HasChanged => ValueString != OriginalString;

	public override bool IsErroneous => ShowErrors && GetErroneousState?.Invoke(Value).IsErroneous is true;

	public override string? ErrorText => IsErroneous ? GetErroneousState!(Value).ErrorText : null;

	public override void Reset()
	{
		_Value = GetOriginal();
		OnValueChanged();
	}
}
