/*
 * Wraps a single diameter entry so its Value can be validated as a UnitsNet Length.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public interface IValidatableDiameter : IValidatableModel<IDiameter>
    {
        IValidatableProperty<Length> Value { get; }
    }
}
