/*
 * Attached behavior that tracks the mouse over a panel. It writes the pointer position, measured
 * relative to that panel, into the MouseX and MouseY dependency properties so they can be bound
 * elsewhere. It subscribes to MouseMove when attached and unsubscribes when detached, so a
 * detached panel no longer updates the values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SydeNo.InteractiveDrawing.Control
{
    public class MousePositionBehaviour : Behavior<Panel>
    {
        public static readonly DependencyProperty MouseYProperty = DependencyProperty.Register("MouseY", typeof(double), typeof(MousePositionBehaviour), new PropertyMetadata(0.0));

        public double MouseY
        {
            get { return (double)GetValue(MouseYProperty); }
            set { SetValue(MouseYProperty, value); }
        }

        public static readonly DependencyProperty MouseXProperty = DependencyProperty.Register("MouseX", typeof(double), typeof(MousePositionBehaviour), new PropertyMetadata(0.0));

        public double MouseX
        {
            get { return (double)GetValue(MouseXProperty); }
            set { SetValue(MouseXProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.MouseMove += AssociatedObjectOnMouseMove;
        }

        void AssociatedObjectOnMouseMove(object sender, MouseEventArgs mouseEventArgs)
        {
            // Calling GetPosition with the associated panel gives coordinates relative to that
            // panel, with (0,0) at its top-left corner.
            var position = mouseEventArgs.GetPosition(AssociatedObject);
            MouseX = position.X;
            MouseY = position.Y;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseMove -= AssociatedObjectOnMouseMove;
        }
    }
}
