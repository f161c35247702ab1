// Replaces gong-wpf-dragdrop's DragDrop attached properties: IsDragSource starts a WPF drag with the
// data context of the pressed item; IsDropTarget hands the WPF drag events of an element to its
// DropHandler (or to its DataContext when that is an IDropTarget) and applies the handler's answer.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace GongSolutions.Wpf.DragDrop
{
    public static class DragDrop
    {
        private const string DataFormat = "DraggedItem";
        private static Point _dragStart;
        private static object _pressedItem;
        private static Adorner _adorner;

        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached(
            "DropHandler", typeof(IDropTarget), typeof(DragDrop), new PropertyMetadata(null));

        public static bool GetIsDragSource(UIElement target) => (bool)target.GetValue(IsDragSourceProperty);

        public static void SetIsDragSource(UIElement target, bool value) => target.SetValue(IsDragSourceProperty, value);

        public static bool GetIsDropTarget(UIElement target) => (bool)target.GetValue(IsDropTargetProperty);

        public static void SetIsDropTarget(UIElement target, bool value) => target.SetValue(IsDropTargetProperty, value);

        public static IDropTarget GetDropHandler(UIElement target) => (IDropTarget)target.GetValue(DropHandlerProperty);

        public static void SetDropHandler(UIElement target, IDropTarget value) => target.SetValue(DropHandlerProperty, value);

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is UIElement element)) return;
            element.PreviewMouseLeftButtonDown -= OnDragSourceMouseDown;
            element.PreviewMouseMove -= OnDragSourceMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += OnDragSourceMouseDown;
                element.PreviewMouseMove += OnDragSourceMouseMove;
            }
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is UIElement element)) return;
            element.AllowDrop = (bool)e.NewValue;
            element.PreviewDragEnter -= OnDragEnter;
            element.PreviewDragOver -= OnDragOver;
            element.PreviewDragLeave -= OnDragLeave;
            element.PreviewDrop -= OnDrop;
            if ((bool)e.NewValue)
            {
                element.PreviewDragEnter += OnDragEnter;
                element.PreviewDragOver += OnDragOver;
                element.PreviewDragLeave += OnDragLeave;
                element.PreviewDrop += OnDrop;
            }
        }

        private static void OnDragSourceMouseDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition((IInputElement)sender);
            _pressedItem = null;
            // A press on a card's value box or combo box, a phase's combo box or a list's scroll bar starts no drag.
            for (var current = e.OriginalSource as DependencyObject; current is Visual && current != sender; current = VisualTreeHelper.GetParent(current))
            {
                if (current is TextBoxBase || current is ComboBox || current is ScrollBar) return;
            }

            _pressedItem = ItemAt((UIElement)sender, e.OriginalSource as DependencyObject);
        }

        private static void OnDragSourceMouseMove(object sender, MouseEventArgs e)
        {
            if (_pressedItem == null || e.LeftButton != MouseButtonState.Pressed) return;
            var delta = e.GetPosition((IInputElement)sender) - _dragStart;
            if (System.Math.Abs(delta.X) < SystemParameters.MinimumHorizontalDragDistance &&
                System.Math.Abs(delta.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            var item = _pressedItem;
            _pressedItem = null;
            System.Windows.DragDrop.DoDragDrop((DependencyObject)sender, new DataObject(DataFormat, item), DragDropEffects.Copy | DragDropEffects.Move);
        }

        private static void OnDragEnter(object sender, DragEventArgs e) => Handle(sender, e, (h, i) => h.DragEnter(i), false);

        private static void OnDragOver(object sender, DragEventArgs e) => Handle(sender, e, (h, i) => h.DragOver(i), true);

        private static void OnDragLeave(object sender, DragEventArgs e)
        {
            RemoveAdorner();
            Handle(sender, e, (h, i) => h.DragLeave(i), false);
        }

        private static void OnDrop(object sender, DragEventArgs e)
        {
            RemoveAdorner();
            Handle(sender, e, (h, i) => h.Drop(i), false);
        }

        private static void Handle(object sender, DragEventArgs e, System.Action<IDropTarget, IDropInfo> call, bool applyAnswer)
        {
            var element = (UIElement)sender;
            // Without a DropHandler and without an IDropTarget data context, this stub leaves the
            // drag to WPF and shows no adorner, unlike gong-wpf-dragdrop, which falls back on its
            // default drop handler.
            var handler = GetDropHandler(element) ?? (element as FrameworkElement)?.DataContext as IDropTarget;
            // Only data that this stub's own drag source put in reaches the handler, so drops from
            // elsewhere, such as files, are ignored here; gong-wpf-dragdrop passes such data on to
            // the handler.
            if (handler == null || !e.Data.GetDataPresent(DataFormat)) return;
            var targetElement = ElementAt(element, e.OriginalSource as DependencyObject);
            var dropInfo = new DropInfo(e.Data.GetData(DataFormat), (targetElement as FrameworkElement)?.DataContext);
            call(handler, dropInfo);
            if (applyAnswer)
            {
                e.Effects = dropInfo.Effects;
                ShowAdorner(targetElement, dropInfo.DropTargetAdorner);
            }

            e.Handled = true;
        }

        private static void ShowAdorner(UIElement target, System.Type adornerType)
        {
            if (_adorner != null && _adorner.AdornedElement == target && _adorner.GetType() == adornerType) return;
            RemoveAdorner();
            if (target == null || adornerType == null) return;
            var layer = AdornerLayer.GetAdornerLayer(target);
            if (layer == null) return;
            _adorner = (Adorner)System.Activator.CreateInstance(adornerType, target);
            layer.Add(_adorner);
        }

        private static void RemoveAdorner()
        {
            if (_adorner == null) return;
            AdornerLayer.GetAdornerLayer(_adorner.AdornedElement)?.Remove(_adorner);
            _adorner = null;
        }

        /// <summary>The item under the pointer: in a list, the item of its container; elsewhere the data context of the innermost element whose data context differs from the container's.</summary>
        private static object ItemAt(UIElement container, DependencyObject source) => (ElementAt(container, source) as FrameworkElement)?.DataContext;

        private static UIElement ElementAt(UIElement container, DependencyObject source)
        {
            // In a list, the item is the one whose item container holds the pointer, however deep the pointer is inside it.
            if (container is ItemsControl list) return source == null ? null : list.ContainerFromElement(source) as UIElement;

            var containerContext = (container as FrameworkElement)?.DataContext;
            for (var current = source; current != null && current != container; current = VisualTreeHelper.GetParent(current))
            {
                if (current is FrameworkElement fe && fe.DataContext != null && fe.DataContext != containerContext)
                {
                    // Walk up to the outermost element that still carries this item, so the adorner covers the whole item.
                    var outer = fe;
                    while (VisualTreeHelper.GetParent(outer) is FrameworkElement parent && parent != container && parent.DataContext == fe.DataContext)
                    {
                        outer = parent;
                    }

                    return outer;
                }

                if (!(current is Visual)) break;
            }

            return null;
        }
    }
}
