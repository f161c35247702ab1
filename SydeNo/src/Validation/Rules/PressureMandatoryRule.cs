using System;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation to check if the Pressure is mandatory or not
/// </summary>
public class PressureMandatoryRule : IValidationRule<Pressure>
{
	private readonly Func<string> _errorMessage;

	private readonly Func<bool> _predicate;


	/// <summary>
	/// Validation to check if the Pressure is mandatory or not
	/// </summary>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Getter to know if we must use validation or not</param>
	public PressureMandatoryRule(Func<string> errorMessage, Func<bool> predicate)
	{
		_errorMessage = errorMessage;
		_predicate = predicate;
	}

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	/// <inheritdoc />
	public bool Check(Pressure value)
	{
		// The predicate is required and is invoked without a null check.
		if (!_predicate.Invoke())
		{
			return true;
		}
		
		// Only NaN counts as missing. The message from a past failure is kept on a pass.
		if (!double.IsNaN(value.Value))
		{
			return true;
		}

		ValidationMessage = _errorMessage.Invoke();
		return false;
	}
}
