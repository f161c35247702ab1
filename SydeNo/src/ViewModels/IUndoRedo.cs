/*
 * Exposes undo and redo as ICommand instances.
 */
using System.Windows.Input;

namespace SydeNo.ViewModels
{
    public interface IUndoRedo
    {
        ICommand HandleUndo { get; }
        ICommand HandleRedo { get; }
    }
}
