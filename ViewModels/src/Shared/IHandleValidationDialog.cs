/*
 * Holds a settable DialogResult through which a dialog's outcome is stored and read.
 */
namespace ViewModels.Shared;

public interface IHandleValidationDialog
{
	DialogResult DialogResult { get; set; }
}
