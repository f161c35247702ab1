/*
 * An observable model for ICircularLongitudinalBar and its validatable form that reports
 * validation results and exposes Ztop and Zbottom as observable Length.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularCage;

public interface IObservableCircularLongitudinalBar : IObservableModel<ICircularLongitudinalBar, IValidatableCircularLongitudinalBar>, IValidationResult
{
	IObservableProperty<Length> Ztop { get; }
	IObservableProperty<Length> Zbottom { get; }
}
