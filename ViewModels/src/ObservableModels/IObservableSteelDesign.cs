/*
 * An observable model for ISteel with validation results, holding Fyk and Es as Pressure and
 * EpsilonUdEpsilonUk as a double.
 */
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableSteelDesign : IObservableModel<ISteel, IValidatableSteelDesign>, IValidationResult
{
	IObservableProperty<Pressure> Fyk { get; }
	IObservableProperty<Pressure> Es { get; }
	IObservableProperty<double> EpsilonUdEpsilonUk { get; }
}
