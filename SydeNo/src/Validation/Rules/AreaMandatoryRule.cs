/*
 * Flags an Area as missing when its numeric value is NaN, but only while the supplied predicate
 * enables the check. The error text is fetched when the check fails.
 */
using System;
using UnitsNet;

namespace SydeNo.Validation.Rules
{
    public class AreaMandatoryRule : IValidationRule<Area>
    {
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public AreaMandatoryRule(Func<string> errorMessage , Func<bool> predicate)
        {
            _errorMessage = errorMessage;
            _predicate = predicate;
        }

        public string ValidationMessage { get; set; }

        public bool Check(Area value)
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
