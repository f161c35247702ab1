/*
 * Opens the main window once the base startup has run.
 */
using System.Windows;

namespace LicenceManager
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
