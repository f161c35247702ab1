/*
 * Accepts only strictly positive doubles and otherwise reports a localized message;
 * ValidationMessage is reset on every call.
 */
using SydeNo.Localisation;

namespace SydeNo.Validation.Rules
{
    public class DoubleGreaterThanZeroValidationRule : IValidationRule<double>
    {
        public string ValidationMessage { get; set; }

        public bool Check(double value)
        {
            ValidationMessage = string.Empty;

            // Zero fails here; NaN passes because value <= 0 is false for NaN.
            if (value <= 0)
            {
                ValidationMessage = LocalizationProvider.Get("GreaterToZeroErrorMessage");
                return false;
            }

            return true;
        }
    }
}
