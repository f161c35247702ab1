using System.ComponentModel;
using System.Windows;
using SydeNo.ViewModels;
using ViewModels.ViewModel;

namespace Desktop
{
    /// <summary>
    /// Main window: its DataContext is the root view model, whose menu commands, title, footer and current page it shows.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The view model carries its keyboard bindings (undo, redo, new, open, save, save as, print) and starts
            // listening to the undo stack once the window is there.
            if (DataContext is UndoRedoVm viewModel)
            {
                CommandBindings.AddRange(viewModel.CommandBindings);
                viewModel.WindowLoadedCommand.Execute(null);
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (DataContext is IMainViewModel viewModel)
            {
                viewModel.Close();
                e.Cancel = !viewModel.CanBeClosed;
            }
        }
    }
}
