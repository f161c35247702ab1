using System;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation to check if the pressure is superior or equal to zero
/// </summary>
public class PressureGreaterOrEqualToZeroValidationRule : IValidationRule<Pressure>
{
	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation to check if the pressure is superior or equal to zero
	/// </summary>
	/// <param name="predicate">Getter to know if we must use validation or not</param>
	public PressureGreaterOrEqualToZeroValidationRule(Func<bool> predicate = null)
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

		// Zero passes and negatives fail. NaN compares false and passes.
		if (value.Value < 0)
		{
			ValidationMessage = Localisation.LocalizationProvider.Get("GreaterOrEqualToZeroErrorMessage");
			return false;
		}

		return true;
	}
}
