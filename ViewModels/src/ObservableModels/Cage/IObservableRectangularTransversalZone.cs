/*
 * An observable model for IRectangularTransversalZone and its validatable form that reports
 * validation results and exposes Ztop and Spacing as observable Length.
 */
using ScageBusinessLibrary.Module2;
using Providers.Validation.ModelValidation.Cage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

public interface IObservableRectangularTransversalZone : IObservableModel<IRectangularTransversalZone, IValidatableRectangularTransversalZone>, IValidationResult
{
	IObservableProperty<Length> Ztop { get; }
	IObservableProperty<Length> Spacing { get; }
}
