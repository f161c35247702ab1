/*
 * Wraps the circular longitudinal bar wizard's inputs for validation: an integer N, a Length
 * Position and an AlphaZero held as a UnitsNet Angle.
 */
using ScageBusinessLibrary.CircularCage;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public interface IValidatableCircularLongitudinalBarWizard : IValidatableModel<ICircularLongitudinalBarWizard>
    {
        IValidatableProperty<int> N { get;}

        IValidatableProperty<Length> Position { get; }

		IValidatableProperty<Angle> AlphaZero { get; }
	}
}
