/*
 * Exposes the phasing parameters of whichever case is current for editing and reports each edit to
 * the rest of the program through the messenger. The maximum calculation step goes through an
 * observable wrapper whose change callback sends a Module1 data-changed message. The legend and
 * graph flags are written straight to the model through StackUndo and are followed by a refresh
 * message and a NoImpact data-changed message. SetDatas rebinds the wrapper when the file changes,
 * and Refresh validates it before raising every bound property.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels;
using Providers.DataFormater;
using ViewModels.Shared;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public class PhasageParametersViewModel : UndoableDataVm<IScageFile>, IPhasageParametersViewModel
    {
        public PhasageParametersViewModel(IScageFile scageFile) : base(scageFile)
        {
            // The wrapper and its validator get the parameters object of the case current at
            // construction; SetDatas later gives them the object of the case current then.
            ObservableScageCase = new ObservablePhasageParameters(_project.Phasage.PhasageParameters, () => Notify(DataChangedType.Module1), new ValidatablePhasageParameters(_project.Phasage.PhasageParameters));
        }

        private IObservablePhasageParameters ObservableScageCase { get; set; }

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;
        /// <summary>
        /// Falls back to an empty string when the formatter has no unit for the unit system.
        /// </summary>
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        /// <summary>
        /// Read anew on each access, so every property below follows the case current when it is
        /// read, not the one current at construction.
        /// </summary>
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;
        protected IProjectInfos _projectInfos => _context.ProjectInfos;

        public IObservableProperty<Length> MaxCalculationStep => ObservableScageCase.MaxCalculationStep;
        public bool IsRectangular => _project.CalculationParameters.SectionType == WallSectionType.Rectangular;

        /// <summary>
        /// Reads the ShowPhasesGraph flag rather than a value of its own, so it is true exactly
        /// when ShowPhasesGraph is.
        /// </summary>
        public bool ShowDisplayInitialMoment => _project.Phasage.PhasageParameters.ShowPhasesGraph;
        public bool ShowInitialMoment
        {
            get => _project.Phasage.PhasageParameters.ShowInitialMoment;
            set
            {
                // StackUndo receives the new value, the value being replaced and the property
                // name, and its return value is what gets stored; the three setters below follow
                // the same pattern.
                _project.Phasage.PhasageParameters.ShowInitialMoment = StackUndo(value, _project.Phasage.PhasageParameters.ShowInitialMoment, nameof(ShowInitialMoment));
                RaisePropertyChanged(nameof(ShowInitialMoment));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                // NoImpact is sent for these direct edits, while edits through MaxCalculationStep
                // send Module1 through Notify.
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        public string LeftLegendOfGraph
        {
            get => _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            set
            {
                _project.Phasage.PhasageParameters.LeftLegendOfGraph = StackUndo(value, _project.Phasage.PhasageParameters.LeftLegendOfGraph, nameof(LeftLegendOfGraph));
                RaisePropertyChanged(nameof(LeftLegendOfGraph));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }
        public string RightLegendOfGraph
        {
            get => _project.Phasage.PhasageParameters.RightLegendOfGraph;
            set
            {
                _project.Phasage.PhasageParameters.RightLegendOfGraph = StackUndo(value, _project.Phasage.PhasageParameters.RightLegendOfGraph, nameof(RightLegendOfGraph));
                RaisePropertyChanged(nameof(RightLegendOfGraph));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        public bool ShowPhasesGraph
        {
            get => _project.Phasage.PhasageParameters.ShowPhasesGraph;
            set
            {
                _project.Phasage.PhasageParameters.ShowPhasesGraph = StackUndo(value, _project.Phasage.PhasageParameters.ShowPhasesGraph, nameof(ShowPhasesGraph));
                RaisePropertyChanged(nameof(ShowPhasesGraph));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            // Rebinds the wrapper to the parameters object of the current case in the new file,
            // with a fresh validator over that same object.
            ObservableScageCase.SetModel(_project.Phasage.PhasageParameters, new ValidatablePhasageParameters(_project.Phasage.PhasageParameters));
        }

        public override void Refresh()
        {
            base.Refresh();

            // Validation runs before the notifications, so bindings that re-read
            // MaxCalculationStep see its state after validation.
            ObservableScageCase.Validate();
            RaisePropertyChanged(nameof(LeftLegendOfGraph));
            RaisePropertyChanged(nameof(RightLegendOfGraph));
            RaisePropertyChanged(nameof(MaxCalculationStep));
            RaisePropertyChanged(nameof(ShowDisplayInitialMoment));
            RaisePropertyChanged(nameof(ShowInitialMoment));
            RaisePropertyChanged(nameof(ShowPhasesGraph));
            RaisePropertyChanged(nameof(IsRectangular));
        }

        /// <summary>
        /// Resolves the messenger from the service locator on each call; the callback built in the
        /// constructor calls this with Module1.
        /// </summary>
        protected void Notify(DataChangedType changedType)
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(changedType));
        }
    }
}
