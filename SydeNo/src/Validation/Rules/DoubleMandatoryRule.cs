/*
 * Treats NaN as the marker for an unset double and fails it only while the predicate enables the
 * check; the message is built on failure.
 */
using System;

namespace SydeNo.Validation.Rules
{
    public class DoubleMandatoryRule : IValidationRule<double>
    {
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public DoubleMandatoryRule(Func<string> errorMessage, Func<bool> predicate)
        {
            _errorMessage = errorMessage;
            _predicate = predicate;
        }

        public string ValidationMessage { get; set; }

        public bool Check(double value)
        {
            if (!_predicate()) return true;

            // Any non-NaN number passes, including zero and infinity.
            if (!double.IsNaN(value)) return true;

            ValidationMessage = _errorMessage();
            return false;
        }
    }
}
