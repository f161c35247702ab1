using System;
using SydeNo.Localisation;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation to check if the torque is mandatory or not
/// </summary>
public class TorqueMandatoryRule : IValidationRule<Torque>
{
	private readonly Func<string> _errorMessage;

	private readonly Func<bool> _predicate;


	/// <summary>
	/// Validation to check if the Torque is mandatory or not
	/// </summary>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Getter to know if we must use validation or not</param>
	public TorqueMandatoryRule(Func<string> errorMessage, Func<bool> predicate)
	{
		_errorMessage = errorMessage;
		_predicate = predicate;
	}

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	/// <inheritdoc />
	public bool Check(Torque value)
	{
		// The predicate is required and is invoked without a null check.
		if (!_predicate.Invoke())
		{
			return true;
		}

		// Only NaN counts as missing. The last failure message remains after a pass.
		if (!double.IsNaN(value.Value))
		{
			return true;
		}

		ValidationMessage = _errorMessage.Invoke();
		return false;
	}
}
