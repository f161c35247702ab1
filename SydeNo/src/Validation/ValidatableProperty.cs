/*
 * Holds a value getter and a list of rules; Validate re-reads the value and stores the message of
 * every rule that fails. An optional predicate turns validation off, which leaves no errors. The
 * comparison methods use the current getter value, so an instance can be ordered against raw
 * values or against another property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Validation.Rules;

namespace SydeNo.Validation
{
    public class ValidatableProperty<T> : IValidatableProperty<T> where T : IComparable
    {
        protected Func<T> _getter; 
        protected Func<bool> _predicate;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public List<string> Errors { get; set; } = new List<string>();

        public ValidatableProperty(Func<T> getter, Func<bool> predicate = null)
        {
            _getter = getter;
            _predicate = predicate;
                
        }


        public string AllErrorsInOne => string.Join("\n", Errors);

        public string FirstError => Errors.FirstOrDefault();

        public T Value => _getter.Invoke();

        public bool IsValid => !Errors.Any();

        public bool Validate()
        {
            // Clearing first means a disabled property reports valid rather than keeping old
            // errors.
            Errors.Clear();

            if (_predicate != null && !_predicate.Invoke()) return true;

            // Every rule runs, not just those up to the first failure, and the getter is invoked
            // once per rule; FirstError is therefore the first failing rule in Validations order.
            Errors = Validations.Where(v => !v.Check(_getter.Invoke())).Select(v => v.ValidationMessage).ToList();
            return IsValid;
        }

        

        public int CompareTo(T other) => Value.CompareTo(other);

        /// <summary>
        /// Accepts another property of the same T, a raw T, or any other object, which is passed
        /// straight to T.CompareTo.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(obj is ValidatableProperty<T> otherVP)
            {
                return Value.CompareTo(otherVP.Value);
            }
            else if(obj is T otherValue)
            {
                return Value.CompareTo(otherValue);
            }

            return Value.CompareTo(obj);
        }
    }

    
}
