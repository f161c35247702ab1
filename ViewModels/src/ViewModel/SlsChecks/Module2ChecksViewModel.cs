/*
 * Container view model for SLS checks that hosts a single card, the cage checks view model, in a
 * layout. Messaging connection and disconnection, Update, Refresh and SetDatas run the base
 * behaviour first and then forward to that card. Reloading and WaitForResults are forwarded to the
 * card directly. The layout is restored from Options.CalculatorLayout at construction, and
 * SaveLayout is overridden with an empty body.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;
using Unity;

namespace ViewModels.ViewModel.SlsChecks
{
    public class Module2ChecksViewModel : LayoutContainerViewModel, IModule2ChecksViewModel, IContainsResultViewModel
    {
        public ICageChecksViewModel CageChecksViewModel { get; }

        /// <summary>
        /// IsValid returns true on every read.
        /// </summary>
        public bool IsValid => true;

        [InjectionConstructor]
        public Module2ChecksViewModel(ICageChecksViewModel cageChecksViewModel, IScageFile scageFile) : base(scageFile)
        {
            CageChecksViewModel = cageChecksViewModel;

            var cards = new System.Collections.Generic.List<ICard>
            {
                CageChecksViewModel,
            };
            // The layout must be initialised with its cards before a saved layout can be restored
            // onto it.
            InitializeLayoutWith(cards);

            RestoreLayout(Options.CalculatorLayout);
        }

        public override void ConnectMessaging()
        {
            base.ConnectMessaging();

            CageChecksViewModel.ConnectMessaging();
        }

        public override void Update()
        {
            base.Update();

            CageChecksViewModel.Update();
        }

        public override void Refresh()
        {
            base.Refresh();


            CageChecksViewModel.Refresh();
        }

        public void ReloadResultsAsync()
        {
            // Despite its name, this method blocks the caller until the card's reload finishes.
            // Any failure surfaces wrapped in an AggregateException.
            CageChecksViewModel.ReloadResults().Wait();
        }

        public async Task ReloadResults()
        {
            // Awaitable form of the reload; exceptions from the card pass to the caller unwrapped.
            await CageChecksViewModel.ReloadResults();
        }

        public override void DisconnectMessaging()
        {
            base.DisconnectMessaging();
            CageChecksViewModel.DisconnectMessaging();
        }

        protected override void SaveLayout()
        {
        }

        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);

            CageChecksViewModel.SetDatas(scageFile);
        }

        public void WaitForResults()
        {
            CageChecksViewModel.WaitForResults();
        }
    }
}
