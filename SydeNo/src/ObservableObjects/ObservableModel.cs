using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Validation;
using SydeNo.ViewModels;

namespace SydeNo.ObservableObjects;

/// <summary>
/// The viewmodel of a model. It's composed of <see cref="IObservableProperty{T}"/>
/// </summary>
/// <typeparam name="T">The model type</typeparam>
/// <typeparam name="V">The validatable model type of the model</typeparam>
public abstract class ObservableModel<T, V> : SimpleObservableObject, IObservableModel<T, V>
	where T : class where V : IValidatableModel<T>
{
	/// <summary>
	/// The model
	/// </summary>
	protected T _model;

	/// <summary>
	/// The validatable model.
	/// </summary>
	protected V _validatableModel;


	/// <summary>
	/// The viewmodel of a model. It's composed of <see cref="IObservableProperty{T}"/>
	/// </summary>
	/// <param name="model">The model to process</param>
	/// <param name="onChanged">Action to perform when a property change</param>
	/// <param name="validatableModel">The validatable model result</param>
	protected ObservableModel(T model, Action onChanged, V validatableModel)
	{
		// SetModel runs before OnChanged is assigned, and SetModel validates without calling
		// OnChanged.
		SetModel(model, validatableModel);
		OnChanged = onChanged;
	}

	/// <summary>
	/// The errors
	/// </summary>
	public List<String> Errors => _validatableModel.Errors;

	/// <summary>
	/// <inheritdoc cref="IValidationResult.AllErrorsInOne"/>
	/// </summary>
	public String AllErrorsInOne => String.Join("\n", Errors);

	/// <summary>
	/// <inheritdoc cref="IValidationResult.FirstError"/>
	/// </summary>
	public String FirstError => Errors.FirstOrDefault();

	/// <summary>
	/// <inheritdoc cref="IValidationResult.IsValid"/>
	/// </summary>
	public bool IsValid => !Errors.Any();

	/// <summary>
	/// Validates the model
	/// </summary>
	/// <param name="fireOnChangedEvent">Should it trigger the onChange method</param>
	public void Validate(bool fireOnChangedEvent = true)
	{
		// Validation runs before the change callback, so listeners see the fresh errors.
		_validatableModel.Validate();
		if (fireOnChangedEvent)
		{
			OnChanged?.Invoke();
		}
		Update();
	}

	/// <inheritdoc cref="IObservableModel{T,V}.OnChanged"/>
	protected Action OnChanged { get; }

	/// <summary>
	/// <inheritdoc cref="IObservableModel{T,V}.Model"/>
	/// </summary>
	public T Model => _model;

	/// <summary>
	/// Assigns model
	/// </summary>
	/// <param name="model"><inheritdoc cref="IObservableModel{T,V}.Model"/> </param>
	/// <param name="validatableModel">The validatable model</param>
	public void SetModel(T model, V validatableModel)
	{
		_model = model;
		_validatableModel = validatableModel;
		// Validation runs on every model swap so the Errors properties always reflect the new
		// model.
		_validatableModel.Validate();
		Update();
	}

	private void Update()
	{
		RaisePropertyChanged("Errors");
		RaisePropertyChanged("IsValid");
		RaisePropertyChanged("FirstError");
		RaisePropertyChanged("AllErrorsInOne");
	}
}
