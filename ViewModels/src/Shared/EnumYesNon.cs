/*
 * A two-valued choice; Yes is first and so is the default.
 */
namespace ViewModels.Shared;

public enum EnumYesNon
{
	Yes,No
}
