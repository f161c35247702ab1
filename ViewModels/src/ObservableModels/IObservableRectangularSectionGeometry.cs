/*
 * An observable model for IRectangularSectionGeometry with validation results, exposing Width and
 * Thickness as observable Length.
 */
using ScageBusinessLibrary.CalcParameters;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels;

public interface IObservableRectangularSectionGeometry : IObservableModel<IRectangularSectionGeometry, IValidatableRectangularSectionGeometry>, IValidationResult
{
	IObservableProperty<Length> Width { get; }
	IObservableProperty<Length> Thickness { get; }
}
