using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using ALBELOR.Sys;

namespace ALBELOR.MUI.Form;

/// <summary>
/// Specifies in which scenario a model verification failed. <br />
/// For example, <see cref="DateInFuture"/> could indicate that a chosen date must be in the
/// future, but it is not.
/// </summary>
public record ErroneousState
{
	/// <summary>Is the model in an erroneous state?</summary>
	public bool IsErroneous { get; init; }

	/// <summary>The text to show to the user in case <see cref="IsErroneous"/> is <see langword="true"/>.</summary>
	public string? ErrorText { get; init; }

	/// <summary>
	/// Create a verification that is erroneous.
	/// </summary>
	public ErroneousState(bool erroneous) : this(erroneous, null) { }

	public ErroneousState(bool erroneous, string? errorText)
	{
		IsErroneous = erroneous;
		ErrorText = errorText;
	}

	#region Shortcuts
	/// <summary>
	/// A new instance is built on every access, so callers never share one state object.
	/// </summary>
	public static ErroneousState True => new(true);
	public static ErroneousState False => new(false);
	/// <summary>
	/// Zero counts as erroneous as well as negative spans.
	/// </summary>
	public static ErroneousState NotZeroOrNegativeTimeSpan(TimeSpan time)
		=> time <= TimeSpan.Zero ? new(true, T.NoZeroOrNegativeTimeSpan) : new(false);

	/// <summary>
	/// Only checks for an '@'; any non-empty string containing one passes.
	/// </summary>
	public static ErroneousState NoInvalidEmail(string? mail)
		=> string.IsNullOrEmpty(mail) || !mail.Contains('@') ? new(true, T.InvalidEmail) : new(false);

	/// <summary>
	/// Null is treated as erroneous, so a missing value fails even when max is large.
	/// </summary>
	public static ErroneousState NotMoreThanXCharacters(string? s, int max)
		=> s is null || s.Length > max ? new(true, T.NotMoreThanXCharacters(max)) : new(false);

	/// <summary>
	/// Trims before the whitespace check; the string overload would reach the same result without
	/// it.
	/// </summary>
	public static ErroneousState NoWhiteSpaceString(LocalizableString? s)
		=> NoWhiteSpaceString(s?.ToString()?.Trim());
	public static ErroneousState NoWhiteSpaceString(string? s)
		=> string.IsNullOrWhiteSpace(s) ? new(true, T.NoWhiteSpaceString) : new(false);

	/// <summary>
	/// Today itself passes; only dates after today are erroneous.
	/// </summary>
	public static ErroneousState DateInPast(DateOnly date)
		=> 	date > DateOnly.FromDateTime(DateTime.Today) ? new(true, T.DateInPast) : new(false);

	/// <summary>
	/// Today itself passes; only dates before today are erroneous.
	/// </summary>
	public static ErroneousState DateInFuture(DateOnly date)
		=> date < DateOnly.FromDateTime(DateTime.Today) ? new(true, T.DateInFuture) : new(false);


	public static ErroneousState NoNegativeNumber(int s) => NoNegativeNumber(s, 0);
	public static ErroneousState NoNegativeNumber(decimal s) => NoNegativeNumber(s, 0);
	public static ErroneousState NoNegativeNumber(float s) => NoNegativeNumber(s, 0);
	public static ErroneousState NoNegativeNumber(double s) => NoNegativeNumber(s, 0);

	/// <summary>
	/// Each overload passes its own zero so the comparison happens in that number type, e.g. 0m for
	/// decimal.
	/// </summary>
	private static ErroneousState NoNegativeNumber<TNumber>(TNumber number, TNumber zero)
		where TNumber : IComparable<TNumber>
		=> number.CompareTo(zero) < 0 ? new(true, T.NoNegativeNumber) : new(false);


    public static ErroneousState NoLowerOrEqual0Number(int s) => NoLowerOrEqual0Number(s, 0);
    public static ErroneousState NoLowerOrEqual0Number(decimal s) => NoLowerOrEqual0Number(s, 0);
    public static ErroneousState NoLowerOrEqual0Number(float s) => NoLowerOrEqual0Number(s, 0);
    public static ErroneousState NoLowerOrEqual0Number(double s) => NoLowerOrEqual0Number(s, 0);

    /// <summary>
    /// Unlike NoNegativeNumber, exactly zero is erroneous here.
    /// </summary>
    private static ErroneousState NoLowerOrEqual0Number<TNumber>(TNumber number, TNumber zero)
		where TNumber : IComparable<TNumber>
		=> number.CompareTo(zero) <= 0 ? new(true, T.NoLowerOrEqual0Number) : new(false);

