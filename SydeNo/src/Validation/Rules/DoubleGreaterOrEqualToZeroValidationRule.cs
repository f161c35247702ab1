/*
 * Rejects negative doubles with a localized message; zero passes. The message is cleared at the
 * start of every check, so a passing value leaves it empty.
 */
using SydeNo.Localisation;

namespace SydeNo.Validation.Rules
{
    public class DoubleGreaterOrEqualToZeroValidationRule : IValidationRule<double>
    {
        public string ValidationMessage { get; set; }

        public bool Check(double value)
        {
            ValidationMessage = string.Empty;

            // NaN passes, because any comparison with NaN is false.
            if (value < 0)
            {
                ValidationMessage = LocalizationProvider.Get("GreaterOrEqualToZeroErrorMessage");
                return false;
            }

            return true;
        }
    }
}
