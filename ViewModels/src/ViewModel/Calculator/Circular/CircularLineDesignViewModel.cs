/*
 * One calculation line of the circular section calculator. It holds the design parameters and
 * keeps three things in step with them: the longitudinal bar view model, the transversal zone view
 * model and a list of load view models that mirrors DesignParameters.Loads one for one. AddLine,
 * DuplicateLine and RemoveLine change the view list and the model list at the same index. Update
 * rebuilds the load rows from the model and restores the selection. Refresh re-binds validation,
 * scale and the drawing service to the current model, raises change notifications and then
 * cascades to the child view models.
 */
using GalaSoft.MvvmLight.Command;
using Providers.DrawingService.CircularSection;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels;
using ViewModels.ViewModel.CircularCage;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Calculator.Circular
{
    public class CircularLineDesignViewModel : LineDesignViewModel<ICircularDesignParameters>, ICircularLineDesignViewModel
    {
        #region Private Fields
        /// <summary>
        /// Section geometry
        /// </summary>
        private readonly ICircularSectionGeometry _geometry;
        /// <summary>
        /// The scale fo the model. NOt in the viewModel because there is only one design for circular section = we can display only one.
        /// </summary>
        private IScalingParameters _modelScale;


        #endregion Private Fields

        #region Public Constructors

        public CircularLineDesignViewModel(int lineNb, IScageFile context, ICircularSectionGeometry geometry, ICircularDesignParameters param, Action onChanged)
            : base(lineNb, context, param, onChanged)
        {
            _geometry = geometry;
            // Validation is built over DesignParameters with the calculator, this section's
            // geometry and the project infos. Refresh rebuilds it the same way on every call.
            ValidatableLineDesign = new ObservableCircularDesignParameters(DesignParameters, onChanged,
                new Providers.Validation.ModelValidation.ValidatableCircularDesignParameters(DesignParameters, _context.ReinforcedConcreteCalculator, geometry, _context.ProjectInfos, true));
            // The bar view model shares these design parameters, so its rows validate against this
            // line's wall distance. Its selection delegate is passed as null.
            LongitudinalBar = new CalculatorCircularLongitudinalBarViewModel(DesignParameters, DesignParameters.LongitudinalBar, context,null);
            TransversalZone = new CalculatorCircularTransversalZoneViewModel(DesignParameters.TransversalZone, context);

            //Set the name of the design parameters
            if (string.IsNullOrEmpty(param.Name))
            {
                param.Name = string.Format("{0} {1}", LocalizationProvider.Get("Calcul"), Number);
            }
            // Cleared so that the view list is filled only from the model by the branch below.
            Loads.Clear();
            // If a design has no loads (this is expected to be possible, however the user cannot directly interact with it), then we have to create the first one
            if (param.Loads.Count == 0)
            {
                // AddLine also appends an empty load section to the model, so the line opens with
                // at least one load row.
                AddLine();
                // Written to the field directly, bypassing the SelectedLoad setter. The single
                // Refresh at the end then publishes the selection.
                _selectedLoad = Loads[0];
            }
            else
            {
                Update();
                _selectedLoad = Loads[0];
            }
            Refresh();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Holds the same count and order as DesignParameters.Loads. The CRUD methods edit both
        /// lists at the same index, and Update rebuilds this list from the model.
        /// </summary>
        public ObservableCollection<ICircularLoadViewModel> Loads { get; protected set; } = new ObservableCollection<ICircularLoadViewModel>();
        public IObservableCircularDesignParameters ValidatableLineDesign { get; }
        public ICircularLongitudinalBarViewModel LongitudinalBar { get; set; }
        public ICircularTransversalZoneViewModel TransversalZone { get; set; }

        /// <summary>
        /// These properties forward to ValidatableLineDesign, so they follow whichever model
        /// Refresh last bound it to.
        /// </summary>
        public IObservableProperty<string> Name { get { return ValidatableLineDesign.Name; } }


        public IObservableProperty<Pressure> SigmaLimSls { get { return ValidatableLineDesign.SigmaLimSls; } }

        public IObservableProperty<Length> MinimalDistanceWithWall { get { return ValidatableLineDesign.MinimalDistanceWithWall; } }

        /// <summary>
        /// Replaced with a new instance on every Refresh, bound to the current design, the
        /// calculator and the scale.
        /// </summary>
        public IDrawingService<ICircularDesignParameters, IReinforcedConcreteCalculator> LongitudinalBarsDrawingService { get; private set; }

        /// <summary>
        /// If the selected load has results to display.
        /// </summary>
        public bool ShowResults { get { return _selectedLoad?.Result != null; } }

        /// <summary>
        /// Asked from the licence provider on every read. Refresh raises its notification so the
        /// view reads it again.
        /// </summary>
        public bool IsEvaluationLicence => CommonServiceLocator.ServiceLocator.Current.GetInstance<SydeNo.Licence.ILicenceProvider>().IsEvaluation;
        #endregion Public Properties

        #region Public Methods

        #region Loads Logic
        private ICircularLoadViewModel _selectedLoad;
        public ICircularLoadViewModel SelectedLoad
        {
            get
            {
                return _selectedLoad;
            }
            // Setting the selection rebuilds the chosen row's result view model from its current
            // result and then refreshes the whole line. Null is accepted and leaves nothing
            // selected.
            set
            {
                _selectedLoad = value;
                _selectedLoad?.ResetResult();
                Refresh();
            }
        }
        private ICommand _addLineCommand;

        /// <summary>
        /// Command add a line to the table's list
        /// </summary>
        public ICommand AddLineCommand
        {
            get
            {
                // Created on first use and cached, so every binding gets the same command
                // instance. The other commands follow the same pattern.
                if (_addLineCommand == null)
                {
                    _addLineCommand = new RelayCommand(() =>
                    {
                        AddLine();
                    });
                }
                return _addLineCommand;
            }
        }


        private ICommand _duplicateLineCommand;

        /// <summary>
        /// Command to duplicate a line
        /// </summary>
        public ICommand DuplicateLineCommand
        {
            get
            {
                if (_duplicateLineCommand == null)
                {
                    // The command parameter is the load row to copy. DuplicateLine ignores a row
                    // that is not in Loads.
                    _duplicateLineCommand = new RelayCommand<ICircularLoadViewModel>(DuplicateLine);
                }
                return _duplicateLineCommand;
            }
        }


        private ICommand _removeLineCommand;

        /// <summary>
        /// Command to remove a line
        /// </summary>
        public ICommand RemoveLineCommand
        {
            get
            {
                if (_removeLineCommand == null)
                {
                    // The command parameter is the load row to delete. RemoveLine ignores a row
                    // that is not in Loads.
                    _removeLineCommand = new RelayCommand<ICircularLoadViewModel>(RemoveLine);
                }
                return _removeLineCommand;
            }
        }

        #endregion Loads Logic

        #region Results Logic

        private CalculatorCircularDesignResultType _resultType;
        public CalculatorCircularDesignResultType ResultType
        {
            get { return _resultType; }
            // Refresh raises IsResultShear, IsResultBending and IsResultCrackOpening, which pick
            // the result panel. Refresh may also turn a crack opening choice back into Bending.
            set
            {
                _resultType = value;
                Refresh();
            }
        }

        private ICommand _changeToBendingCommand;

        /// <summary>
        /// Command to display the bending results
        /// </summary>
        public ICommand ChangeToBendingCommand
        {
            get
            {
                if (_changeToBendingCommand == null)
                {
                    _changeToBendingCommand = new RelayCommand(() =>
                    {
                        ResultType = CalculatorCircularDesignResultType.Bending;
                    });
                }
                return _changeToBendingCommand;
            }
        }

        private ICommand _changeToShearCommand;

        /// <summary>
        /// Command to display the shear results
        /// </summary>
        public ICommand ChangeToShearCommand
        {
            get
            {
                if (_changeToShearCommand == null)
                {
                    _changeToShearCommand = new RelayCommand(() =>
                    {
                        ResultType = CalculatorCircularDesignResultType.Shear;
                    });
                }
                return _changeToShearCommand;
            }
        }


        private ICommand _changeToCrackOpeningCommand;

        /// <summary>
        /// Command to display the crack opening results
        /// </summary>
        public ICommand ChangeToCrackOpeningCommand
        {
            get
            {
                if (_changeToCrackOpeningCommand == null)
                {
                    _changeToCrackOpeningCommand = new RelayCommand(() =>
                    {
                        ResultType = CalculatorCircularDesignResultType.CrackOpening;
                    });
                }
                return _changeToCrackOpeningCommand;
            }
        }


        /// <summary>
        /// These flags are computed from ResultType on every read. Refresh raises them after each
        /// change.
        /// </summary>
        public bool IsResultShear { get { return ResultType == CalculatorCircularDesignResultType.Shear; } }

        public bool IsResultBending { get { return ResultType == CalculatorCircularDesignResultType.Bending; } }

        public bool IsResultCrackOpening { get { return ResultType == CalculatorCircularDesignResultType.CrackOpening; } }

        /// <summary>
        /// Crack opening results exist only for a permanent SLS situation. In any other situation,
        /// Refresh moves a crack opening choice back to Bending.
        /// </summary>
        public bool ShowCrackOpeningResults { get { return DesignParameters.SlsSituation == EnumSlsSituation.Permanent; } }

        private CalculatorCircularDesignBendingResultType _bendingResultType;
        public CalculatorCircularDesignBendingResultType BendingResultType
        {
            get { return _bendingResultType; }
            set
            {
                // Refresh raises the two bending flags so the view switches between the
                // interaction diagram and the SLS stresses.
                _bendingResultType = value;
                Refresh();
            }
        }

        private ICommand _changeToBendingInteractionDiagramCommand;

        /// <summary>
        /// Command to display the bending interaction diagram
        /// </summary>
        public ICommand ChangeToBendingInteractionDiagramCommand
        {
            get
            {
                if (_changeToBendingInteractionDiagramCommand == null)
                {
                    _changeToBendingInteractionDiagramCommand = new RelayCommand(() =>
                    {
                        BendingResultType = CalculatorCircularDesignBendingResultType.InteractionDiagram;
                    });
                }
                return _changeToBendingInteractionDiagramCommand;
            }
        }

        private ICommand _changeToBendingSlsStressCommand;

        /// <summary>
        /// Command to display the bending SLS stresses
        /// </summary>
        public ICommand ChangeToBendingSlsStressCommand
        {
            get
            {
                if (_changeToBendingSlsStressCommand == null)
                {
                    _changeToBendingSlsStressCommand = new RelayCommand(() =>
                    {
                        BendingResultType = CalculatorCircularDesignBendingResultType.SlsStress;
                    });
                }
                return _changeToBendingSlsStressCommand;
            }
        }

        public bool IsResultBendingInteractionDiagram { get { return BendingResultType == CalculatorCircularDesignBendingResultType.InteractionDiagram; } }
        public bool IsResultBendingSlsStress { get { return BendingResultType == CalculatorCircularDesignBendingResultType.SlsStress; } }

        #endregion Results Logic

        #endregion Public Methods

        #region CRUD Support Methods

        /// <summary>
        /// Duplicates a load line
        /// </summary>
        /// <param name="line">The line to duplicate</param>
        protected void DuplicateLine(ICircularLoadViewModel line)
        {
            // Find the to be copied line
            int lineIndex = Loads.IndexOf(line);
            if (lineIndex == -1)
            {
                return;
            }

            // Duplicate the referencedmodel
            ICircularLoadsSection iNewLoadSection = line.LoadsSection.Copy();

            // Create the new viewModel
            CircularLoadViewModel newLine = new CircularLoadViewModel(lineIndex + 2, _context, iNewLoadSection, ValidatableLineDesign.Model,()=> Notify())
            { UndoRootValue = UndoRootValue };
            // The copy is connected to the messenger, in the same way as the rows built by AddLine
            // and Update.
            newLine.ConnectMessaging();
            // Insert the new viewModel and the new model in the referenced list
            Loads.Insert(lineIndex + 1, newLine);
            // The model receives the copy at the same index as the view list, which keeps both
            // lists aligned. Copying the row at index 1 (number 2) puts the copy at index 2 with
            // number 3.
            DesignParameters.InsertLoad(lineIndex + 1, iNewLoadSection);

            // The setter builds the copy's result view model and refreshes the line.
            SelectedLoad = newLine;

            this.RaisePropertyChanged(nameof(Loads));
            this.RaisePropertyChanged(nameof(SelectedLoad));
            // Update rebuilds every row from the model and numbers them afresh, so rows after the
            // copy move up by one. The copy stays selected because the selection is matched on its
            // load section.
            Update();
            Notify();
        }

        /// <summary>
        /// Remove a load line
        /// </summary>
        /// <param name="line">The line to remove</param>
        protected void RemoveLine(ICircularLoadViewModel line)
        {
            int lineIndex = Loads.IndexOf(line);
            if (lineIndex == -1)
            {
                return;
            }

            Loads.Remove(line);
            // Removed at the index found in the view list, which matches the model list because
            // the two are always edited together.
            DesignParameters.Loads.RemoveAt(lineIndex);
            if (_selectedLoad == line)
            {
                // The row that moves into the freed slot is selected, or the new last row when the
                // removed row was last. For example, removing index 2 of three rows leaves two
                // rows and selects index Math.Min(2, 1) = 1. An empty list leaves no selection.
                SelectedLoad = Loads.Count > 0 ? Loads[Math.Min(lineIndex, Loads.Count - 1)] : null;
            }
            // Update is not called here, so the remaining rows keep their current numbers until
            // the next rebuild.
            Notify();
        }


        protected void AddLine()
        {
            // Create the new model
            CircularLoadsSection loadSection = new CircularLoadsSection();
            // The new row's number is one past the current count, for example 4 when three rows
            // exist. The model section starts with default values.
            CircularLoadViewModel newViewModel = new CircularLoadViewModel(Loads.Count + 1, _context, loadSection, ValidatableLineDesign.Model, ()=> Notify())
            { UndoRootValue = UndoRootValue };
            newViewModel.ConnectMessaging();
            Loads.Add(newViewModel);
            DesignParameters.Loads.Add(loadSection);
            // Selecting through the setter resets the new row's result, which is still empty, and
            // refreshes the line.
            SelectedLoad = newViewModel;
            // Update replaces newViewModel with a rebuilt row for the same section and keeps that
            // row selected by matching the section reference.
            Update();
        }

        #endregion CRUD Support Methods

        public void Notify()
        {
            CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedCalculatorMessage());
        }
        private void SetScale()
        {
            // We dont want to have draw limit to the ends of the shape
            double margin = 0.05; // 5%
            // Both axes are scaled to 115% of the section diameter in centimetres: an 80 cm
            // section gives 92 on X and on Y, with a 5% margin. The diameter is read from the
            // calculator's calculation parameters on each call.
            _modelScale = new ScalingParameters()
            {
                XScale = _context.ReinforcedConcreteCalculator.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                YScale = _context.ReinforcedConcreteCalculator.CalculationParameters.CircularSectionGeometry.Diameter.Centimeters * 1.15,
                ScalingMargin = margin
            };
        }
        /// <inheritdoc/>
        public override void Update()
        {
            base.Update();
            // Backup the previously selected load
            ICircularLoadViewModel previousSelectedLoad = _selectedLoad;

            // Update the list
            Loads.Clear();
            int number = 1;
            foreach (ICircularLoadsSection referenceLoadSection in DesignParameters.Loads)
            {
                // Rows are numbered by their position in the model, which the view model
                // constructor writes back to the section.
                CircularLoadViewModel vm = new CircularLoadViewModel(number++, _context, referenceLoadSection, DesignParameters, () => Notify()) { UndoRootValue = UndoRootValue };
                // Every rebuilt row is connected to the messenger as soon as it is created.
                vm.ConnectMessaging();
                Loads.Add(vm);
            }
            // With no earlier selection, the first row is chosen. When there are no rows at all,
            // the loop below has nothing to visit and the selection stays null.
            if (previousSelectedLoad == null && Loads.Count > 0)
            {
                _selectedLoad = Loads[0];
                return;
            }

            // Restore the previous selected load
            foreach (ICircularLoadViewModel vm in Loads)
            {
                // The old view models have been replaced, so the match is made on the same model
                // section object. If no row matches, the field keeps the old view model.
                if (vm.LoadsSection == previousSelectedLoad.LoadsSection)
                {
                    _selectedLoad = vm;
                }
            }
        }

        /// <inheritdoc/>
        public override void Refresh()
        {
            // The validation wrapper is rebound to the current DesignParameters, so its checks use
            // the present calculator, geometry and project infos.
            ValidatableLineDesign.SetModel(DesignParameters, new ValidatableCircularDesignParameters(DesignParameters, _context.ReinforcedConcreteCalculator, _geometry, _context.ProjectInfos, true));

            SetScale();

            // A new drawing service is created and bound after SetScale, so it always draws with
            // the scale just computed.
            LongitudinalBarsDrawingService = new CurrentCalculatorCircularLongitudinalBarDrawingService();
            LongitudinalBarsDrawingService.SetModel(DesignParameters, _context.ReinforcedConcreteCalculator, _modelScale,_projectInfos);
            // The field is written directly instead of through ResultType, whose setter would call
            // Refresh again. The IsResult flags raised below then report Bending.
            if (!ShowCrackOpeningResults && IsResultCrackOpening)
            {
                _resultType = CalculatorCircularDesignResultType.Bending;
            }
            this.RaisePropertyChanged(nameof(LongitudinalBarsDrawingService));
            this.RaisePropertyChanged(nameof(UnitSystem));
            this.RaisePropertyChanged(nameof(Name));
            this.RaisePropertyChanged(nameof(SigmaLimSls));
            this.RaisePropertyChanged(nameof(MinimalDistanceWithWall));
            this.RaisePropertyChanged(nameof(IsResultShear));
            this.RaisePropertyChanged(nameof(IsResultBending));
            this.RaisePropertyChanged(nameof(IsResultCrackOpening));
            this.RaisePropertyChanged(nameof(ShowCrackOpeningResults));
            this.RaisePropertyChanged(nameof(IsResultBendingInteractionDiagram));
            this.RaisePropertyChanged(nameof(IsResultBendingSlsStress));
            this.RaisePropertyChanged(nameof(Loads));
            this.RaisePropertyChanged(nameof(SelectedLoad));
            this.RaisePropertyChanged(nameof(ShowResults));
            this.RaisePropertyChanged(nameof(IsEvaluationLicence));
            // Refresh the viewModel
            TransversalZone.Refresh();
            LongitudinalBar.Refresh();
            foreach (ICircularLoadViewModel loadVm in Loads)
            {
                loadVm.Refresh();
            }
        }
    }
}
