/*
 * An observable model for ICircularTransversalZone and its validatable form that reports
 * validation results and exposes Ztop and Spacing as observable Length.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularCage;

public interface IObservableCircularTransversalZone : IObservableModel<ICircularTransversalZone, IValidatableCircularTransversalZone>, IValidationResult
{
	IObservableProperty<Length> Ztop { get; }
	IObservableProperty<Length> Spacing { get; }
}
