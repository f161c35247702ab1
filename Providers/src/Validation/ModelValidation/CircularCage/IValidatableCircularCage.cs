/*
 * Aggregates validation of a circular cage: a list of validatable cage elements plus one
 * validatable properties object, so the cage is checked part by part.
 */
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public interface IValidatableCircularCage : IValidatableModel<ICircularCage>
    {
        List<IValidatableCircularCageElement> CageElements { get; }

        IValidatableCircularCageProperties CageProperties { get; }
    }
}
