/*
 * Wraps phasage parameters, validating only the maximum calculation step as a Length.
 */
using ScageBusinessLibrary.Phasage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatablePhasageParameters : IValidatableModel<IPhasageParameters>
    {
        IValidatableProperty<Length> MaxCalculationStep { get; }
    }
}
