/*
 * Hosts the cage editor card and the cage result card in one layout and forwards its lifecycle
 * calls to them. The design-time constructor builds its own children, while the injected
 * constructor receives them. Both constructors register the two cards and restore the layout
 * stored in Options.CalculatorLayout. Clicks on the graphics arrive through the messenger and
 * become a personalised level on whichever cage element editor is current. ReloadResults waits for
 * the result card to finish before the editor recomputes its calculated values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

using CommonServiceLocator;

using GalaSoft.MvvmLight.Messaging;

using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;

using System.Windows;

using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Cage
{
    public class Module2EditorViewModel : LayoutContainerViewModel, IModule2EditorViewModel
    {
        private IRectangularCage _cage => _context.ProjectCaseManager.CurrentCase.ScageProject.Cage;

        /// <summary>
        /// Outside design mode the base receives null and the body below throws, so this
        /// parameterless path only completes under a designer.
        /// </summary>
        public Module2EditorViewModel() : base(GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            // The default value of the designer property metadata is true only under a design
            // host, which detects design time without needing an element instance.
            if (!(bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement)).Metadata.DefaultValue)
            {
                throw new Exception("Design mode only constructor");
            }

            this.CageEditorViewModel = new CageEditorViewModel();
            this.CageResultViewModel = new CageResultViewModel();
            var cards = new List<ICard>()
            {
                this.CageEditorViewModel,
                this.CageResultViewModel
            };

            this.InitializeLayoutWith(cards);
            this.RestoreLayout(Options.CalculatorLayout);
        }

        [Unity.InjectionConstructor]
        public Module2EditorViewModel(ICageEditorViewModel cageEditorViewModel, ICageResultViewModel cageResultViewModel, IScageFile scageFile) : base(scageFile)
        {
            this.CageEditorViewModel = cageEditorViewModel;
            this.CageResultViewModel = cageResultViewModel;

            var cards = new List<ICard>()
            {
                this.CageEditorViewModel,
                this.CageResultViewModel
            };

            this.InitializeLayoutWith(cards);
            this.RestoreLayout(Options.CalculatorLayout);
        }

        public override void ConnectMessaging()
        {
            base.ConnectMessaging();

            // The children are connected along with this container, so DisconnectMessaging has to
            // disconnect both of them as well.
            CageEditorViewModel.ConnectMessaging();
            CageResultViewModel.ConnectMessaging();

            var messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            messenger.Register<Messages.GraphicalClickMessage>(this, OnGraphicalClickMessage);
        }

        private void OnGraphicalClickMessage(Messages.GraphicalClickMessage msg)
        {
            // The null-conditional operator ignores the click when no cage element editor is
            // current.
            this.CageEditorViewModel.CurrentCageElementEditorViewModel?.AddPersonnalizedLevel(msg.Level);
        }

        public override void Update()
        {
            base.Update();
            // Only the editor is updated here, and the result card is touched only by Refresh,
            // SetDatas and the result methods.
            this.CageEditorViewModel.Update();
        }

        public override void Refresh()
        {
            base.Refresh();
            this.CageEditorViewModel.Refresh();
            this.CageResultViewModel.Refresh();
        }

        public override void DisconnectMessaging()
        {
            base.DisconnectMessaging();

            CageEditorViewModel.DisconnectMessaging();
            CageResultViewModel.DisconnectMessaging();
        }

        protected override void SaveLayout()
        {
        }

        public override void SetDatas(IScageFile scageFile)
        {
            this.CageEditorViewModel.SetDatas(scageFile);
            this.CageResultViewModel.SetDatas(scageFile);
        }

        public void WaitForResults()
        {
            CageResultViewModel.WaitForResults();
        }

        public async Task ReloadResults()
        {
            // The editor's calculated values are refreshed only after the results have finished
            // reloading, so they read the new results.
            await CageResultViewModel.ReloadResults();
            CageEditorViewModel.RefreshCalculated();
        }

        public ICageEditorViewModel CageEditorViewModel { get; }

        public ICageResultViewModel CageResultViewModel { get; }

        public bool IsValid => CageEditorViewModel.IsValid;
    }
}
