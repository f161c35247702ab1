using System;
using UnitsNet;

namespace SydeNo.Validation.Rules
{
    public class ForceMandatoryRule : IValidationRule<Force>
    {
        private readonly Func<string> _errorMessage;
        private readonly Func<bool> _predicate;

        public ForceMandatoryRule(Func<string> errorMessage, Func<bool> predicate)
        {
            _errorMessage = errorMessage;
            _predicate = predicate;
        }

        public string ValidationMessage { get; set; }

        public bool Check(Force value)
        {
            // The predicate is required, and a null one throws here.
            if (!_predicate()) return true;

            // NaN marks a missing force. On a pass, ValidationMessage keeps its previous text.
            if (!double.IsNaN(value.Value)) return true;

            ValidationMessage = _errorMessage();
            return false;
        }
    }
}
