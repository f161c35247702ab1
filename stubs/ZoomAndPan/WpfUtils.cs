// Replaces the ZoomAndPan library's tree helper: finds the nearest parent of a given type.
using System.Windows;
using System.Windows.Media;

namespace ZoomAndPan
{
    public static class WpfUtils
    {
        /// <summary>
        /// The nearest parent of type T up the visual tree, or null when there is none.
        /// </summary>
        public static T FindParentControl<T>(this DependencyObject control) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(control);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return (T)parent;
        }
    }
}
