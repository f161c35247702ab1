/*
 * Accepts only positive ints. On 0 or a negative value it uses the caller's message function if
 * one was given, and otherwise a localized default message.
 */
using System;
using SydeNo.Localisation;

namespace SydeNo.Validation.Rules
{
    public class IntGreaterToZeroValidationRule : IValidationRule<int>
    {
        private readonly Func<string> _errorMessage;
        public IntGreaterToZeroValidationRule(Func<string> errorMessage = null)
        {
            _errorMessage = errorMessage;
        }

        public string ValidationMessage { get; set; }

        public bool Check(int value)
        {
            ValidationMessage = string.Empty;

            // An int has no NaN, so this is a plain sign test: 1 passes, while 0 and -3 fail.
            if (value > 0) return true;

            if(_errorMessage == null)
                ValidationMessage = LocalizationProvider.Get("GreaterToZeroErrorMessage");
            else
                ValidationMessage = _errorMessage();
            return false;
        }
    }

}
