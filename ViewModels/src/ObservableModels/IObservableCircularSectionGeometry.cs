/*
 * An observable model for ICircularSectionGeometry with validation results; its only value is
 * Diameter, an observable Length.
 */
using ScageBusinessLibrary.CalcParameters;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableCircularSectionGeometry : IObservableModel<ICircularSectionGeometry, IValidatableCircularSectionGeometry>, IValidationResult
{
	IObservableProperty<Length> Diameter { get; }
}
