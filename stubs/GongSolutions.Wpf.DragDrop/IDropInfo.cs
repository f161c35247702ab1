// Replaces gong-wpf-dragdrop's IDropInfo: what is dragged, onto which item, and the handler's answer.
using System;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropInfo
    {
        /// <summary>The dragged item (the data context of the element the drag started on).</summary>
        object Data { get; }

        /// <summary>The data context of the item under the pointer in the drop target, or null.</summary>
        object TargetItem { get; }

        /// <summary>Adorner type to show over the target (see DropTargetAdorners), or null for none.</summary>
        Type DropTargetAdorner { get; set; }

        DragDropEffects Effects { get; set; }
    }

    public class DropInfo : IDropInfo
    {
        public DropInfo(object data, object targetItem)
        {
            Data = data;
            TargetItem = targetItem;
        }

        public object Data { get; }

        public object TargetItem { get; }

        public Type DropTargetAdorner { get; set; }

        public DragDropEffects Effects { get; set; } = DragDropEffects.None;
    }
}
