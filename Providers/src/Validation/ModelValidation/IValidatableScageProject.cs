/*
 * Aggregates project validation over four nested wrappers: the rectangular cage, the rectangular
 * section geometry, the wall material and the phasage.
 */
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableScageProject : IValidatableModel<IScageProject>
    {
        IValidatableRectangularCage Cage { get; }

        IValidatableRectangularSectionGeometry RectangularSection { get; }

        IValidatableWallMaterial WallMaterial { get; }

        IValidatablePhasage Phasage { get; }
	}
}
