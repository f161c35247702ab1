using System;
using UnitsNet;

namespace SydeNo.Validation.Rules;

/// <summary>
/// Validation the current value of a pressure is between two pressures
/// </summary>
public class PressureIsBetweenRule : IValidationRule<Pressure>
{
	private readonly Func<Pressure> _belowValueGetter;

	private readonly Func<Pressure> _aboveValueGetter;

	private readonly bool _allowEqualityBelow;

	private readonly bool _allowEqualityAbove;

	private readonly Func<string> _errorMessage;

	private readonly Func<bool> _predicate;

	/// <summary>
	/// Validation the current value of a pressure is between two pressures
	/// </summary>
	/// <param name="belowValueGetter">Below pressure getter</param>
	/// <param name="aboveValueGetter">Above pressure getter</param>
	/// <param name="allowEqualityBelow">If the current value can equal the below pressure</param>
	/// <param name="allowEqualityAbove">If the current value can equal the above pressure</param>
	/// <param name="errorMessage">Error message getter</param>
	/// <param name="predicate">Validation ignorer</param>
	public PressureIsBetweenRule(Func<Pressure> belowValueGetter, Func<Pressure> aboveValueGetter,
		bool allowEqualityBelow, bool allowEqualityAbove, Func<string> errorMessage, Func<bool> predicate = null)
	{
		_belowValueGetter = belowValueGetter;
		_aboveValueGetter = aboveValueGetter;
		_allowEqualityBelow = allowEqualityBelow;
		_allowEqualityAbove = allowEqualityAbove;
		_errorMessage = errorMessage;
		_predicate = predicate;
	}

	/// <inheritdoc />
	public string ValidationMessage { get; set; }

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

		// Both bounds are read once per check, so they follow the current values of their sources.
		var below = _belowValueGetter.Invoke();
		var above = _aboveValueGetter.Invoke();

		// Being outside either bound fails. Each equality flag decides whether a value exactly on
		// its bound fails. Ordering uses the operators, while the equality tests compare
		// kilopascals, so the bounds must satisfy below <= above or no value passes.
		if (value < below ||
		    (!_allowEqualityBelow && (value.Kilopascals == below.Kilopascals)) ||
		    (value > above ||
		     (!_allowEqualityAbove && (value.Kilopascals == above.Kilopascals))))
		{
			ValidationMessage = _errorMessage.Invoke();
			return false;
		}

		return true;
	}
}
