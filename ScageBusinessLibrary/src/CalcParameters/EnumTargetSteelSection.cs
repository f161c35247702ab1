/*
 * Chooses whether a steel section means the available amount or the needed amount.
 */
namespace ScageBusinessLibrary.CalcParameters
{
	public enum EnumTargetSteelSection { AvailableSteelSection, NeededSteelSection }
}
