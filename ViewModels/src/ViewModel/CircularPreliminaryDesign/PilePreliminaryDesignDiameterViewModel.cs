/*
 * Wraps one diameter of the preliminary pile design in an undoable view model over the project
 * file. It exposes the diameter's length value, the project's unit system and the unit label for
 * display. The constructor builds an observable wrapper around the diameter with its own
 * validator. On each change, that wrapper sends a data-changed message tagged with the type given
 * to the constructor. Refresh re-raises the change notifications for all three display properties
 * so the view rereads them.
 */
using SydeNo.ViewModels;
using ScageBusinessLibrary;
using ScageBusinessLibrary.PreliminaryDesign;
using SydeNo.ObservableObjects;
using ViewModels.ObservableModels.CircularPreliminaryDesign;
using GalaSoft.MvvmLight.Messaging;
using static CommonServiceLocator.ServiceLocator;
using ViewModels.Messages;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using SydeNo.ModelUtils;
using Providers.DataFormater;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public class PilePreliminaryDesignDiameterViewModel : UndoableDataVm<IScageFile>, IPilePreliminaryDesignDiameterViewModel
    {
        public IObservableDiameter _observableDiameter;

        public PilePreliminaryDesignDiameterViewModel(IScageFile context, IDiameter diameter, DataChangedType dataChangedType) : base(context)
        {
            Diameter = diameter;
            // The messenger is resolved inside the lambda, so it is looked up from the service
            // locator at each change rather than once here; every message carries the
            // constructor's data-changed type and false.
            _observableDiameter = new ObservableDiameter(diameter, () => Current.GetInstance<IMessenger>().Send(new DataChangedMessage(dataChangedType, false)), new ValidatableDiameter(diameter));
        }

        public IDiameter Diameter { get; }
        private ICircularPreliminaryDesignResearchParameters _model => _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign.CircularPreliminaryDesignResearchParameters;

        public IObservableProperty<UnitsNet.Length> Value => _observableDiameter.Value;

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        /// <summary>
        /// When the formatter gives null for the current unit system, an empty label is shown
        /// instead.
        /// </summary>
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";


        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(Value));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(LengthUnit));
        }
    }
}
