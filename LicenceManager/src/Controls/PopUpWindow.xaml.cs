/*
 * Modal message box. Show builds the window with the message, title, image and button set, shows
 * it as a dialog over its owner, and returns the result stored by the clicked button. The window
 * binds to itself, and the three Show flags decide which buttons appear for the given
 * MessageBoxButton value.
 */
using System.Windows;
using System.Windows.Controls;

namespace LicenceManager.Controls
{
    /// <summary>
    /// The LicenceManager's message box.
    /// </summary>
    public partial class PopUpWindow : Window
    {
        private readonly MessageBoxButton _buttons;

        private PopUpWindow(string message, string title, MessageBoxButton buttons, MessageBoxImage image)
        {
            InitializeComponent();
            DataContext = this;

            Title = title;
            Message = message;
            Image = image;
            _buttons = buttons;
        }

        public string Message { get; }
        public MessageBoxImage Image { get; }
        /// <summary>
        /// YesNoCancel turns on both ShowYesNo and ShowCancel, while OK turns on ShowOk only.
        /// </summary>
        public bool ShowYesNo => _buttons == MessageBoxButton.YesNo || _buttons == MessageBoxButton.YesNoCancel;
        public bool ShowOk => _buttons == MessageBoxButton.OK || _buttons == MessageBoxButton.OKCancel;
        public bool ShowCancel => _buttons == MessageBoxButton.OKCancel || _buttons == MessageBoxButton.YesNoCancel;
        /// <summary>
        /// Stays None when the window is closed without clicking a button.
        /// </summary>
        public MessageBoxResult Result { get; private set; } = MessageBoxResult.None;

        /// <summary>
        /// Shows the message and waits for the button that closes it.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string message, string title, MessageBoxButton buttons, MessageBoxImage image)
        {
            var popUp = new PopUpWindow(message, title, buttons, image) { Owner = owner };
            popUp.ShowDialog();
            return popUp.Result;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each button's Tag must hold a MessageBoxResult; any other Tag makes this cast throw.
            Result = (MessageBoxResult)((Button)sender).Tag;
            Close();
        }
    }
}
