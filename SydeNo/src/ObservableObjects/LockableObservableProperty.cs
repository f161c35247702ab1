using System;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using SydeNo.Localisation;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.Validation;

namespace SydeNo.ObservableObjects;

/// <summary>
/// A lockable observable property. This is the viewmodel property of a lockable value
/// </summary>
/// <typeparam name="T"></typeparam>
public class LockableObservableProperty<T> : ObservableProperty<T>, ILockableObservableProperty<T>
	where T : IComparable
{
	private readonly Func<LockableValue<T>> _getModel;

	/// <summary>
	/// A lockable observable property. This is the viewmodel property of a lockable value
	/// </summary>
	/// <param name="getter">The getter of the lockable value</param>
	/// <param name="onChanged">Action that should be perform when the value property changes</param>
	/// <param name="validation">The validation result</param>
	public LockableObservableProperty(Func<LockableValue<T>> getter, Action onChanged,
		Func<IValidationResult> validation) : base(() => getter().Value,
		(n) => { getter().Value = n; }, onChanged, validation)
	{
		_getModel = getter;
		InvertLockCommand = new RelayCommand(InvertLock);
	}

	/// <summary>
	/// The command for locking and unlocking the value
	/// </summary>
	public RelayCommand InvertLockCommand { get; }

	/// <inheritdoc />
	public bool IsLocked
	{
		// A missing model reports as locked, so the UI shows the read-only state.
		get => _getModel.Invoke()?.IsLocked ?? true;
		set
		{
			// Lock changes are ignored while Value is null. Value reads the model first, so a null
			// model never gets here.
			if (Value != null)
			{
				_getModel.Invoke().IsLocked = value;
				OnChanged?.Invoke();
			}
		}
	}


	private void InvertLock()
	{
		// Raising Value is needed because unlocking switches the value from the calculated one to
		// the user value.
		IsLocked = !IsLocked;
		RaisePropertyChanged("Value");
		RaisePropertyChanged("IsLocked");
		RaisePropertyChanged("LockImage");
	}

	/// <inheritdoc />
	public String LockImage
	{
		get
		{
			// The icon path follows the lock state. Both images must exist in the Resources
			// assembly.
			if (IsLocked)
			{
				return "pack://application:,,,/Resources;component/Images/Icons/locked.png";
			}

			return "pack://application:,,,/Resources;component/Images/Icons/unlocked.png";
		}
	}
}
