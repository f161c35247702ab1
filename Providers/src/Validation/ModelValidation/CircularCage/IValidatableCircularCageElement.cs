/*
 * Wraps a circular cage element with validatable Ztop and Zbottom lengths, and nests lists of
 * validatable longitudinal bars and transversal zones beneath it.
 */
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public interface IValidatableCircularCageElement : IValidatableModel<ICircularCageElement>
    {
        IValidatableProperty<Length> Ztop { get; }
        IValidatableProperty<Length> Zbottom { get; }

        List<IValidatableCircularLongitudinalBar> LongitudinalBars { get; }

        /// <summary>
        /// Despite its name, this list holds transversal-zone wrappers rather than individual bars.
        /// </summary>
        List<IValidatableCircularTransversalZone> TransversalBars { get; }

    }
}
