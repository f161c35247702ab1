/*
 * An observable model for IPositionedBarType and its validatable form that reports validation
 * results and exposes EdgeDistance as Length and Alpha as Angle.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularCage;

public interface IObservablePositionedBarType : IObservableModel<IPositionedBarType, IValidatablePositionedBarType>, IValidationResult
{
	IObservableProperty<Length> EdgeDistance { get; }
	IObservableProperty<Angle> Alpha { get; }
}
