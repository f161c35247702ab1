/*
 * An observable model for IRectangularCageElement and its validatable form that reports validation
 * results and exposes Ztop and Zbottom as Length.
 */
using ScageBusinessLibrary.Module2;
using Providers.Validation.ModelValidation.Cage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

public interface IObservableRectangularCageElement : IObservableModel<IRectangularCageElement, IValidatableRectangularCageElement>, IValidationResult
{
	IObservableProperty<Length> Ztop { get; }
	IObservableProperty<Length> Zbottom { get; }
}
