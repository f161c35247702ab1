/*
 * An observable model for IPhasageParameters with validation results; its only value,
 * MaxCalculationStep, is a Length.
 */
using ScageBusinessLibrary.Phasage;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservablePhasageParameters : IObservableModel<IPhasageParameters, IValidatablePhasageParameters>, IValidationResult
{
	IObservableProperty<Length> MaxCalculationStep { get; }
}
