using System;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation the current value of a pressure is below other pressure
/// </summary>
public class PressureIsBelowValueRule : IValidationRule<Pressure>
{
	private readonly Func<Pressure> _otherPressureGetter;

	private readonly bool _allowEquality;

	private readonly Func<string> _errorMessage;

	private readonly Func<bool> _predicate;

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	/// <summary>
	/// Validation the current value of a pressure is below other pressure
	/// </summary>
	/// <param name="otherValue">Other pressure getter</param>
	/// <param name="allowEquality">If the value can be below or equal the other value</param>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Validation ignorer</param>
	public PressureIsBelowValueRule(Func<Pressure> otherValue, bool allowEquality, Func<string> errorMessage, Func<bool> predicate = null)
	{
		_otherPressureGetter = otherValue;
		_allowEquality = allowEquality;
		_errorMessage = errorMessage;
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

		// The comparison is in megapascals, so the units are normalized. The getter may run twice.
		// A value equal to the bound fails unless equality is allowed.
		if (value.Megapascals > _otherPressureGetter.Invoke().Megapascals ||
		    (!_allowEquality && (value.Megapascals == _otherPressureGetter.Invoke().Megapascals)))
		{
			ValidationMessage = _errorMessage.Invoke();
			return false;
		}

		return true;
	}
}
