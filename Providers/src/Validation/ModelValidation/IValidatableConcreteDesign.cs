/*
 * Wraps concrete design parameters for validation, one validatable property per value. Stress and
 * strength limits are UnitsNet Pressure quantities, while the coefficients and CotgTheta are
 * unitless doubles, so units must stay consistent with that split when adding members.
 */
using ScageBusinessLibrary.Wall;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableConcreteDesign : IValidatableModel<IConcreteDesignParameters>
    {
        IValidatableProperty<Pressure> Cmax { get; }
        /// <summary>
        /// From here through CotgTheta the values are unitless doubles; Pressure values resume with
        /// Smoylim.
        /// </summary>
        IValidatableProperty<double> K1 { get; }
        IValidatableProperty<double> K2 { get; }
        IValidatableProperty<double> K3 { get; }
        IValidatableProperty<double> Kf { get; }
        IValidatableProperty<double> AlphaCc { get; }
        IValidatableProperty<double> AlphaCt { get; }
        IValidatableProperty<double> CotgTheta { get; }
        IValidatableProperty<Pressure> Smoylim { get; }
        IValidatableProperty<Pressure> Smaxlim { get; }
        /// <summary>
        /// Two parallel Fcd and Fctd pairs exist, one prefixed Elu and one Ela; they are separate
        /// properties and must not be merged when editing.
        /// </summary>
        IValidatableProperty<Pressure> EluFcd { get; }
        IValidatableProperty<Pressure> EluFctd { get; }
        IValidatableProperty<Pressure> ElaFcd { get; }
        IValidatableProperty<Pressure> ElaFctd { get; }
        IValidatableProperty<Pressure> Fck { get; }
        IValidatableProperty<Pressure> Fctm { get; }
        IValidatableProperty<Pressure> Fctk005 { get; }
        IValidatableProperty<Pressure> Fckstar { get; }
    }
}
