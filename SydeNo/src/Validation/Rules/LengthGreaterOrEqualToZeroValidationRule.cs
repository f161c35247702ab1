using System;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation to check if the length is superior or equal to zero
/// </summary>
public class LengthGreaterOrEqualToZeroValidationRule : IValidationRule<Length>
{
	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation to check if the length is superior or equal to zero
	/// </summary>
	/// <param name="predicate">Getter to know if we must use validation or not</param>
	public LengthGreaterOrEqualToZeroValidationRule(Func<bool> predicate = null)
	{
		_predicate = predicate;
	}

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	/// <inheritdoc />
	public bool Check(Length value)
	{
		// Cleared first so a stale message never stays after a pass.
		ValidationMessage = string.Empty;
		if (_predicate != null)
		{
			if (!_predicate.Invoke())
			{
				return true;
			}
		}

		// Zero passes here. The test reads the value in its own unit, which has the same sign as
		// the value in meters.
		if (value.Value < 0)
		{
			ValidationMessage = Localisation.LocalizationProvider.Get("GreaterOrEqualToZeroErrorMessage");
			return false;
		}

		return true;
	}
}
