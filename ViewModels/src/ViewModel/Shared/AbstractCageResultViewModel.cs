/*
 * Base view model for cards that show cage results, deciding whether the graph is shown at full
 * strength or dimmed behind a calculate button. The button appears only when automatic calculation
 * is off in the option file and the current case's cage reports a change, and GraphOpacity follows
 * from that. WaitForResults shows the reloading indicator, and subclasses supply ReloadResults.
 * CalculateCommand does no calculation itself; it asks for one by sending a cage data-changed
 * message.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public abstract class AbstractCageResultViewModel : CardViewModel, IAbstractCageResultViewModel
    {
        private Visibility _graphReloadingVisibility;
        /// <summary>
        /// These properties read through _context on each access, so they follow whichever case is
        /// current at that moment.
        /// </summary>
        protected IProjectInfos _projectInfos => _context.ProjectInfos;
        protected IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;

        public Visibility GraphReloadingVisibility
        {
            get { return _graphReloadingVisibility; }
            set
            {
                Set(ref _graphReloadingVisibility, value);
            }
        }

        protected AbstractCageResultViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        public void WaitForResults()
        {
            GraphReloadingVisibility = Visibility.Visible;
            // Set raises a notification only when the value changes, so this extra raise makes
            // bindings re-read the property even when it was already Visible.
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
        }

        public abstract Task ReloadResults();

        public override void Refresh()
        {
            base.Refresh();

            // These properties are derived from option and cage state that change without
            // notifying this class, so Refresh re-raises them.
            RaisePropertyChanged(nameof(ShowCalculateButton));
            RaisePropertyChanged(nameof(GraphOpacity));
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
        }

        public bool ShowCalculateButton
        {
            get
            {
                // The option is looked up on each read, so a changed setting takes effect at the
                // next Refresh.
                bool calculateAutomatically = CommonServiceLocator.ServiceLocator.Current.GetInstance<IOptionFile>()
                    .CalculateAutomatically;
                if (calculateAutomatically)
                {
                    return false;
                }

                if (_project.Cage.HasChanged)
                {
                    return true;
                }

                return false;
            }
        }

        public double GraphOpacity
        {
            get
            {
                // With automatic calculation off and the cage changed, the button shows and the
                // graph is dimmed to 0.2. In every other case the opacity is 1.
                if (!ShowCalculateButton)
                {
                    return 1;
                }

                return 0.2;
            }
        }

        

        private ICommand _calculateCommand;

        public ICommand CalculateCommand
        {
            get
            {
                // The command is created on first read and the same instance is returned after
                // that.
                return _calculateCommand ?? (_calculateCommand =
                                                 new RelayCommand(() =>
                                                     {
                                                         // The message carries DataChangedType.Cage with the
                                                         // flag true and goes to whatever receivers are
                                                         // registered with the messenger.
                                                         CommonServiceLocator.ServiceLocator.Current
                                                               .GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Cage, true));
                                                     }
                                                 ));
            }
        }
    }
}
