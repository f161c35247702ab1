/*
 * Four dialog outcomes; Undefined comes first, so it is the default value.
 */
namespace ViewModels.Shared;

public enum DialogResult
{
	Undefined, Yes, No, Cancel
}
