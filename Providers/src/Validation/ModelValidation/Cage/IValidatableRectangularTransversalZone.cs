/*
 * Wraps a rectangular transversal zone for validation through a Ztop level and a Spacing, both
 * Lengths.
 */
using ScageBusinessLibrary.Module2;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.Cage
{
	public interface IValidatableRectangularTransversalZone : IValidatableModel<IRectangularTransversalZone>
	{
		IValidatableProperty<Length> Ztop { get; }
		IValidatableProperty<Length> Spacing { get; }
	}
}
