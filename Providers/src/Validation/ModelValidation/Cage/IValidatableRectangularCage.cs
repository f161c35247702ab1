/*
 * Lets a rectangular cage be validated together with the validatable objects of its elements and
 * its properties.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Module2;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation.Cage
{
    public interface IValidatableRectangularCage : IValidatableModel<IRectangularCage>
    {
        List<IValidatableRectangularCageElement> CageElements { get; }

        IValidatableCageProperties CageProperties { get; }
    }
}
