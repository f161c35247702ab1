/*
 * An observable model for ICircularDesignParameters with validation results, exposing a string
 * Name, SigmaLimSls as Pressure and MinimalDistanceWithWall as Length.
 */
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableCircularDesignParameters : IObservableModel<ICircularDesignParameters, IValidatableCircularDesignParameters>, IValidationResult
{
	IObservableProperty<string> Name { get; }
	IObservableProperty<Pressure> SigmaLimSls { get; }
	IObservableProperty<Length> MinimalDistanceWithWall { get; }
}
