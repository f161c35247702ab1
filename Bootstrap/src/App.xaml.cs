using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;

namespace Desktop
{
    /// <summary>
    /// The desktop program's start: fills the container, hooks the dialog messages and opens the main window on the
    /// root view model.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Bootstrap.Bootstrap.BootstrapInitialize(false);
            DialogMessageHandlers.Register(ServiceLocator.Current.GetInstance<IMessenger>());

            // MainViewModel builds a new root view model on each read, so it is read once.
            var mainWindow = new MainWindow { DataContext = Bootstrap.Bootstrap.MainViewModel };
            MainWindow = mainWindow;
            mainWindow.Show();
        }
    }
}
