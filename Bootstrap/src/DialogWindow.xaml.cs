/*
 * The constructor binds the wizard view model, shows only the buttons its MessageBoxButton asks
 * for, and then calls Load and sets IsOpened. Each button closes the window through CloseWith,
 * which stores the answer first. OnClosed then clears IsOpened, calls Close on the view model, and
 * hands the stored answer to the callback.
 */
using System;
using System.Windows;
using ViewModels.Shared;

namespace Desktop
{
    /// <summary>
    /// Window around a wizard view model (IHandleWindow): its text and size come from the view model, its page from
    /// the view model's DataTemplate, and its answer goes back through CloseActionCallback.
    /// </summary>
    public partial class DialogWindow : Window
    {
        private readonly IHandleWindow _viewModel;
        private MessageBoxResult _result = MessageBoxResult.Cancel;

        public DialogWindow(IHandleWindow viewModel)
        {
            _viewModel = viewModel;
            // Set before InitializeComponent so the XAML bindings find the view model at once.
            DataContext = viewModel;
            InitializeComponent();

            var buttons = viewModel.MessageBoxButton;
            // A null MessageBoxButton hides the whole button bar.
            Buttons.Visibility = buttons == null ? Visibility.Collapsed : Visibility.Visible;
            OkButton.Visibility = buttons == MessageBoxButton.OK || buttons == MessageBoxButton.OKCancel ? Visibility.Visible : Visibility.Collapsed;
            YesButton.Visibility = NoButton.Visibility =
                buttons == MessageBoxButton.YesNo || buttons == MessageBoxButton.YesNoCancel ? Visibility.Visible : Visibility.Collapsed;
            CancelButton.Visibility = buttons == MessageBoxButton.OKCancel || buttons == MessageBoxButton.YesNoCancel ? Visibility.Visible : Visibility.Collapsed;
            if (buttons == MessageBoxButton.OK)
            {
                _result = MessageBoxResult.OK;
            }

            _viewModel.Load(this);
            // OnOpenDialog reads IsOpened to bring a single-instance window forward instead of
            // opening it again.
            _viewModel.IsOpened = true;
        }

        private void CloseWith(MessageBoxResult result)
        {
            _result = result;
            Close();
        }

        private void OnOk(object sender, RoutedEventArgs e) => CloseWith(MessageBoxResult.OK);

        private void OnYes(object sender, RoutedEventArgs e) => CloseWith(MessageBoxResult.Yes);

        private void OnNo(object sender, RoutedEventArgs e) => CloseWith(MessageBoxResult.No);

        private void OnCancel(object sender, RoutedEventArgs e) => CloseWith(MessageBoxResult.Cancel);

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            _viewModel.IsOpened = false;
            _viewModel.Close();
            // Runs last, so the callback sees a view model that is already closed and no longer
            // marked open.
            _viewModel.CloseActionCallback?.Invoke(_result);
        }
    }
}
