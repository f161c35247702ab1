/*
 * Checks that a double is not below a second value. The second value is read through a getter on
 * each call, so the bound follows the other field's current state. An optional predicate can
 * switch the rule off, and the error text is built only on failure.
 */
using System;

namespace SydeNo.Validation.Rules
{
    public class DoubleIsAboveRule : IValidationRule<double>
    {
        private readonly Func<double> _otherLengthGetter;
        private readonly bool _allowEquality;
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public DoubleIsAboveRule(Func<double> otherLengthGetter, bool allowEquality, Func<string> errorMessage, Func<bool> predicate = null)
        {
            _otherLengthGetter = otherLengthGetter;
            _allowEquality = allowEquality;
            _errorMessage = errorMessage;
            _predicate = predicate;
        }
        
        public string ValidationMessage { get; set; }

        public bool Check(double value)
        {
            ValidationMessage = string.Empty;
            // A null predicate means the rule always applies.
            if (_predicate != null && !_predicate()) return true;

            var otherValue = _otherLengthGetter();
            // With other = 5: 4 fails, 6 passes, and 5 passes only if equality is allowed.
            if (value < otherValue || (!_allowEquality && value == otherValue))
            {
                ValidationMessage = _errorMessage();
                return false;
            }

            return true;
        }
    }
}
