/*
 * Wraps a rectangular cage element for validation through two validatable Length levels, Ztop and
 * Zbottom.
 */
using ScageBusinessLibrary.Module2;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.Cage
{
	public interface IValidatableRectangularCageElement : IValidatableModel<IRectangularCageElement>
	{
		IValidatableProperty<Length> Ztop { get; }
		IValidatableProperty<Length> Zbottom { get; }
	}
}
