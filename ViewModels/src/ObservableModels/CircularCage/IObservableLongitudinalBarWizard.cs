/*
 * An observable model for ICircularLongitudinalBarWizard with validation results, exposing three
 * values of three kinds: an integer N, a Length Position and an Angle AlphaZero.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularCage;

public interface IObservableLongitudinalBarWizard : IObservableModel<ICircularLongitudinalBarWizard, IValidatableCircularLongitudinalBarWizard>, IValidationResult
{
	IObservableProperty<int> N { get; }
	IObservableProperty<Length> Position { get; }
	IObservableProperty<Angle> AlphaZero { get; }
}
