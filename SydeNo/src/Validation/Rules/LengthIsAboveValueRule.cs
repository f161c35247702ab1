using System;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation the current value of a length is above other length
/// </summary>
public class LengthIsAboveValueRule : IValidationRule<Length>
{
	private readonly Func<Length> _otherLengthGetter;

	private readonly bool _allowEquality;

	private readonly Func<String> _errorMessage;

	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation the current value of a length is above other length
	/// </summary>
	/// <param name="otherValue">Getter of the other length</param>
	/// <param name="allowEquality">If it's above the other value or equals</param>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Validation ignorer</param>
	public LengthIsAboveValueRule(Func<Length> otherValue, bool allowEquality,
		Func<String> errorMessage, Func<bool> predicate = null)
	{
		_otherLengthGetter = otherValue;
		_allowEquality = allowEquality;
		_errorMessage = errorMessage;
		_predicate = predicate;
	}

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

	/// <inheritdoc />
	public bool Check(Length value)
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

		// The getter may be called twice, once for the less-than test and once for the equality
		// test. With allowEquality false, exactly equal meters fail.
		if (value.Meters < _otherLengthGetter.Invoke().Meters ||
		    (!_allowEquality && (value.Meters == _otherLengthGetter.Invoke().Meters)))
		{
			ValidationMessage = _errorMessage.Invoke();
			return false;
		}

		return true;
	}
}