    public static ErroneousState NoLower1Number(int s) => NoLower1Number(s, 1);
    public static ErroneousState NoLower1Number(decimal s) => NoLower1Number(s, 1);
    public static ErroneousState NoLower1Number(float s) => NoLower1Number(s, 1);
    public static ErroneousState NoLower1Number(double s) => NoLower1Number(s, 1);

    /// <summary>
    /// Values between 0 and 1, such as 0.5m, are erroneous as well as zero and negatives.
    /// </summary>
    private static ErroneousState NoLower1Number<TNumber>(TNumber number, TNumber one)
        where TNumber : IComparable<TNumber>
        => number.CompareTo(one) < 0 ? new(true, T.NoLower1Number) : new(false);
    #endregion
}

/// <summary>
/// When the value of a control is changed.
/// </summary>
public class ValueChangedEventArgs<T> : EventArgs
{
	public T OldValue { get; set; }
	public T NewValue { get; set; }

	public ValueChangedEventArgs(T oldValue, T newValue)
	{
		OldValue = oldValue;
		NewValue = newValue;
	}
}

/// <summary>
/// When a list item has been added to a FormList or an EditFieldList
/// </summary>
public class ItemAddedEventArgs<T> : EventArgs
{
	public T AddedItem { get; set; }

	public ItemAddedEventArgs(T addedItem)
	{
		AddedItem = addedItem;
	}
}
/// <summary>
/// When a list item has been removed to a FormList or an EditFieldList
/// </summary>
public class ItemRemovedEventArgs<T> : EventArgs
{
	public T RemovedItem { get; set; }

	public ItemRemovedEventArgs(T removedItem)
	{
		RemovedItem = removedItem;
	}
}
/// <summary>
/// When a list item inside of an FormList or an EditFieldList has been moved up or down
/// </summary>
public class ItemMovedEventArgs<T> : EventArgs
{
	public int NewIndex { get; set; }
	public T MovedItem { get; set; }

	public ItemMovedEventArgs(int newIndex, T movedItem)
	{
		NewIndex = newIndex;
		MovedItem = movedItem;
	}
}

/// <summary>
/// The Form class is a common base class for all Forms. It provides basic functionality for
/// change and error counting, registering and verifying sub-forms, setting up fields using reflection, etc.
/// </summary>
public abstract class Form : IForm
{
	private IForm[]? _AdditionalForms;
	private BaseEditField[]? _Fields;

	protected bool HideErrors { get; private set; }

	protected virtual IEnumerable<IForm> AdditionalForms => _AdditionalForms ?? [];
	/// <summary>
	/// Fields are resolved once and cached, so edit fields must be assigned before the first access
	/// and are not picked up if replaced later.
	/// </summary>
	protected virtual IEnumerable<BaseEditField> Fields => _Fields ??= GetFields();

	private readonly object Lock = new();

	internal IChangesCountStrategy ChangesCountStrategy;

	protected Form(bool hideErrorsInitially = false)
	{
		HideErrors = hideErrorsInitially;

		// Fields is read through a lambda so overrides of Fields, as in EditFieldList, are seen on
		// every count.
		ChangesCountStrategy = new DefaultChangesCountStrategy(() => Fields);
	}

	#region Automatic fields

	/// <summary>
	/// Uses reflection to find all fields of this class (and sub classes) that extend <see cref="BaseEditField"/>
	/// </summary>
	private BaseEditField[] GetFields() => this
		.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		.DistinctBy(f => f.Name)
		.Where(f => f.FieldType.IsSubclassOf(typeof(BaseEditField)))
		.Select(f =>
		{
			// Reflection runs lazily, so a field still null at first use throws rather than being
			// skipped.
			var val = (BaseEditField?)f.GetValue(this);

			if (val is null)
				throw new ArgumentException(
					$"{f.Name} EditField in Form {this.GetType()} was null. Did you forget to intialize the EditField?");

			return val;
		})
		.ToArray();

	/// <summary>
	/// Returns the runtime type of this form and all of its base types.
	/// </summary>
	private IEnumerable<Type> GetTypes()
	{
		var type = GetType();
		while (type is not null)
		{
			yield return type;
			type = type.BaseType;
		}
	}

	/// <summary>
	/// Allows to set up the forms once the declared editfields are already loaded. This is useful to create dynamic
	/// forms.
	/// </summary>
	protected void RegisterForms(params IForm[] forms)
	{
		// Null entries are dropped and duplicates removed; earlier registrations are kept after
		// the new ones.
		_AdditionalForms = forms.WhereNotNull().Concat(AdditionalForms).Distinct().ToArray();
	}

	#endregion

	#region Verify
	public event EventHandler? WasReset;

	public void ApplyForm() => SetHideErrors(false);

