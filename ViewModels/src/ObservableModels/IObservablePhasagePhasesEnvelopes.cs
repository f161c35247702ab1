/*
 * Wraps the same IPhasage pair as IObservablePhasage but exposes only Offset.
 */
using ScageBusinessLibrary.Phasage;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservablePhasagePhasesEnvelopes : IObservableModel<IPhasage, IValidatablePhasage>, IValidationResult
{
	IObservableProperty<Length> Offset { get; }
}
