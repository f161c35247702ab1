/*
 * Wraps circular design parameters with a validatable string Name, a SigmaLimSls Pressure and a
 * minimal distance with the wall as a Length.
 */
using ScageBusinessLibrary.Wall;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableCircularDesignParameters : IValidatableModel<ICircularDesignParameters>
    {
        IValidatableProperty<string> Name { get; }
        IValidatableProperty<Pressure> SigmaLimSls { get; }
        IValidatableProperty<Length> MinimalDistanceWithWall { get; }
    }
}
