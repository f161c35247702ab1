/*
 * Exposes a rectangular longitudinal bar for editing and display. Ztop and Zbottom go through an
 * observable wrapper that carries a validation object built with the project info. The wrapper
 * calls RefreshValues on edits, which re-raises those two properties and broadcasts a cage
 * data-changed message. The other properties read the model directly, while Errors, ErrorColor and
 * IsValid reflect the wrapper's validation result. RefreshResults validates the bar and raises all
 * display properties, and Refresh also raises UnitSystem.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using System;
using System.Windows.Media;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels.Cage;

namespace ViewModels.ViewModel.Cage
{
    public class LongitudinalBarViewModel : UndoableDataVm<IScageFile>, ILongitudinalBarViewModel
    {
        private readonly IObservableRectangularLongitudinalBar _longitudinalBar;

        private IProjectInfos _projectInfos => _context.ProjectInfos;


        public LongitudinalBarViewModel(IRectangularLongitudinalBar longitudinalBar, IScageFile scageFile) : base(scageFile)
        {
            LongitudinalBar = longitudinalBar;

            // RefreshValues is passed as the change callback, so edits through Ztop or Zbottom
            // update the view and notify the rest of the cage.
            _longitudinalBar = new ObservableRectangularLongitudinalBar(longitudinalBar, RefreshValues, new ValidatableRectangularLongitudinalBar(longitudinalBar, _projectInfos));
        }

        private void RefreshValues()
        {
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Zbottom));

            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(Messages.DataChangedType.Cage));
        }

        public IObservableProperty<Length> Ztop => _longitudinalBar.Ztop;
        public IObservableProperty<Length> Zbottom => _longitudinalBar.Zbottom;
        public EnumSide Side => _longitudinalBar.Model.Side;
        /// <summary>
        /// Chooses the legend text for the bar's side from the current case's phasing parameters.
        /// Any side other than Left uses the right legend.
        /// </summary>
        public string SideToDisplay => Side == EnumSide.Left ?  _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.PhasageParameters.LeftLegendOfGraph : _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.PhasageParameters.RightLegendOfGraph;
        public Area AvailableSection => Area.FromSquareCentimeters(0);


        /// <summary>
        /// Reads the validation result through the wrapper. It shows "Ok" when valid, otherwise all
        /// errors combined into one string.
        /// </summary>
        public string Errors => IsValid ? "Ok" : ((IValidationResult)_longitudinalBar).AllErrorsInOne;
        public Brush ErrorColor => IsValid ? Brushes.Green : Brushes.OrangeRed;
        public bool IsValid => ((IValidationResult)_longitudinalBar).IsValid;

        public Length Height => _longitudinalBar.Model.GetHeight();
        public int BarCount => _longitudinalBar.Model.BarItems.Count;

        public string PositionCode
        {
            get { return _longitudinalBar.Model.PositionCode; }
            set
            {
                // There is no equality check here. Every set sends a data-changed message,
                // including when the model setter throws and the exception is only logged.
                try
                {
                    _longitudinalBar.Model.PositionCode = value;
                }
                catch (System.Exception ex)
                {
                    ServiceLocator.Current.GetInstance<SydeNo.Logging.ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);

                }
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(Messages.DataChangedType.Cage));
            }
        }
        public string BarType
        {
            get
            {
                return LongitudinalBar.BarType?.Name;
            }
            set
            {
                // A null name is ignored. Re-selecting the same name still resolves the bar type
                // again and sends a message.
                if (value == null)
                    return;
                LongitudinalBar.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(value);

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(Messages.DataChangedType.Cage));
            }
        }
        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        public IRectangularLongitudinalBar LongitudinalBar { get; }

        public void RefreshResults()
        {
            // Validation runs before the notifications, so Errors and ErrorColor reflect the
            // current model.
            _longitudinalBar.Validate(false);
            RaisePropertyChanged(nameof(Side));
            RaisePropertyChanged(nameof(SideToDisplay));
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Zbottom));
            RaisePropertyChanged(nameof(PositionCode));
            RaisePropertyChanged(nameof(BarCount));
            RaisePropertyChanged(nameof(BarType));
            RaisePropertyChanged(nameof(Height));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(ErrorColor));
            RaisePropertyChanged(nameof(Errors));
        }
        /// <summary>
        /// Refresh also raises UnitSystem, which RefreshResults does not.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RefreshResults();
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Zbottom));
            RaisePropertyChanged(nameof(UnitSystem));
        }
    }
}
