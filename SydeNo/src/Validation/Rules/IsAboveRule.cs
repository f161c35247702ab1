/*
 * Checks that a Length is not below another validatable Length. Both are compared in meters, so
 * values in different units compare correctly. The other property is fetched on each call, and the
 * optional predicate can disable the rule.
 */
using System;
using UnitsNet;

namespace SydeNo.Validation.Rules
{
    public class IsAboveRule : IValidationRule<Length>
    { 
        private readonly Func<IValidatableProperty<Length>> _otherLengthGetter;
        private readonly bool _allowEquality;
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public IsAboveRule(Func<IValidatableProperty<Length>> otherLengthGetter, bool allowEquality, Func<string> errorMessage, Func<bool> predicate = null)
        {
            _otherLengthGetter = otherLengthGetter;
            _allowEquality = allowEquality;
            _errorMessage = errorMessage;
            _predicate = predicate;
        }
        
        public string ValidationMessage { get; set; }

        public bool Check(Length value)
        {
            ValidationMessage = string.Empty;
            if (_predicate != null && !_predicate()) return true;

            var length = _otherLengthGetter();
            // For example, a value of 150 cm against 1 m is 1.5 versus 1 meter, so it passes;
            // against 2 m it fails. Equal meters fail unless allowEquality is set.
            if (value.Meters < length.Value.Meters || (!_allowEquality && value.Meters == length.Value.Meters))
            {
                ValidationMessage = _errorMessage();
                return false;
            }

            return true;
        }
    }
}
