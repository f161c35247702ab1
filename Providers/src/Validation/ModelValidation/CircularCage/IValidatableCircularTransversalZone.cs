/*
 * Wraps a circular transversal zone for validation with a Ztop level and a Spacing, both
 * validatable Length values.
 */
using ScageBusinessLibrary.CircularCage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public interface IValidatableCircularTransversalZone : IValidatableModel<ICircularTransversalZone>
    {
        IValidatableProperty<Length> Ztop { get; }

        IValidatableProperty<Length> Spacing { get; }
    }
}
