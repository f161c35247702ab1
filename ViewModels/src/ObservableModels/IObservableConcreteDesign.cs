/*
 * An observable model for IConcreteDesignParameters with validation results. Cmax and seven
 * unitless double coefficients are plain observable properties. The remaining ten, all Pressure,
 * use the lockable property type instead.
 */
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableConcreteDesign : IObservableModel<IConcreteDesignParameters, IValidatableConcreteDesign>, IValidationResult
{
	IObservableProperty<Pressure> Cmax { get; }
	IObservableProperty<double> K1 { get; }
	IObservableProperty<double> K2 { get; }
	IObservableProperty<double> K3 { get; }
	IObservableProperty<double> Kf { get; }
	IObservableProperty<double> AlphaCc { get; }
	IObservableProperty<double> AlphaCt { get; }
	IObservableProperty<double> CotgTheta { get; }
	/// <summary>
	/// This is the first lockable member; it and every later member use ILockableObservableProperty
	/// rather than IObservableProperty.
	/// </summary>
	ILockableObservableProperty<Pressure> Smoylim { get; }
	ILockableObservableProperty<Pressure> Smaxlim { get; }
	ILockableObservableProperty<Pressure> EluFcd { get; }
	ILockableObservableProperty<Pressure> EluFctd { get; }
	ILockableObservableProperty<Pressure> ElaFcd { get; }
	ILockableObservableProperty<Pressure> ElaFctd { get; }
	ILockableObservableProperty<Pressure> Fck { get; }
	ILockableObservableProperty<Pressure> Fctm { get; }
	ILockableObservableProperty<Pressure> Fctk005 { get; }
	ILockableObservableProperty<Pressure> Fckstar { get; }
}