	internal void SetHideErrors(bool hideErrors)
	{
		HideErrors = hideErrors;

		UpdateShowErrorsInFields();
	}


	protected void UpdateShowErrorsInFields()
	{
		// Sub-forms always inherit this form's hide flag, including when errors are hidden.
		foreach (var subForm in AdditionalForms)
		{
			(subForm as Form)?.SetShowErrorsForSubForms(HideErrors);
		}

		// Fields are only ever switched to showing errors here; hiding never turns their
		// ShowErrors back off.
		if (HideErrors)
			return;

		foreach (var f in Fields)
		{
			f.ShowErrors = !this.HideErrors;
		}
	}

	private void SetShowErrorsForSubForms(bool hideErrors)
	{
		HideErrors = hideErrors;

		UpdateShowErrorsInFields();
	}

	public void Reset()
	{
		foreach (var f in Fields)
		{
			f.Reset();
		}

		foreach (var subForm in AdditionalForms)
		{
			subForm.Reset();
		}

		// OnReset runs after fields and sub-forms reset, so overrides see their reset state before
		// WasReset fires.
		OnReset();
		OnWasReset();
	}

	protected virtual void OnReset() { }

	protected void OnWasReset() => WasReset?.Invoke(this, EventArgs.Empty);
	protected void OnChanged() => _Changed?.Invoke(this, EventArgs.Empty);

	public virtual int NumberOfChanges => ChangesCountStrategy.NumberOfChanges
		+ AdditionalForms.Sum(f => f.NumberOfChanges);

	public virtual bool HasChanged => ChangesCountStrategy.HasChanges
		|| AdditionalForms.Any(f => f.HasChanged);

	public virtual int NumberOfErrors
	{
		get
		{
			// Reading error counts refreshes ShowErrors first, so fields that hide errors report
			// none.
			UpdateShowErrorsInFields();

			return Fields.Count(f => f.IsErroneous)
				   + AdditionalForms.Sum(f => f.NumberOfErrors);
		}
	}

	public virtual bool HasErrors
	{
		get
		{
			UpdateShowErrorsInFields();

			return Fields.Any(f => f.IsErroneous)
				   || AdditionalForms.Any(f => f.HasErrors);
		}
	}

	public virtual IEnumerable<string> Errors
	{
		get
		{
			UpdateShowErrorsInFields();

			// IsErroneous implies ErrorText may be shown, hence the null-forgiving access; a null
			// text would still flow through.
			return Fields.Where(f => f.IsErroneous).Select(f => f.ErrorText!)
						 .Concat(AdditionalForms.SelectMany(f => f.Errors));
		}
	}

	public virtual event EventHandler? Changed
	{
		add
		{
			// Handlers are attached to fields and sub-forms present now; ones registered later do
			// not receive this handler.
			lock (Lock)
			{
				_Changed += value;

				foreach (var f in Fields)
				{
					f.ValueChanged += value;
				}

				foreach (var subForm in AdditionalForms)
				{
					subForm.Changed += value;
				}
			}
		}

		remove
		{
			lock (Lock)
			{
				_Changed -= value;

				foreach (var f in Fields)
				{
					f.ValueChanged -= value;
				}

				foreach (var subForm in AdditionalForms)
				{
					subForm.Changed -= value;
				}
			}
		}
	}


	private event EventHandler? _Changed;
	#endregion
}

/// <summary>
/// A strongly typed Form.
/// </summary>
/// <typeparam name="T">
/// The type which represents the form state. This is typically a class of simple types or other Forms.
/// </typeparam>
public abstract class Form<T> : Form
{
	public T Entry { get; private set; }


	/// <inheritdoc cref="Form(bool)"/>
	/// <param name="entry">An object containing the initial values of the Form.</param>
	/// <param name="useSerializedComparison">Use serialization to diff the form contents and the initial entry.
	/// <para />ATTENTION: Use this, if you are not confident that every <see cref="BaseEditField"/> is correctly
	/// handling all changes</param>
	/// <param name="hideErrorsInitially">
	/// Should all validation errors should be hidden initially and only shown after the user interacted with the
	/// field.
	/// </param>
	protected Form(T entry, bool hideErrorsInitially = false, bool useSerializedComparison = false) : base(hideErrorsInitially)
	{
		Entry = entry;

		if (useSerializedComparison)
		{
			// The serialized strategy replaces the per-field one, so the change count becomes at
			// most 1.
			ChangesCountStrategy = new SerializedChangesCountStrategy<T>(() => Entry, GetCurrentEntry);
		}
	}

	/// <summary>
	/// Must be overridden when useSerializedComparison is true, otherwise HasChanged throws.
	/// </summary>
	protected virtual T GetCurrentEntry() => throw new NotImplementedException();
}
