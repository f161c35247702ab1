/*
 * An observable model for IDiameter with validation results; its one member, Value, is an
 * observable Length.
 */
using SydeNo.ObservableObjects;
using UnitsNet;
using ScageBusinessLibrary.PreliminaryDesign;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign;

public interface IObservableDiameter : IObservableModel<IDiameter, IValidatableDiameter>, IValidationResult
{
    IObservableProperty<Length> Value { get; }
}
