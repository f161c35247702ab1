/*
 * Adds a settable DialogFileName on top of the settable DialogResult.
 */
namespace ViewModels.Shared;

public interface IHandleOpenFileDialog:IHandleValidationDialog
{
	string DialogFileName { get; set; }
}
