/*
 * Wraps the research settings of a circular preliminary design: steel position from the edge as a
 * Length and allowed steel stress as a Pressure. The maximum and minimum longitudinal ratios and
 * the minimum transversal ratio are plain doubles, and the number of ratio values is an integer.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using System.Collections.Generic;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public interface IValidatableCircularPreliminaryDesignResearchParameters : IValidatableModel<ICircularPreliminaryDesignResearchParameters>
    {
        IValidatableProperty<Length> SteelPositionFromEdge { get; }

        IValidatableProperty<Pressure> SteelSlsAllowedStress { get; }

        IValidatableProperty<double> LongitudinalRatioSteelMax { get; }

        IValidatableProperty<double> LongitudinalRatioSteelMin { get; }

        IValidatableProperty<double> TransversalRatioMin { get; }

        IValidatableProperty<int> RatioSteelNumberOfValues { get; }

        /// <summary>
        /// Each diameter is its own validatable model, so entries are checked individually rather
        /// than as one list value.
        /// </summary>
        List<IValidatableDiameter> DiameterItems { get; }
    }
}
