/*
 * Wraps rectangular design parameters: a Level, Uls and Sls forces and torques, Dbottom and Dtop,
 * left and right Sls stresses as Pressure, PhiEqTop and PhiEqBottom lengths, a GammaM double, and
 * left and right steel areas as UnitsNet Area values.
 */
using ScageBusinessLibrary.Wall;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableRectangularDesignParameters : IValidatableModel<IRectangularDesignParameters>
    {
        IValidatableProperty<Length> Level { get; }
        IValidatableProperty<Force> NUls { get; }
        IValidatableProperty<Torque> MUls { get; }
        /// <summary>
        /// Only the Uls set carries a V force; the Sls set stops at NSls and MSls.
        /// </summary>
        IValidatableProperty<Force> VUls { get; }
        IValidatableProperty<Force> NSls { get; }
        IValidatableProperty<Torque> MSls { get; }
        IValidatableProperty<Length> Dbottom { get; }
        IValidatableProperty<Length> Dtop { get; }
        IValidatableProperty<Pressure> SlsSigmaLeft { get; }
        IValidatableProperty<Pressure> SlsSigmaRight { get; }
        IValidatableProperty<Length> PhiEqTop { get; }
        IValidatableProperty<Length> PhiEqBottom { get; }
        IValidatableProperty<double> GammaM { get; }
        IValidatableProperty<Area> AsLeft { get; }
        IValidatableProperty<Area> AsRight { get; }
    }
}
