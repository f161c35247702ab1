/*
 * Declares three pivot choices, named A, B and C, and nothing more.
 */
namespace ScageBusinessLibrary.CalcParameters
{
	public enum EnumPivot { A, B, C, }
}
