using ScageBusinessLibrary;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableCalculator : IValidatableModel<IReinforcedConcreteCalculator>
    {
        /// <summary>
        /// Wall material and the two section shapes of one calculator.
        /// </summary>
        IValidatableWallMaterial WallMaterial { get; }

        IValidatableRectangularSectionGeometry RectangularSection { get; }

        IValidatableCircularSectionGeometry CircularSection { get; }
    }
}
