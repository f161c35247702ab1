/*
 * Names a layout item's type and records whether it is minimized.
 */
namespace ScageBusinessLibrary.Options;

public interface ILayoutableItem
{
    string TypeName { get; set; }
    bool IsMinimized { get; set; }
}
