/*
 * Validates the phasage parameters by attaching two rules to the maximum calculation step: it must
 * be present, and it must be zero or greater.
 */
using ScageBusinessLibrary.Phasage;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public class ValidatablePhasageParameters : ValidatableModel<IPhasageParameters>, IValidatablePhasageParameters
    {
        public ValidatablePhasageParameters(IPhasageParameters model) : base(model, null)
        {
            MaxCalculationStep = new ValidatableProperty<Length>(() => Model.MaxCalculationStep);
            // Zero passes this rule, unlike the strictly positive rules used for lengths
            // elsewhere; no custom message is supplied.
            MaxCalculationStep.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            MaxCalculationStep.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MaxCalculationStep")),() => true));
        }

        public IValidatableProperty<Length> MaxCalculationStep { get; private set; }
    }
}
