/*
 * An observable model for ISigmaSlsZone with validation results. Level and the left and right
 * WkMax values are Length, and the left and right SigmaSls values are Pressure.
 */
using ScageBusinessLibrary.Phasage;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableSigmaSlsZone : IObservableModel<ISigmaSlsZone, IValidatableSigmaSlsZone>, IValidationResult
{
	IObservableProperty<Length> Level { get; }

	IObservableProperty<Length> WkMaxLeft { get; }

	IObservableProperty<Length> WkMaxRight { get; }

	IObservableProperty<Pressure> SigmaSlsLeft { get; }

	IObservableProperty<Pressure> SigmaSlsRight { get; }
}
