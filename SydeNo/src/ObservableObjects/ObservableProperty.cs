using System;
using CommonServiceLocator;
using SydeNo.Logging;
using SydeNo.Validation;
using SydeNo.ViewModels;

namespace SydeNo.ObservableObjects;

/// <summary>
/// The viewmodel property of a value, with undo and validation
/// </summary>
/// <typeparam name="T">Value type</typeparam>
public class ObservableProperty<T> : UndoableDataVm, IObservableProperty<T>
	where T : IComparable
{
	/// <summary>
	/// The value getter
	/// </summary>
	protected Func<T> _getter;

	/// <summary>
	/// The value setter
	/// </summary>
	protected Action<T> _setter;

	/// <inheritdoc />
	public Func<IValidationResult> Validatable { get; }

	/// <summary>
	/// Do something when the value changes
	/// </summary>
	public Action OnChanged { get; }

	/// <summary>
	/// Handles the validation of a property
	/// </summary>
	/// <param name="getter">Value getter</param>
	/// <param name="setter">Value setter</param>
	/// <param name="onChanged">Do something when the value changes</param>
	/// <param name="validation">Validation results of the value</param>
	public ObservableProperty(Func<T> getter, Action<T> setter, Action onChanged, Func<IValidationResult> validation)
	{
		_getter = getter;
		_setter = setter;
		OnChanged = onChanged;
		Validatable = validation;
	}

	/// <summary>
	/// A read-only value: no setter, nothing to do on change, and no validation rule, so it is
	/// always valid.
	/// </summary>
	/// <param name="getter">Value getter</param>
	public ObservableProperty(Func<T> getter) : this(getter, null, null, null)
	{
		var noRules = new ValidatableProperty<T>(getter);
		Validatable = () => noRules;
	}

	/// <summary>
	/// <inheritdoc cref="IValidationResult.Errors"/> 
	/// </summary>
	public System.Collections.Generic.List<string> Errors => Validatable.Invoke().Errors;

	/// <summary>
	/// <inheritdoc cref="IValidationResult.AllErrorsInOne"/>
	/// </summary>
	public string AllErrorsInOne => Validatable.Invoke().AllErrorsInOne;

	/// <summary>
	///<inheritdoc cref="IValidationResult.FirstError"/> 
	/// </summary>
	public string FirstError => Validatable.Invoke().FirstError;

	/// <summary>
	/// The value
	/// </summary>
	public T Value
	{
		get => _getter.Invoke();
		set
		{
			// Equal values are skipped, so nothing reaches the undo stack. Value must not be null
			// here, or Equals throws.
			if (Value.Equals(value))
			{
				return;
			}

			// StackUndo takes the new value and the current value, and its result is what gets
			// written.
			_setter.Invoke(this.StackUndo(value, Value));
			OnChanged?.Invoke();
			Update();
		}
	}

	/// <inheritdoc cref="IValidationResult.IsValid"/>
	public bool IsValid => Validatable.Invoke().IsValid;

	/// <inheritdoc />
	public override void Update()
	{
		RaisePropertyChanged("Value");
		RaisePropertyChanged("FirstError");
		RaisePropertyChanged("Errors");
		RaisePropertyChanged("AllErrorsInOne");
		RaisePropertyChanged("IsValid");
	}

	/// <inheritdoc />
	public int CompareTo(object obj)
	{
		var other = obj as ObservableProperty<T>;

		if (other == null)
		{
			// Comparison with any other type, including null, throws rather than returning an
			// order.
			throw new InvalidOperationException();
		}

		return Value.CompareTo(other.Value);
	}
}
