using System;
using SydeNo.Localisation;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation to check if the pressure is superior to zero
/// </summary>
public class PressureGreaterThanZeroValidationRule : IValidationRule<Pressure>
{
	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation to check if the pressure is superior to zero
	/// </summary>
	/// <param name="predicate">Getter to know if we must use validation or not</param>
	public PressureGreaterThanZeroValidationRule(Func<bool> predicate = null)
	{
		_predicate = predicate;
	}

	/// <inheritdoc />
	public bool Check(Pressure value)
	{
		ValidationMessage = string.Empty;

		// When the predicate returns false, the rule is skipped and the check passes.
		if (_predicate != null)
		{
			if (!_predicate.Invoke())
			{
				return true;
			}
		}

		// Zero fails as well as negatives. NaN compares false and passes.
		if (value.Value <= 0)
		{
			ValidationMessage = Localisation.LocalizationProvider.Get("GreaterToZeroErrorMessage");
			return false;
		}

		return true;
	}
}
