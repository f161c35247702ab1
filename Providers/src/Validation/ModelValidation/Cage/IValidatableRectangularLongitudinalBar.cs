/*
 * Wraps a rectangular longitudinal bar for validation through two validatable Length levels, Ztop
 * and Zbottom.
 */
using ScageBusinessLibrary.Module2;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.Cage
{
	public interface IValidatableRectangularLongitudinalBar : IValidatableModel<IRectangularLongitudinalBar>
	{
		IValidatableProperty<Length> Ztop { get; }
		IValidatableProperty<Length> Zbottom { get; }
	}
}
