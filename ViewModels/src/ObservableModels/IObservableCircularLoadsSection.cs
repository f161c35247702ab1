/*
 * An observable model for ICircularLoadsSection with validation results. The ULS set has five
 * values, N, Mx, My, Vx and Vy, while the SLS set has only N, Mx and My; forces are Force and
 * moments are Torque.
 */
using ScageBusinessLibrary.Loads;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableCircularLoadsSection : IObservableModel<ICircularLoadsSection, IValidatableCircularLoadSection>, IValidationResult
{
	IObservableProperty<Force> NUls { get; }
	IObservableProperty<Torque> MxUls { get; }
	IObservableProperty<Torque> MyUls { get; }
	IObservableProperty<Force> VxUls { get; }
	IObservableProperty<Force> VyUls { get; }
	IObservableProperty<Force> NSls { get; }
	IObservableProperty<Torque> MxSls { get; }
	IObservableProperty<Torque> MySls { get; }
}
