using System;

namespace SydeNo.ModelUtils;

/// <summary>
/// Model of a value which can be locked or not, if it's locked it uses the getter value
/// </summary>
/// <typeparam name="T">Value Type</typeparam>
public class LockableValue<T> where T: IComparable
{
	/// <summary>
	/// Model of a value which can be locked or not, if it's locked it uses the getter value
	/// </summary>
	/// <param name="getCalculatedValue">Value getter</param>
	/// <param name="defaultUserValue">The default value</param>
	public LockableValue(Func<T> getCalculatedValue, T defaultUserValue)
	{
		_getCalculatedValue = getCalculatedValue;
		_userValue = defaultUserValue;
		// New values start locked and show the calculated value.
		IsLocked = true;
	}

	private T _userValue;

	private readonly Func<T> _getCalculatedValue;

	/// <summary>
	/// The value
	/// </summary>
	public T Value
	{
		// A locked value with a calculated getter returns the calculated value. Without a getter
		// it falls back to the user value.
		get => IsLocked && _getCalculatedValue != null ? _getCalculatedValue.Invoke() : _userValue;
		set
		{
			// Writes are dropped while locked, so unlock first and then set.
			if ( IsLocked ) return;
			_userValue = value;
		}
	}

	/// <summary>
	/// If it's locked or not
	/// </summary>
	public bool IsLocked { get; set; }
}
