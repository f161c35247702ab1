/*
 * An observable model for IRectangularDesignParameters with validation results. Lengths cover
 * Level, Dbottom, Dtop and the two PhiEq values. The ULS loads N, M and V sit beside SLS N and M
 * only. There are left and right SLS stresses as Pressure and steel areas as Area.
 */
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableRectangularDesignParameters : IObservableModel<IRectangularDesignParameters, IValidatableRectangularDesignParameters>, IValidationResult
{
	IObservableProperty<Length> Level { get; }
	IObservableProperty<Force> NUls { get; }
	IObservableProperty<Torque> MUls { get; }
	IObservableProperty<Force> VUls { get; }
	IObservableProperty<Force> NSls { get; }
	IObservableProperty<Torque> MSls { get; }
	IObservableProperty<Length> Dbottom { get; }
	IObservableProperty<Length> Dtop { get; }
	IObservableProperty<Pressure> SlsSigmaLeft { get; }
	IObservableProperty<Pressure> SlsSigmaRight { get; }
	IObservableProperty<Length> PhiEqTop { get; }
	IObservableProperty<Length> PhiEqBottom { get; }
	/// <summary>
	/// GammaM is the only lockable member here and the only unitless one.
	/// </summary>
	ILockableObservableProperty<double> GammaM { get; }
	IObservableProperty<Area> AsLeft { get; }
	IObservableProperty<Area> AsRight { get; }
}
