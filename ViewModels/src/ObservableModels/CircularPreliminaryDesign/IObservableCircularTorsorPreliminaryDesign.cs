/*
 * An observable model for ICircularTorsorPreliminaryDesign with validation results. N, Vx and Vy
 * are held as UnitsNet Force and Mx and My as Torque, so each value keeps its own unit.
 */
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using ScageBusinessLibrary.Loads;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign;

public interface IObservableCircularTorsorPreliminaryDesign : IObservableModel<ICircularTorsorPreliminaryDesign, IValidatableCircularTorsorPreliminaryDesign>, IValidationResult
{
	IObservableProperty<Force> N { get; }
	IObservableProperty<Torque> Mx { get; }
	IObservableProperty<Torque> My { get; }
	IObservableProperty<Force> Vx { get; }
	IObservableProperty<Force> Vy { get; }
}
