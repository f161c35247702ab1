/*
 * Wraps the cage ULS checks view model as the single card of a layout container and forwards its
 * lifecycle to it. Messaging connection and disconnection, SetDatas, Update and Refresh call the
 * base behaviour first and then the card, while ReloadResults and WaitForResults go straight to
 * the card.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Results;
using SydeNo.ViewModels;
using Unity;
using ViewModels.Messages;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.ViewModel.UlsChecks
{
    public class Module2UlsChecksViewModel : LayoutContainerViewModel, IModule2UlsChecksViewModel
    {
      public ICageUlsChecksViewModel CageUlsChecksViewModel { get; }



        /// <summary>
        /// Builds the layout from a one-card list and restores the arrangement from
        /// Options.CalculatorLayout during construction.
        /// </summary>
        [InjectionConstructor]
        public Module2UlsChecksViewModel(ICageUlsChecksViewModel cageUlsChecksViewModel, IScageFile scageFile)
            : base(scageFile)
        {
            CageUlsChecksViewModel = cageUlsChecksViewModel;

            var cards = new List<ICard>
            {
                CageUlsChecksViewModel
            };
            InitializeLayoutWith(cards);

            RestoreLayout(Options.CalculatorLayout);
        }


        public override void ConnectMessaging()
        {
            base.ConnectMessaging();
            CageUlsChecksViewModel.ConnectMessaging();
        }


        private async void ReloadResultsAsync()
        {
            await CageUlsChecksViewModel.ReloadResults();
        }
        /// <summary>
        /// Awaits the card's reload, so callers see it complete, including its early exits.
        /// </summary>
        public async Task ReloadResults()
        {
           await CageUlsChecksViewModel.ReloadResults();
        }


        public override void DisconnectMessaging()
        {
            base.DisconnectMessaging();
            CageUlsChecksViewModel.DisconnectMessaging();
        }

        protected override void SaveLayout()
        {

        }

        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            CageUlsChecksViewModel.SetDatas(scageFile);
        }

        /// <summary>
        /// Reports valid unconditionally; no check is delegated to the card.
        /// </summary>
        public bool IsValid => true;

        public override void Update()
        {
            base.Update();
            CageUlsChecksViewModel.Update();
        }

        public override void Refresh()
        {
            base.Refresh();
            CageUlsChecksViewModel.Refresh();
            
        }

        public void WaitForResults()
        {
            CageUlsChecksViewModel.WaitForResults();
        }
    }
}
