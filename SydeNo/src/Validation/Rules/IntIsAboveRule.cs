/*
 * Checks that an int is not below another int read through a getter on each call. An optional
 * predicate can disable the rule, and the message function runs only when the check fails.
 */
using System;
using UnitsNet;

namespace SydeNo.Validation.Rules
{
    public class IntIsAboveRule : IValidationRule<int>
    {
        private readonly Func<int> _otherValueGetter;
        private readonly bool _allowEquality;
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public IntIsAboveRule(Func<int> otherValueGetter, bool allowEquality, Func<string> errorMessage, Func<bool> predicate = null)
        {
            _otherValueGetter = otherValueGetter;
            _allowEquality = allowEquality;
            _errorMessage = errorMessage;
            _predicate = predicate;
        }
        
        public string ValidationMessage { get; set; }

        public bool Check(int value)
        {
            ValidationMessage = string.Empty;
            if (_predicate != null && !_predicate()) return true;

            // With other = 10: 9 fails, 11 passes, and 10 passes only if equality is allowed. The
            // getter may be invoked twice.
            if (value < _otherValueGetter() || (!_allowEquality && value == _otherValueGetter()))
            {
                ValidationMessage = _errorMessage();
                return false;
            }

            return true;
        }
    }
}
