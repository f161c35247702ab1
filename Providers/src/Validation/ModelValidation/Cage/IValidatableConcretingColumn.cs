/*
 * Wraps a concreting column for validation, exposing its X position, Y position and Diameter as
 * validatable Length properties.
 */
using ScageBusinessLibrary.SharedCage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.Cage
{
    public interface IValidatableConcretingColumn : IValidatableModel<IConcretingColumn>
    {
        IValidatableProperty<Length> XPosition { get; }
        IValidatableProperty<Length> YPosition { get; }
        IValidatableProperty<Length> Diameter { get; }
    }
}
