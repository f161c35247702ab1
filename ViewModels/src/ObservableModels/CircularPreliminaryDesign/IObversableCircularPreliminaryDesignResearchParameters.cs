/*
 * An observable model for ICircularPreliminaryDesignResearchParameters with validation results.
 * Beyond the edge distance, SLS stress and integer value count, it holds three double ratios, a
 * longitudinal maximum and minimum plus TransversalRatioMin, where the interaction-diagram variant
 * has only one ratio pair.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign;

public interface IObversableCircularPreliminaryDesignResearchParameters : IObservableModel<ICircularPreliminaryDesignResearchParameters, IValidatableCircularPreliminaryDesignResearchParameters>, IValidationResult
{
	IObservableProperty<Length> SteelPositionFromEdge { get; }
	IObservableProperty<Pressure> SteelSlsAllowedStress { get; }
	IObservableProperty<double> LongitudinalRatioSteelMax { get; }
	IObservableProperty<double> LongitudinalRatioSteelMin { get; }
	IObservableProperty<double> TransversalRatioMin { get; }
	IObservableProperty<int> RatioSteelNumberOfValues { get; }
}
