/*
 * Wraps a circular longitudinal bar with validatable Ztop and Zbottom lengths and a BarItems list
 * of validatable positioned bar types, each checked on its own.
 */
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public interface IValidatableCircularLongitudinalBar : IValidatableModel<ICircularLongitudinalBar>
    {
        IValidatableProperty<Length> Ztop { get; }

        IValidatableProperty<Length> Zbottom { get; }

        List<IValidatablePositionedBarType> BarItems { get; }

    }
}
