// Replaces gong-wpf-dragdrop's IDropTarget: the handler a drop target hands the drag events to.
namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        /// <summary>Sets Effects (and DropTargetAdorner) on dropInfo to accept the drag; leaving Effects at None refuses it.</summary>
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);

        void DragEnter(IDropInfo dropInfo);

        void DragLeave(IDropInfo dropInfo);
    }
}
