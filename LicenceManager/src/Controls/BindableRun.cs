/*
 * Exposes a bindable BoundText property on a WPF Run and copies each new value into the Run's
 * Text, so inline text can follow a binding.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace LicenceManager.Controls
{
    public class BindableRun : Run
    {
        public static readonly DependencyProperty BoundTextProperty =
         DependencyProperty.Register(
           "BoundText",
           typeof(string),
           typeof(BindableRun),
           new PropertyMetadata(onBoundTextChanged));

        /// <summary>
        /// The copy runs one way only: writing Text directly leaves BoundText unchanged.
        /// </summary>
        private static void onBoundTextChanged(
                        DependencyObject d,
                        DependencyPropertyChangedEventArgs e)
        {
            ((Run)d).Text = (string)e.NewValue;
        }

        public string BoundText
        {
            get { return (string)this.GetValue(BoundTextProperty); }
            set { this.SetValue(BoundTextProperty, value); }
        }
    }
}
