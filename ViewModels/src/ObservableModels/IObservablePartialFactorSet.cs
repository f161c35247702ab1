/*
 * An observable model for IPartialFactorSet with validation results, exposing three unitless
 * doubles: GammaS, AlphaE and GammaC.
 */
using ScageBusinessLibrary.CalcParameters;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservablePartialFactorSet : IObservableModel<IPartialFactorSet, IValidatablePartialFactorSet>, IValidationResult
{
	IObservableProperty<double> GammaS { get; }
	IObservableProperty<double> AlphaE { get; }
	IObservableProperty<double> GammaC { get; }
}
