/*
 * Wraps a positioned bar type with a validatable EdgeDistance as a Length and an Alpha as a
 * UnitsNet Angle.
 */
using ScageBusinessLibrary.CircularCage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public interface IValidatablePositionedBarType : IValidatableModel<IPositionedBarType>
    {
        IValidatableProperty<Length> EdgeDistance { get; }
        IValidatableProperty<Angle> Alpha { get; }
    }
}
