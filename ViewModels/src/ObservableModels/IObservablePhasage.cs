/*
 * An observable model for IPhasage and its validatable form, with validation results and Offset,
 * Dbottom and Dtop as Length.
 */
using ScageBusinessLibrary.Phasage;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservablePhasage : IObservableModel<IPhasage, IValidatablePhasage>, IValidationResult
{
	IObservableProperty<Length> Offset { get; }
	IObservableProperty<Length> Dbottom { get; }
	IObservableProperty<Length> Dtop { get; }
}
