/*
 * Wraps steel design values: Fyk and Es as UnitsNet Pressure quantities, and EpsilonUdEpsilonUk as
 * a plain double.
 */
using ScageBusinessLibrary.Wall;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableSteelDesign : IValidatableModel<ISteel>
    {
        IValidatableProperty<Pressure> Fyk { get; }
        IValidatableProperty<Pressure> Es { get; }
        IValidatableProperty<double> EpsilonUdEpsilonUk { get; }
    }
}
