/*
 * Wraps a circular section geometry whose only validated value is its Diameter, held as a Length.
 */
using ScageBusinessLibrary.CalcParameters;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableCircularSectionGeometry : IValidatableModel<ICircularSectionGeometry>
    {
        IValidatableProperty<Length> Diameter { get; }
    }
}
