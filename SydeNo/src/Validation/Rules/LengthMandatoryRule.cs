using System;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation to check if the length is mandatory or not
/// </summary>
public class LengthMandatoryRule : IValidationRule<Length>
{
	private readonly Func<string> _errorMessage;

	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation to check if the length is mandatory or not
	/// </summary>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Getter to know if we must use validation or not</param>
	public LengthMandatoryRule(Func<string> errorMessage, Func<bool> predicate)
	{
		_errorMessage = errorMessage;
		_predicate = predicate;
	}

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	/// <inheritdoc />
	public bool Check(Length value)
	{
		// The predicate is required here and is invoked without a null check.
		if (!_predicate.Invoke())
		{
			return true;
		}

		// Only NaN counts as missing, so any number, including zero or a negative, passes.
		if (!double.IsNaN(value.Value))
		{
			return true;
		}

		// ValidationMessage is not cleared on a pass, so it keeps the last failure text.
		ValidationMessage = _errorMessage.Invoke();
		return false;
	}
}
