/*
 * A comparable, validated observable value that its holder can tell to Update.
 */
using System;
using SydeNo.Validation;

namespace SydeNo.ObservableObjects
{
    public interface IObservableProperty<T> : IValidationResult, IComparable
        where T : IComparable
    {
        void Update();
        T Value { get; set; }
    }
}
