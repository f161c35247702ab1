/*
 * An observable model for the interaction-diagram research parameters with validation results. It
 * holds a steel edge distance as Length, an allowed SLS steel stress as Pressure, a ratio range
 * given by MinRatio and MaxRatio as doubles, and an integer count of values.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign;

public interface IObservableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters : IObservableModel<IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters, IValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters>, IValidationResult
{
	IObservableProperty<Length> SteelPositionFromEdge { get; }
	IObservableProperty<Pressure> SteelSlsAllowedStress { get; }
	IObservableProperty<double> MaxRatio { get; }
	IObservableProperty<double> MinRatio { get; }
	IObservableProperty<int> RatioSteelNumberOfValues { get; }
}
