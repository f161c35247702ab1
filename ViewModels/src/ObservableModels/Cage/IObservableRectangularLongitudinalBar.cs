/*
 * An observable model for IRectangularLongitudinalBar and its validatable form that reports
 * validation results and exposes Ztop and Zbottom as observable Length.
 */
using ScageBusinessLibrary.Module2;
using Providers.Validation.ModelValidation.Cage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

public interface IObservableRectangularLongitudinalBar : IObservableModel<IRectangularLongitudinalBar, IValidatableRectangularLongitudinalBar>, IValidationResult
{
	IObservableProperty<Length> Ztop { get; }
	IObservableProperty<Length> Zbottom { get; }
}
