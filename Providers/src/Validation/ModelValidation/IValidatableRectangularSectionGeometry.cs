/*
 * Wraps a rectangular section geometry whose Width and Thickness are validated as UnitsNet Length
 * values.
 */
using ScageBusinessLibrary.CalcParameters;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableRectangularSectionGeometry : IValidatableModel<IRectangularSectionGeometry>
    {
        IValidatableProperty<Length> Width { get; }
        IValidatableProperty<Length> Thickness { get; }
    }
}
