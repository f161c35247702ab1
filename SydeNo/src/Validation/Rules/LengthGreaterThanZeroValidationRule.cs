using System;
using SydeNo.Localisation;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation of length superior to zero
/// </summary>
public class LengthGreaterThanZeroValidationRule : IValidationRule<Length>
{
	private readonly Func<bool> _predicate;

	private readonly Func<String> _errorMessage;

	/// <summary>
	/// Validation of length superior to zero
	/// </summary>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Getter to know if we must use validation or not</param>
	public LengthGreaterThanZeroValidationRule(Func<String> errorMessage = null, Func<bool> predicate = null)
	{
		_predicate = predicate;
		_errorMessage = errorMessage;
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

		// Zero fails as well as negatives. NaN compares false, so an empty length passes this
		// rule.
		if (value.Value <= 0)
		{
			// Without a custom message getter, the shared localized text is used.
			if (_errorMessage == null)
			{
				ValidationMessage = Localisation.LocalizationProvider.Get("GreaterToZeroErrorMessage");
			}
			else
			{
				ValidationMessage = _errorMessage.Invoke();
			}

			return false;
		}

		return true;
	}
}
