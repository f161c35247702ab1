/*
 * Flags an Angle as missing when its numeric value is NaN, but only while the supplied predicate
 * says the check applies. The error text is fetched from the message function at the moment of
 * failure.
 */
using System;
using UnitsNet;

namespace SydeNo.Validation.Rules
{
    public class AngleMandatoryRule : IValidationRule<Angle>
    {
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public AngleMandatoryRule(Func<string> errorMessage, Func<bool> predicate)
        {
            _errorMessage = errorMessage;
            _predicate = predicate;
        }

        public string ValidationMessage { get; set; }

        public bool Check(Angle value)
        {
            // The predicate is called with no null check, so the constructor must always receive
            // one.
            if (!_predicate()) return true;

            if (!double.IsNaN(value.Value)) return true;

            ValidationMessage = _errorMessage();
            return false;
        }
    }
}
