using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularCage;

/// <summary>
/// Circular cage as a whole; it has no editable values of its own.
/// </summary>
public interface IObservableCircularCage : IObservableModel<ICircularCage, IValidatableCircularCage>, IValidationResult
{
}
