/*
 * Turns the current case's circular interaction-diagram search parameters into bindable view
 * state: the steel ratio limits, steel position and allowed stress, the number of ratio values,
 * and an editable list of pile diameters. The model is never cached; every access to _model reads
 * it again from the current case of the context, so it follows a new file after SetDatas. Scalar
 * fields go through an observable wrapper that validates against the project infos and wall
 * material. Any edit writes to the model first, then rebuilds or re-notifies the view, and finally
 * broadcasts a DataChangedMessage so that other views can react.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.PreliminaryDesign;
using System.Collections.Generic;
using System.Windows.Input;
using SydeNo;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using ViewModels.ObservableModels.CircularPreliminaryDesign;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using System.Collections.ObjectModel;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public class InteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel : UndoableDataVm<IScageFile>, IInteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel
    {


        #region Fields
        /// <summary>
        /// Wraps the model bound at construction; SetDatas must rebind it with SetModel, because it
        /// does not follow _model on its own.
        /// </summary>
        private readonly IObservableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters _observableModel;
        private ICommand _addDiameterCommand;

        /// <summary>
        /// Created on first read of RemoveDiameterCommand and reused after that.
        /// </summary>
        public ICommand _removeDiameterCommand;
        #endregion


        #region Properties
        /// <summary> The diameters list in view </summary>
        public ObservableCollection<IPilePreliminaryDesignDiameterViewModel> Diameters { get; protected set; } = new ObservableCollection<IPilePreliminaryDesignDiameterViewModel>();

        /// <summary> The typed model </summary>
        private IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters _model
        {
            // Walks the full chain from the context on each read, so it always reflects the case
            // that is current at that moment.
            get => _context.ProjectCaseManager.CurrentCase.ScageProject.CircularPreliminaryDesign.InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters;
        }

        /// <summary>
        /// Only these two scopes are offered as choices for the minimum and maximum ratio types.
        /// </summary>
        public List<EnumSteelRatioType> RegulatoryScopeList { get; } = new List<EnumSteelRatioType>()
        {
            EnumSteelRatioType.Personalized,
            EnumSteelRatioType.NFP94262
        };
        #endregion


        #region Commands
        /// <summary> The command to add a diameter list </summary>
        public ICommand AddDiameterCommand
        {
            get
            {
                // The command is created on the first read and the same instance is returned
                // afterwards.
                if (_addDiameterCommand == null)
                    _addDiameterCommand = new RelayCommand(() =>
                    {
                        // Adds a default Diameter to the model. The view list is then rebuilt as a
                        // new collection, which is why the change to Diameters must be raised
                        // explicitly.
                        Diameter c = new Diameter();
                        _model.DiameterItems.Add(c);
                        RefreshDiameterList();
                        RaisePropertyChanged(nameof(Diameters));
                        RefreshValues();
                    });

                return _addDiameterCommand;
            }
        }

        /// <summary> The command to remove a diameter list </summary>
        public ICommand RemoveDiameterCommand
        {
            get
            {
                if (_removeDiameterCommand == null)
                    _removeDiameterCommand = new RelayCommand<IPilePreliminaryDesignDiameterViewModel>(x =>
                    {
                        // The command parameter must be a diameter view model; its wrapped
                        // Diameter is what gets removed from the model list.
                        _model.DiameterItems.Remove(x.Diameter);
                        RefreshDiameterList();
                        RaisePropertyChanged(nameof(Diameters));
                        RefreshValues();
                    });
                return _removeDiameterCommand;
            }
        }
        #endregion


        #region CommandBindings
        /// <summary>
        /// Builds a localisation key from the enum name; for example, NFP94262 gives the key
        /// "EnumSteelRatioType_NFP94262".
        /// </summary>
        public string SelectedMaxRatioRegulatoryScopeName => LocalizationProvider.Get(string.Format("EnumSteelRatioType_{0}", SelectedMaxRatioRegulatoryScope));

        /// <inheritdoc cref= "IMomentCurve.MaximumLongitudinalSteelRatioType">
        /// <summary> Maximum ratio type </summary>
        public EnumSteelRatioType SelectedMaxRatioRegulatoryScope
        {
            set
            {
                // The value stored in the model is the one StackEnumUndo returns, given the new
                // value and the previous one. ShowMaxRatio depends on this type, so it is
                // re-raised as well.
                _model.MaximumLongitudinalSteelRatioType = StackEnumUndo(value, _model.MaximumLongitudinalSteelRatioType);
                RaisePropertyChanged(nameof(SelectedMaxRatioRegulatoryScope));
                RaisePropertyChanged(nameof(ShowMaxRatio));
                RefreshValues();
            }
            get => _model.MaximumLongitudinalSteelRatioType;
        }

        /// <inheritdoc cref= "IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters.MaximumLongitudinalSteelRatioStart">
        public IObservableProperty<double> MaxRatio => _observableModel.MaxRatio;

        /// <summary> Is the maximum ratio shown </summary>
        public bool ShowMaxRatio => _model.MaximumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized;

        /// <summary>
        /// Uses the same key pattern as the maximum scope name, applied to the minimum ratio type.
        /// </summary>
        public string SelectedMinRatioRegulatoryScopeName => LocalizationProvider.Get(string.Format("EnumSteelRatioType_{0}", SelectedMinRatioRegulatoryScope));
        /// <inheritdoc cref= "IMomentCurve.MinimumLongitudinalSteelRatioType">
        /// <summary> Minimum ratio type </summary>
        public EnumSteelRatioType SelectedMinRatioRegulatoryScope
        {
            set
            {
                // Same sequence as the maximum setter: store through the undo helper, notify the
                // type and its visibility flag, then broadcast.
                _model.MinimumLongitudinalSteelRatioType = StackEnumUndo(value, _model.MinimumLongitudinalSteelRatioType);
                RaisePropertyChanged(nameof(SelectedMinRatioRegulatoryScope));
                RaisePropertyChanged(nameof(ShowMinRatio));
                RefreshValues();
            }
            get => _model.MinimumLongitudinalSteelRatioType;
        }

        /// <inheritdoc cref= "IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters.MinimumLongitudinalSteelRatioStart">
        public IObservableProperty<double> MinRatio => _observableModel.MinRatio;

        /// <summary> Is the minimum ratio shown </summary>
        public bool ShowMinRatio => _model.MinimumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized;

        /// <inheritdoc cref= "IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters.SteelPositionFromEdge">
        public IObservableProperty<UnitsNet.Length> SteelPositionFromEdge => _observableModel.SteelPositionFromEdge;

        /// <inheritdoc cref= "IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters.SteelSlsAllowedStress">
        public IObservableProperty<UnitsNet.Pressure> SteelSlsAllowedStress => _observableModel.SteelSlsAllowedStress;

        /// <inheritdoc cref= "IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters.RatioSteelNumberOfValues">
        public IObservableProperty<int> RatioSteelNumberOfValues => _observableModel.RatioSteelNumberOfValues;

        /// <summary>The current unit system </summary>
        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        /// <summary>The unit of a length </summary>
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";

        /// <summary>The unit of a pressure </summary>
        public string PressureUnit => PressureDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";
        #endregion


        #region Constructors
        /// <summary>
        /// Passes RefreshValues to the observable wrapper so that edits made through it also
        /// broadcast a data change; its validator reads the project infos and the current case's
        /// wall material.
        /// </summary>
        public InteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel(IScageFile context) : base(context)
        {
            _observableModel = new ObservableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(_model, RefreshValues,
            new ValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(_model,
            context.ProjectInfos, context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial));
        }
        #endregion


        #region Methods
        /// <summary>
        ///  Reset the displayed diameter list
        /// </summary>
        private void RefreshDiameterList()
        {
            // Replaces the collection instead of clearing it, so bindings only see the new list
            // after Diameters is raised. Each item shares this view model's UndoRootValue and
            // reports changes under the interaction-diagram change type.
            Diameters = new ObservableCollection<IPilePreliminaryDesignDiameterViewModel>();
            foreach (var diameter in _model.DiameterItems)
            {
                Diameters.Add(new PilePreliminaryDesignDiameterViewModel(_context, diameter, Messages.DataChangedType.CircularPreliminaryDesignInteractionDiagram) { UndoRootValue = UndoRootValue });
            }
        }

        /// <summary>
        ///  Refresh the displayed values
        /// </summary>
        private void RefreshValues() => ServiceLocator.Current.GetInstance<IMessenger>().Send(new Messages.DataChangedMessage(Messages.DataChangedType.CircularPreliminaryDesignInteractionDiagram, false));
        #endregion


        #region IUndoableVm implementation
        /// <summary>
        ///  Set the underlying scage project
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            // The base call must run first so that _context is the new file before _model and the
            // validator read from it.
            base.SetDatas(scageFile);
            RefreshDiameterList();
            _observableModel.SetModel(_model, new ValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(_model,
            _context.ProjectInfos, _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial));
        }

        /// <summary>
        ///  Refresh the view from the model data
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Revalidates before the notifications below, so the bound fields show up-to-date
            // validation state.
            _observableModel.Validate(false);
            RaisePropertyChanged(nameof(SteelPositionFromEdge));
            RaisePropertyChanged(nameof(SteelSlsAllowedStress));
            RaisePropertyChanged(nameof(SelectedMaxRatioRegulatoryScope));
            RaisePropertyChanged(nameof(SelectedMinRatioRegulatoryScope));
            RaisePropertyChanged(nameof(ShowMaxRatio));
            RaisePropertyChanged(nameof(ShowMinRatio));
            RaisePropertyChanged(nameof(MaxRatio));
            RaisePropertyChanged(nameof(MinRatio));
            RaisePropertyChanged(nameof(RatioSteelNumberOfValues));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(PressureUnit));
            RaisePropertyChanged(nameof(Diameters));
            // Child diameter view models are refreshed after the list itself has been re-raised.
            foreach (var diameter in Diameters)
                diameter.Refresh();
        }
        #endregion
    }
}
