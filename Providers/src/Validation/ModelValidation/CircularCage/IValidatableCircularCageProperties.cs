/*
 * Wraps circular cage properties with three validatable Lengths: maximum longitudinal bar length,
 * minimal distance between transversal zone levels, and minimal distance with the wall.
 */
using ScageBusinessLibrary.CircularCage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public interface IValidatableCircularCageProperties : IValidatableModel<ICircularCageProperties>
    {
        IValidatableProperty<Length> MaxLongitudinalBarLength { get; }
        IValidatableProperty<Length> MinimalDistanceBetweenTransversalZoneLevels { get; }
        IValidatableProperty<Length> MinimalDistanceWithWall { get; }
    }
}
