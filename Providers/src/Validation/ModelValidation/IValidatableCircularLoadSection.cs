/*
 * Wraps a circular load section whose Uls set has NUls, MxUls, MyUls, VxUls and VyUls, while the
 * Sls set has only NSls, MxSls and MySls. Forces and torques are UnitsNet Force and Torque
 * quantities.
 */
using ScageBusinessLibrary.Loads;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableCircularLoadSection : IValidatableModel<ICircularLoadsSection>
    {
        IValidatableProperty<Force> NUls { get; }
        IValidatableProperty<Torque> MxUls { get; }
        IValidatableProperty<Torque> MyUls { get; }
        IValidatableProperty<Force> VxUls { get; }
        IValidatableProperty<Force> VyUls { get; }
        IValidatableProperty<Force> NSls { get; }
        IValidatableProperty<Torque> MxSls { get; }
        IValidatableProperty<Torque> MySls { get; }
    }
}
