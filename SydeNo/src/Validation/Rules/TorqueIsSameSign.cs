using System;
using SydeNo.Localisation;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation the current value of a torque has the same sign as other torque
/// </summary>
public class TorqueIsSameSign : IValidationRule<Torque>
{
	private readonly Func<ValidatableProperty<Torque>> _otherLengthGetter;

	private readonly bool _allowEquality;

	private readonly Func<String> _errorMessage;

	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation the current value of a torque has the same sign as other torque
	/// </summary>
	/// <param name="otherLengthGetter">Getter of the other torque</param>
	/// <param name="allowEquality">Equality flag</param>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Validation ignorer</param>
	public TorqueIsSameSign(Func<ValidatableProperty<Torque>> otherLengthGetter, bool allowEquality,
		Func<String> errorMessage, Func<bool> predicate = null)
	{
		_otherLengthGetter = otherLengthGetter;
		_allowEquality = allowEquality;
		_errorMessage = errorMessage;
		_predicate = predicate;
	}

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	/// <inheritdoc />
	public bool Check(Torque value)
	{
		ValidationMessage = String.Empty;
		// When the predicate returns false, the rule is skipped and the check passes.
		if (_predicate != null)
		{
			if (!_predicate.Invoke())
			{
				return true;
			}
		}

		// The other torque is read on every check, so its latest value is used.
		var other = _otherLengthGetter.Invoke();

		// The product is negative only when the signs differ, so a zero on either side passes. For
		// example, 5 and -3 give -15 and fail. allowEquality is not read by this check.
		if (value.Value * other.Value.Value < 0)
		{
			ValidationMessage = _errorMessage.Invoke();
			return false;
		}

		return true;
	}
}
