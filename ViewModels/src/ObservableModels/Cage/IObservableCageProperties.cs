/*
 * An observable model for ICageProperties, paired with IValidatableCageProperties and exposing
 * validation results. Each editable value is its own observable property: eight are UnitsNet
 * Length values, while GroupsCount and NumberOfBarEndsToBeChecked are plain integers, so they
 * carry no unit.
 */
using ScageBusinessLibrary.Module2;
using Providers.Validation.ModelValidation.Cage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

public interface IObservableCageProperties : IObservableModel<ICageProperties, IValidatableCageProperties>, IValidationResult
{
	IObservableProperty<Length> Thickness { get; }
	IObservableProperty<Length> Width { get; }
	IObservableProperty<int> GroupsCount { get; }
	IObservableProperty<Length> MaxElementLength { get; }
	IObservableProperty<Length> MaxLongitudinalBarLength { get; }
	IObservableProperty<Length> MinimalZoneDistance { get; }
	IObservableProperty<Length> Offset { get; }
	IObservableProperty<Length> DTop { get; }
	IObservableProperty<Length> DBottom { get; }
	IObservableProperty<int> NumberOfBarEndsToBeChecked { get; }
}
