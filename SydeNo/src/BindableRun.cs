/*
 * Lets a text run take its text from a data binding: the BoundText dependency property copies
 * every new value into the inherited Run.Text.
 */
using System.Windows;
using System.Windows.Documents;

namespace SydeNo
{
    public class BindableRun : Run
    {
        public string BoundText
        {
            get => (string)this.GetValue(BoundTextProperty);
            set => this.SetValue(BoundTextProperty, value);
        }

        public static readonly DependencyProperty BoundTextProperty =
            DependencyProperty.Register(
                nameof(BoundText),
                typeof(string),
                typeof(BindableRun),
                new PropertyMetadata(onBoundTextChanged));

        /// <summary>
        /// The callback runs when the property value changes; the cast to Run lets it serve this
        /// class and any subclass.
        /// </summary>
        private static void onBoundTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((Run)d).Text = (string)e.NewValue;
    }
}
