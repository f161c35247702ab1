/*
 * Checks that a double is not above a second value. The second value is read through a getter at
 * check time, so it tracks the other field's current value. An optional predicate disables the
 * rule when it returns false.
 */
using System;

namespace SydeNo.Validation.Rules
{
    public class DoubleIsBelowRule : IValidationRule<double>
    {
        private readonly Func<double> _otherLengthGetter;
        private readonly bool _allowEquality;
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public DoubleIsBelowRule(Func<double> otherValue, bool allowEquality, Func<string> errorMessage, Func<bool> predicate = null)
        {
            _otherLengthGetter = otherValue;
            _allowEquality = allowEquality;
            _errorMessage = errorMessage;
            _predicate = predicate;
        }
        
        public string ValidationMessage { get; set; }

        public bool Check(double value)
        {
            ValidationMessage = string.Empty;
            if (_predicate != null && !_predicate()) return true;

            // The getter can be called twice per check. With other = 5: 6 fails, 4 passes, and 5
            // passes only when allowEquality is true.
            if (value > _otherLengthGetter() || (!_allowEquality && value == _otherLengthGetter()))
            {
                ValidationMessage = _errorMessage();
                return false;
            }

            return true;
        }
    }

}
