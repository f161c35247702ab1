/*
 * Wraps a model that is set together with its validatable counterpart and exposes the validation
 * results. Validate can skip firing the change event.
 */
using SydeNo.Validation;

namespace SydeNo.ObservableObjects
{
    public interface IObservableModel<T, V> : IValidationResult
        where T : class
        where V : IValidatableModel<T>
    {
        T Model { get; }
        void Validate(bool fireOnChangedEvent = true);
        void SetModel(T model, V validatableModel);
    }
}
