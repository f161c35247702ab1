/*
 * A comparable value that is checked against its own list of validation rules.
 */
using System;
using System.Collections.Generic;
using SydeNo.Validation.Rules;

namespace SydeNo.Validation
{
    public interface IValidatableProperty<T> : IValidatable where T : IComparable
    {
        List<IValidationRule<T>> Validations { get; }
        T Value { get; }
    }
}
