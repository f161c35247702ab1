using System.Windows;
using System.Windows.Media;

namespace SydeNo.InteractiveDrawing.Control
{
    public static class UIHelper
    {
        /// <summary>
        /// Finds a Parent of a given item on the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of the queried item.</typeparam>
        /// <param name="child">A direct or indirect child of the queried item.</param>
        /// <returns>The first parent item that matches the submitted type parameter. 
        /// If not matching item can be found, a null reference is being returned.</returns>
        public static T FindVisualParent<T>(DependencyObject child)
            where T : DependencyObject
        {
            // child must be a Visual or Visual3D, or VisualTreeHelper.GetParent throws.
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null) return null;


            T parent = parentObject as T;

            // The child itself is never tested; the search climbs one level per call until a match
            // or the root.
            return parent ?? FindVisualParent<T>(parentObject);
        }
    }
}
