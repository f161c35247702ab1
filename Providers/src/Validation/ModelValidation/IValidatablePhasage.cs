/*
 * Wraps a phasage for validation with four Length values: Offset, MaxCalculationStep, Dbottom and
 * Dtop.
 */
using ScageBusinessLibrary.Phasage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatablePhasage : IValidatableModel<IPhasage>
    {
        IValidatableProperty<Length> Offset { get; }
        IValidatableProperty<Length> MaxCalculationStep { get; }
        IValidatableProperty<Length> Dbottom { get; }
        IValidatableProperty<Length> Dtop { get; }
    }
}
