using GalaSoft.MvvmLight.Command;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using ScageBusinessLibrary;
using ScageBusinessLibrary.PreliminaryDesign;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SydeNo.Localisation;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels.CircularPreliminaryDesign;
using ViewModels.ViewModel.CircularPreliminaryDesign;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    /// <summary>
    /// ViewModel of all available search parameters.
    /// </summary>
    public class PilePreliminaryDesignSearchParametersViewModel : UndoableDataVm<IScageFile>, IPilePreliminaryDesignSearchParametersViewModel
    {
        private readonly IObversableCircularPreliminaryDesignResearchParameters _observableModel;
        private ICommand _addDiameterCommand;
        public ICommand _removeDiameterCommand;

        public ObservableCollection<IPilePreliminaryDesignDiameterViewModel> Diameters { get; protected set; } = new ObservableCollection<IPilePreliminaryDesignDiameterViewModel>();

        /// <summary>
        /// List of regulatory scopes available.
        /// </summary>
        public List<EnumSteelRatioType> RegulatoryScopeList { get; } = new List<EnumSteelRatioType>() { EnumSteelRatioType.NFP94262, EnumSteelRatioType.Personalized };

        /// <summary>
        /// Building project's model.<br />
        /// Used as shortcut to avoid typing _context.ProjectCaseManager.CurrentCase.ScageProject....CircularPreliminaryDesign...CircularPreliminaryDesignResearchParameters each time.
        /// </summary>
        private ICircularPreliminaryDesignResearchParameters _model => _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign.CircularPreliminaryDesignResearchParameters;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="context"></param>
        public PilePreliminaryDesignSearchParametersViewModel(IScageFile context) : base(context)
        {
            _observableModel = new ObversableCircularPreliminaryDesignResearchParameters(_model, RefreshValues,
                new ValidatableCircularPreliminaryDesignResearchParameters(_model, context.ProjectInfos, context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial));
        }

        public ICommand AddDiameterCommand
        {
            get
            {
                if (_addDiameterCommand == null)
                {
                    _addDiameterCommand = new RelayCommand(() =>
                    {
                        Diameter diameter = new Diameter();
                        _model.DiameterItems.Add(diameter);

                        RefreshDiameterList();
                        RaisePropertyChanged(nameof(Diameters));
                        RefreshValues();
                    });
                }
                return _addDiameterCommand;
            }
        }

        public ICommand RemoveDiameterCommand
        {
            get
            {
                if (_removeDiameterCommand == null)
                {
                    _removeDiameterCommand = new RelayCommand<IPilePreliminaryDesignDiameterViewModel>((x) =>
                    {
                        _model.DiameterItems.Remove(x.Diameter);

                        RefreshDiameterList();

                        RaisePropertyChanged(nameof(Diameters));
                        RefreshValues();

                    });
                }
                return _removeDiameterCommand;
            }
        }

        /// <summary>
        /// Name of the currently selected longitudinal steel maximum section.
        /// </summary>
        public string SelectedLongitudinalMaxRegulatoryScopeName => LocalizationProvider.Get($"EnumSteelRatioType_{SelectedLongitudinalMaxRegulatoryScope}");

        /// <summary>
        /// Currently selected longitudinal steel maximum section.
        /// </summary>
        public EnumSteelRatioType SelectedLongitudinalMaxRegulatoryScope
        {
            get => _model.MaximumLongitudinalSteelRatioType;
            set
            {
                _model.MaximumLongitudinalSteelRatioType = StackEnumUndo(value, _model.MaximumLongitudinalSteelRatioType, nameof(SelectedLongitudinalMaxRegulatoryScope));
                RaisePropertyChanged(nameof(SelectedLongitudinalMaxRegulatoryScope));
                RaisePropertyChanged(nameof(ShowLongitudinalRatioSteelMax));
                CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign));
            }
        }
        /// <summary>
        /// Maximum longitudinal steel section admissible ratio.
        /// </summary>
        public IObservableProperty<double> LongitudinalRatioSteelMax => _observableModel.LongitudinalRatioSteelMax;

        /// <summary>
        /// Defines wether the editable steel max section admissible ratio must be shown or not.<br />
        /// True if a user defined regulatory scope is used, false if a regulatory scope is used.
        /// </summary>
        public bool ShowLongitudinalRatioSteelMax => _model.MaximumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized;

        /// <summary>
        /// Name of the currently selected longitudinal steel minimum section.
        /// </summary>
        public string SelectedLongitudinalMinRegulatoryScopeName => LocalizationProvider.Get($"EnumSteelRatioType_{SelectedLongitudinalMinRegulatoryScope}");

        /// <summary>
        /// Currently selected longitudinal steel minimum section.
        /// </summary>
        public EnumSteelRatioType SelectedLongitudinalMinRegulatoryScope
        {
            get => _model.MinimumLongitudinalSteelRatioType;
            set
            {
                _model.MinimumLongitudinalSteelRatioType = StackEnumUndo(value, _model.MinimumLongitudinalSteelRatioType, nameof(SelectedLongitudinalMinRegulatoryScope));
                RaisePropertyChanged(nameof(SelectedLongitudinalMinRegulatoryScope));
                RaisePropertyChanged(nameof(ShowLongitudinalRatioSteelMin));
                CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign));
            }
        }
        /// <summary>
        /// Minimum longitudinal steel section admissible ratio.
        /// </summary>
        public IObservableProperty<double> LongitudinalRatioSteelMin => _observableModel.LongitudinalRatioSteelMin;

        /// <summary>
        /// Defines wether the editable steel min section admissible ratio must be shown or not.<br />
        /// True if a user defined regulatory scope is used, false if a regulatory scope is used.
        /// </summary>
        public bool ShowLongitudinalRatioSteelMin => _model.MinimumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized;

        /// <summary>
        /// Name of the currently selected transversal steel minimum section.
        /// </summary>
        public string SelectedTransversalMinRegulatoryScopeName => LocalizationProvider.Get($"EnumSteelRatioType_{SelectedTransversalMinRegulatoryScope}");

        /// <summary>
        /// Currently selected transversal steel minimum section.
        /// </summary>
        public EnumSteelRatioType SelectedTransversalMinRegulatoryScope
        {
            get => _model.MinimumTransversalSteelRatioType;
            set
            {
                _model.MinimumTransversalSteelRatioType = StackEnumUndo(value, _model.MinimumTransversalSteelRatioType, nameof(SelectedTransversalMinRegulatoryScope));
                RaisePropertyChanged(nameof(SelectedTransversalMinRegulatoryScope));
                RaisePropertyChanged(nameof(ShowTransversalRatioSteelMin));
                CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign));
            }
        }

        /// <summary>
        /// Minimum transversal steel section admissible ratio.
        /// </summary>
        public IObservableProperty<double> TransversalRatioMin => _observableModel.TransversalRatioMin;

        /// <summary>
        /// Defines wether the editable steel min section admissible ratio must be shown or not.<br />
        /// True if a user defined regulatory scope is used, false if a regulatory scope is used.
        /// </summary>
        public bool ShowTransversalRatioSteelMin => _model.MinimumTransversalSteelRatioType == EnumSteelRatioType.Personalized;

        /// <summary>
        /// Steel bars distance from the free wall surface (cover).
        /// </summary>
        public IObservableProperty<Length> SteelPositionFromEdge => _observableModel.SteelPositionFromEdge;

        /// <summary>
        /// Admissible tensile stress for the steel bars used in default SLS design (cracking).
        /// </summary>
        public IObservableProperty<Pressure> SteelSlsAllowedStress => _observableModel.SteelSlsAllowedStress;

        /// <summary>
        /// Number of different value for steel minimum and maximum ratio.
        /// </summary>
        public IObservableProperty<int> RatioSteelNumberOfValues => _observableModel.RatioSteelNumberOfValues;

        /// <summary>
        /// Defines which unit system is currently used.<br />
        /// Used as shortcut to avoid typing _context.ProjectCaseManager.CurrentCase.ScageProject.ProjectInfos.UnitSystem each time one is needed.
        /// </summary>
        public SydeNo.ModelUtils.EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        /// <summary>
        /// Defines the currently used length unit.
        /// </summary>
        public string LengthUnit => Providers.DataFormater.MeterLengthDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";

        /// <summary>
        /// Defines the currently used pressure unit (used for Cracking design).
        /// </summary>
        public string PressureUnit => Providers.DataFormater.PressureDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";

        private void RefreshDiameterList()
        {
            //clear diameter viewmodel's list
            Diameters = new ObservableCollection<IPilePreliminaryDesignDiameterViewModel>();
            //iterate though diameter list
            foreach (IDiameter diameter in _model.DiameterItems)
            {
                Diameters.Add(new PilePreliminaryDesignDiameterViewModel(_context, diameter, DataChangedType.PilePreliminaryDesign) { UndoRootValue = UndoRootValue });
            }
        }
        private void RefreshValues()
        {
            //update every value
            CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign));
        }

        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            //clear Diameters bu creating a new list
            RefreshDiameterList();
            //update model and Validatable model
            _observableModel.SetModel(_model, new ValidatableCircularPreliminaryDesignResearchParameters(_model, _context.ProjectInfos, _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial));
        }

        /// <summary>
        /// Refreshes data manually.<br />
        /// Usually used after an undo or a redo occurs to refresh newly selected data.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            //update everything
            _observableModel.Validate(false);
            RaisePropertyChanged(nameof(SelectedLongitudinalMaxRegulatoryScope));
            RaisePropertyChanged(nameof(SelectedLongitudinalMinRegulatoryScope));
            RaisePropertyChanged(nameof(SelectedTransversalMinRegulatoryScope));

            RaisePropertyChanged(nameof(SteelPositionFromEdge));
            RaisePropertyChanged(nameof(SteelSlsAllowedStress));

            RaisePropertyChanged(nameof(LongitudinalRatioSteelMax));
            RaisePropertyChanged(nameof(LongitudinalRatioSteelMin));
            RaisePropertyChanged(nameof(TransversalRatioMin));
            RaisePropertyChanged(nameof(RatioSteelNumberOfValues));

            RaisePropertyChanged(nameof(ShowLongitudinalRatioSteelMax));
            RaisePropertyChanged(nameof(ShowLongitudinalRatioSteelMin));
            RaisePropertyChanged(nameof(ShowTransversalRatioSteelMin));

            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(PressureUnit));
            RaisePropertyChanged(nameof(Diameters));

            foreach (var diameter in Diameters)
            {
                diameter.Refresh();
            }
        }
    }
}
