/*
 * Main window that binds to itself and hands itself to the Listing, AutomaticActivation,
 * ManualProcedure and Diagnostic controls, so they can toggle IsLoading.
 */
using System.ComponentModel;
using System.Windows;

namespace LicenceManager
{
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        private bool _isLoading;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = this;

            Listing.MainWindow = this;
            AutomaticActivation.MainWindow = this;
            ManualProcedure.MainWindow = this;
            Diagnostic.MainWindow = this;
        }

        /// <summary>
        /// Set by the tabs while they work, from their workers too: the window is locked meanwhile.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                // The change is raised on every set, even when the value is unchanged.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoading)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
