/*
 * Picks an open or save file dialog; Open is the default.
 */
namespace ViewModels.Shared;

public enum FileDialogType
{
	Open,
	Save
}
