/*
 * An observable model for IConcretingColumn, paired with its validatable form and exposing
 * validation results, with XPosition, YPosition and Diameter as observable Length properties.
 */
using ScageBusinessLibrary.SharedCage;
using Providers.Validation.ModelValidation.Cage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

/// <summary>
/// Observable concreting pipe
/// </summary>
public interface IObservableConcretingColumn : IObservableModel<IConcretingColumn, IValidatableConcretingColumn>, IValidationResult
{
    IObservableProperty<Length> XPosition { get; }

    IObservableProperty<Length> YPosition { get; }

    IObservableProperty<Length> Diameter { get; }
}
