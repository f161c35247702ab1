using System;
using GalaSoft.MvvmLight.CommandWpf;
using SydeNo.Localisation;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation the current value of a length is below other length
/// </summary>
public class IsBelowRule : IValidationRule<Length>
{
	private readonly Func<IValidatableProperty<Length>> _otherLengthGetter;

	private readonly bool _allowEquality;

	private readonly Func<String> _errorMessage;

	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation the current value of a length is below other length
	/// </summary>
	/// <param name="otherLengthGetter">Getter of the other length</param>
	/// <param name="allowEquality">If it's below the other value or equals</param>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Validation ignorer</param>
	public IsBelowRule(Func<IValidatableProperty<Length>> otherLengthGetter, bool allowEquality,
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
	public bool Check(Length value)
	{
		// The message is cleared first so a message from an earlier failure never outlives a
		// passing check.
		ValidationMessage = String.Empty;
		if (_predicate != null)
		{
			// A predicate that returns false turns the rule off, and the check passes with an
			// empty message.
			if (!_predicate.Invoke())
			{
				return true;
			}
		}

		// The other property's value is read at each check, so the bound follows later edits to
		// that property.
		var other = _otherLengthGetter.Invoke();
		// Fails when the value is above the other length, or equal to it unless equality is
		// allowed. Both sides compare in meters, so mixed units compare correctly.
		if (value.Meters > other.Value.Meters ||
		    (!_allowEquality && (value.Meters == other.Value.Meters)))
		{
			ValidationMessage = _errorMessage.Invoke();
			return false;
		}

		return true;
	}
}
