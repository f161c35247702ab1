/*
 * An observable model for ICircularCageProperties and its validatable form that reports validation
 * results. All three exposed properties, MaxLongitudinalBarLength,
 * MinimalDistanceBetweenTransversalZoneLevels and MinimalDistanceWithWall, are observable Length
 * values.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularCage;

public interface IObservableCircularCageProperties : IObservableModel<ICircularCageProperties, IValidatableCircularCageProperties>, IValidationResult
{
	IObservableProperty<Length> MaxLongitudinalBarLength { get; }
	IObservableProperty<Length> MinimalDistanceBetweenTransversalZoneLevels { get; }
	IObservableProperty<Length> MinimalDistanceWithWall { get; }
}
