/*
 * Treats int.MaxValue as the marker for an unset int and fails it only while the predicate enables
 * the check; every other value passes.
 */
using System;

namespace SydeNo.Validation.Rules
{
    public class IntMandatoryRule : IValidationRule<int>
    {
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public IntMandatoryRule(Func<string> errorMessage, Func<bool> predicate)
        {
            _errorMessage = errorMessage;
            _predicate = predicate;
        }

        public string ValidationMessage { get; set; }

        public bool Check(int value)
        {
            // The predicate is called with no null check, so a non-null one is required.
            if (!_predicate()) return true;

            if (value != int.MaxValue) return true; ;

            ValidationMessage = _errorMessage();
            return false;
        }
    }
}
