/*
 * Adapts the circular-cage transversal zone view model to steel sections by supplying its own
 * observable zone and notification. The observable zone is wired to a validator and to Notify.
 * Notify reports each edit as a Module1 data-changed message through the messenger fetched from
 * the service locator.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using static CommonServiceLocator.ServiceLocator;
using ViewModels.ObservableModels.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    public class SteelSectionsCircularTransversalZoneViewModel : CircularTransversalZoneViewModel, ISteelSectionsCircularTransversalZoneViewModel
    {
        public SteelSectionsCircularTransversalZoneViewModel(ICircularTransversalZone zone, IScageFile context) : base(zone, context)
        {

        }

        protected override void CreateObservableZone()
        {
            // The validatable zone gets a condition delegate that always returns true.
            _transversalZone = new ObservableCircularTransversalZone(TransversalZone, Notify, new ValidatableCircularTransversalZone(TransversalZone,() => true));
        }

        protected override void Notify()
        {
            Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1, false));
        }
    }
}
