/*
 * Wraps interaction-diagram generator parameters: steel position from the edge, allowed steel
 * stress and an integer number of ratio values. Alongside these sit a MinRatio and MaxRatio pair
 * as doubles and a list of validatable diameters.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using System.Collections.Generic;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
	public interface IValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters : IValidatableModel<IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters>
	{
		IValidatableProperty<Length> SteelPositionFromEdge { get; }

		IValidatableProperty<Pressure> SteelSlsAllowedStress { get; }

		IValidatableProperty<double> MaxRatio { get; }

		IValidatableProperty<double> MinRatio { get; }

		IValidatableProperty<int> RatioSteelNumberOfValues { get; }

		List<IValidatableDiameter> DiameterItems { get; }
	}
}
