/*
 * Wraps a stress zone with a Level length, left and right WkMax lengths, and left and right
 * SigmaSls values as Pressure, so each side is validated separately.
 */
using ScageBusinessLibrary.Phasage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableSigmaSlsZone : IValidatableModel<ISigmaSlsZone>
    {
        IValidatableProperty<Length> Level { get; }
        IValidatableProperty<Length> WkMaxLeft { get; }
        IValidatableProperty<Length> WkMaxRight { get; }
        IValidatableProperty<Pressure> SigmaSlsLeft { get; }
        IValidatableProperty<Pressure> SigmaSlsRight { get; }
    }
}
