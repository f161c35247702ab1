/*
 * Adds a Visible flag to a Grid column. When the flag is false, Width and MinWidth are coerced to
 * zero; when it is true, their set values pass through again. Changing Visible re-runs both
 * coercions. Coercion leaves the base value intact, so hiding and then showing a 2* column
 * restores 2*.
 */
using System.Windows;
using System.Windows.Controls;

namespace LicenceManager.Controls
{
    //mods for binding in Grid Column definition, as a workaround for a visibility property not available
    public class ColumnDefinitionExtended : ColumnDefinition
    {
        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnDefinitionExtended), new PropertyMetadata(true, new PropertyChangedCallback(OnVisibleChanged)));

        public bool Visible
        {
            get
            {
                return (bool)GetValue(VisibleProperty);
            }

            set
            {
                SetValue(VisibleProperty, value);
            }
        }

        /// <summary>
        /// For this type, Width defaults to 1* and MinWidth to 0, and both gain the coerce
        /// callbacks that apply the Visible rule.
        /// </summary>
        static ColumnDefinitionExtended()
        {
            WidthProperty.OverrideMetadata(typeof(ColumnDefinitionExtended), new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), null, new CoerceValueCallback(CoerceWidth)));
            MinWidthProperty.OverrideMetadata(typeof(ColumnDefinitionExtended), new FrameworkPropertyMetadata(0D, null, new CoerceValueCallback(CoerceMinWidth)));
        }

        public static void SetVisible(DependencyObject obj, bool nVisible)
        {
            obj.SetValue(VisibleProperty, nVisible);
        }

        public static bool GetVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(VisibleProperty);
        }

        /// <summary>
        /// Without these calls, the widths would keep their last coerced value until something else
        /// re-evaluated them.
        /// </summary>
        private static void OnVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            obj.CoerceValue(WidthProperty);
            obj.CoerceValue(MinWidthProperty);
        }

        private static object CoerceWidth(DependencyObject obj, object nValue)
        {
            if (!((ColumnDefinitionExtended)obj).Visible)
            {
                return new GridLength(0);
            }

            return nValue;
        }

        /// <summary>
        /// MinWidth must also drop to zero, or a hidden column would keep its minimum size.
        /// </summary>
        private static object CoerceMinWidth(DependencyObject obj, object nValue)
        {
            if (!((ColumnDefinitionExtended)obj).Visible)
            {
                return 0.0;
            }

            return nValue;
        }
    }
}
