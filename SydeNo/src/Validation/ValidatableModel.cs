/*
 * Wraps a model and validates it by reflecting over the wrapper's own public properties. Each
 * property that holds an IValidatable, or a sequence of them, is validated and its errors
 * collected, then the results of the subclass's AdditionalValidation are appended. An optional
 * isToCheck function can skip the reflected checks, but AdditionalValidation still runs. Errors,
 * IsValid and the joined-message properties read the list stored by the last Validate call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SydeNo.Validation
{
    public abstract class ValidatableModel<T> : IValidatableModel<T> where T : class
    {
        private Func<bool> _isToCheck;

        protected ValidatableModel(T model, Func<bool> isToCheck = null)
        {
            Model = model;
            _isToCheck = isToCheck;
        }

        /// <summary>
        /// The list starts empty, so the model reads as valid until Validate is called.
        /// </summary>
        public List<string> Errors
        {
            get
            {
                if (_errors == null) Validate();
                return _errors;
            }
            private set => _errors = value;
        }
        private List<string> _errors = new List<string>();

        public string AllErrorsInOne => Errors == null ? "" : String.Join("\n", Errors);

        public string FirstError => Errors == null ? "" : Errors.FirstOrDefault();

        public bool IsValid
        {
            get
            {
                if (Errors == null) Validate();
                return Errors == null || !Errors.Any();
            }
        }

        /// <summary>
        /// Reflected errors come first and AdditionalValidation's follow; the combined list
        /// replaces the previous one rather than merging with it.
        /// </summary>
        public bool Validate()
        {
            List<string> errors = ValidateModel();
            errors.AddRange(AdditionalValidation());
            Errors = errors;
            return IsValid;
        }

        /// <summary>
        /// Subclasses override this for checks that span several properties; the default adds
        /// nothing.
        /// </summary>
        protected virtual List<string> AdditionalValidation() => new List<string>();

        public T Model { get ; set ; }

        private List<string> ValidateModel()
        {
            List<string> messages = new List<string>();
            // When isToCheck returns false, no reflected messages are gathered.
            if (_isToCheck != null && !_isToCheck()) return messages;
            
            // GetProperties includes inherited public properties such as Model; a property is used
            // only if its value is an IValidatable or a sequence of them.
            var properties = GetType().GetProperties();
            foreach (PropertyInfo p in properties)
            {
                var value = p.GetValue(this);
                var validatable = value as IValidatable;
                if (validatable != null)
                {
                    validatable?.Validate();
                    messages.AddRange(validatable.Errors);
                }
                else if (value is IEnumerable<IValidatable> validatables)
                {
                    if (validatables != null)
                        foreach (var v in validatables)
                        {
                            // Each item in a sequence is validated in turn and its errors are
                            // appended in order.
                            v.Validate();
                            messages.AddRange(v.Errors);
                        }
                }
            }

            return messages;
        }
    }
}
