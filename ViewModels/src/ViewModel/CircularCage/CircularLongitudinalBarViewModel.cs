/*
 * Presents one longitudinal bar group of a circular cage for editing, keeping a list of per-bar
 * view models in BarItems parallel to the model's BarItems list. Bars are added and removed
 * through commands that change both lists at the same position and then call the subclass's
 * Notify, or are regenerated wholesale through a creation wizard shown as a dialog over the
 * messenger. InitBars builds the rows from the model, seeding one default bar when the model has
 * none, and ends with Refresh, which rebuilds the observable wrapper, revalidates it and re-raises
 * every bound property. Subclasses supply the calculation parameters, the wall distance, the row
 * factory and the notification.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using SydeNo.Validation;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels.CircularCage;
using ViewModels.ViewModel.Cage;
using ViewModels.Shared;
using System.Collections.ObjectModel;
using ScageBusinessLibrary.Options;

namespace ViewModels.ViewModel.CircularCage
{
    public abstract class CircularLongitudinalBarViewModel : UndoableDataVm<IScageFile>,
        ICircularLongitudinalBarViewModel
    {
        #region Commands

        private ICommand _showWizardCommand;
        private ICommand _addLineCommand;
        private ICommand _removeLineCommand;

        #endregion
        #region Fields
        /// <summary>
        /// Observable wrapper over the bar model; rebuilt by CreateObservableBar, and its
        /// Model.BarItems is the list kept index-aligned with BarItems.
        /// </summary>
        protected IObservableCircularLongitudinalBar _longitudinalBar;

        /// <summary>
        /// Selection test supplied by the owner; IsSelected passes this instance to it.
        /// </summary>
        private Func<ICircularLongitudinalBarViewModel, bool> _isSelected;
        #endregion

        /// <summary>
        ///Constructor
        /// </summary>
        /// <param name="longitudinalBar"></param>
        /// <param name="scageFile"></param>
        /// <param name="isSelected"></param>
        public CircularLongitudinalBarViewModel(ICircularLongitudinalBar longitudinalBar, IScageFile scageFile, Func<ICircularLongitudinalBarViewModel, bool> isSelected)
            : base(scageFile)
        {
            this._isSelected = isSelected;
            LongitudinalBar = longitudinalBar;
        }
        #region Abstract methods

        /// <summary>
        /// Called lazily by the wizard validator inside the close callback, not when the wizard
        /// opens.
        /// </summary>
        protected abstract Length GetMinimalDistanceWithWall();
        protected abstract ICalculationParameters _calcParameters { get; }
        /// <summary>
        /// Factory for one row's view model; used by InitBars, AddDesign and the wizard callback.
        /// </summary>
        protected abstract IPositionedBarTypeViewModel CreateLine(IPositionedBarType fromParams);

        protected abstract void CreateObservableBar();

        public abstract void Notify();
        #endregion

        #region Wizard

        /// <summary>
        /// Runs the wizard
        /// </summary>
        /// <param name="window"></param>
        private void ShowWizard(Window window)
        {
            // Make a new copy
            CreationWizard.LongitudinalBarWizard = this.LongitudinalBar.CreationWizard.GetCopy();

            // The wizard edits a copy of the bar's wizard settings, so cancelling leaves the bar's
            // own settings untouched; Load then sets the wizard up with the owning window.
            this.CreationWizard.Load(window);

            // The callback is attached only the first time; later openings reuse it, and it always
            // reads CreationWizard.LongitudinalBarWizard, which holds the copy made just above.
            if (CreationWizard.CloseActionCallback == null)
            {
                CreationWizard.CloseActionCallback = _ =>
                {
                    // Cancel discards the edited copy; any other result copies it back to the bar.
                    if (_ == MessageBoxResult.Cancel)
                        return;

                    // Copy back
                    this.LongitudinalBar.CreationWizard = CreationWizard.LongitudinalBarWizard.GetCopy();

                    // The minimal wall distance is passed as a delegate so the validator asks for
                    // it only when it needs it.
                    var validator = new ValidatableCircularLongitudinalBarWizard(this.LongitudinalBar.CreationWizard, this._calcParameters, () => GetMinimalDistanceWithWall(), _context.ProjectInfos);
                    bool isValid = validator.Validate();

                    // Only valid settings regenerate the bars; the row list is then rebuilt from
                    // scratch from the model's new BarItems, in the same order.
                    if (isValid)
                    {
                        this.LongitudinalBar.CreateBarsUsingWizard(this._calcParameters.CircularSectionGeometry);

                        BarItems.Clear();
                        foreach (var line in LongitudinalBar.BarItems)
                        {
                            BarItems.Add(CreateLine(line));
                        }
                    }

                    // Runs for every close that is not Cancel, so the settings copied back are
                    // reported even when validation failed.
                    Notify();
                };
            }
            // The dialog is opened through the messenger; the callback above runs when it closes.
            var messenger = ServiceLocator.Current.GetInstance<IMessenger>();

            messenger.Send(new OnOpenDialogMessage(CreationWizard, window, true, true));
        }

        
        #endregion

        #region Protected
        protected IProjectInfos _projectInfos => _context.ProjectInfos;
        #endregion

        #region Public member
        /// <summary>
        /// Row view models, one per entry of the model's BarItems and in the same order; RemoveLine
        /// relies on that order.
        /// </summary>
        public ObservableCollection<IPositionedBarTypeViewModel> BarItems { get; protected set; } = new ObservableCollection<IPositionedBarTypeViewModel>();
        public ICircularLongitudinalBar LongitudinalBar { get; }

        public IObservableProperty<Length> Ztop => _longitudinalBar.Ztop;

        public IObservableProperty<Length> Zbottom => _longitudinalBar.Zbottom;

        /// <summary>
        /// False when no selection delegate was given.
        /// </summary>
        public bool IsSelected => _isSelected?.Invoke(this) ?? false;

        /// <summary>
        /// Counted on the model list, not on BarItems.
        /// </summary>
        public int BarCount => _longitudinalBar.Model.BarItems.Count;

        public Length Height => _longitudinalBar.Model.GetHeight();

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        public string CentimeterLengthUnit => CentimeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
        #endregion
        #region BarsList
        /// <summary>
        /// Created once on first access and reused afterwards.
        /// </summary>
        public ICommand AddLineCommand
        {
            get
            {
                if (_addLineCommand == null)
                {
                    _addLineCommand = new RelayCommand(() => AddLine());
                }

                return _addLineCommand;
            }
        }

        public ICommand RemoveLineCommand
        {
            get
            {
                if (_removeLineCommand == null)
                {
                    _removeLineCommand = new RelayCommand<IPositionedBarTypeViewModel>(RemoveLine);
                }

                return _removeLineCommand;
            }
        }

        /// <summary>
        /// Removes the row, then the model entry at the row's former position, e.g. removing the
        /// third row removes model BarItems[2]; a row not in the list is ignored.
        /// </summary>
        protected void RemoveLine(IPositionedBarTypeViewModel line)
        {
            int index = BarItems.IndexOf(line);
            if (index == -1)
                return;
            BarItems.Remove(line);
            this._longitudinalBar.Model.BarItems.RemoveAt(index);

            RaisePropertyChanged(nameof(BarItems));
            Notify();
        }

        /// <summary>
        /// Appends a new bar of the bar type named "HA16" to the end of both the row list and the
        /// model list, so their indices stay aligned.
        /// </summary>
        protected void AddLine()
        {
            PositionedBarType fromParams = new PositionedBarType(
                _calcParameters.CircularSectionGeometry,
                LongitudinalBar.ParentCircularCage,
                LongitudinalBar,
                ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16"));

            this.AddDesign(fromParams);

            this._longitudinalBar.Model.BarItems.Add(fromParams);

            Notify();
        }

        /// <summary>
        /// Wraps a model bar in a row view model, connects its messaging and appends it; it does
        /// not touch the model list.
        /// </summary>
        private void AddDesign(IPositionedBarType fromParams)
        {
            IPositionedBarTypeViewModel line = CreateLine(fromParams);

            line.ConnectMessaging();
            BarItems.Add(line);
        }
        #endregion
        #region Public

        /// <summary>
        /// Rebuilds the observable wrapper before validating it, so Errors, ErrorColor and IsValid,
        /// raised next, reflect the current model; each row is refreshed last.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
           
            this.CreateObservableBar();

            _longitudinalBar.Validate(false);

            RaisePropertyChanged(nameof(Errors));
            RaisePropertyChanged(nameof(ErrorColor));
            RaisePropertyChanged(nameof(IsValid));
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Zbottom));
            RaisePropertyChanged(nameof(BarCount));
            RaisePropertyChanged(nameof(Height));
            RaisePropertyChanged(nameof(IsSelected));

            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(CentimeterLengthUnit));
           
            foreach (var line in this.BarItems)
            {
                line.Refresh();
            }
        }

        protected void InitBars()
        {
            PositionedBarType fromParams;

            // Must run first, since the empty case below writes through _longitudinalBar.Model;
            // Refresh at the end builds the wrapper again.
            CreateObservableBar();
            BarItems.Clear();
            // A model with no bars gets one default "HA16" bar in both lists, so the group never
            // starts empty.
            if (LongitudinalBar.BarItems.Count == 0)
            {
                fromParams = new PositionedBarType(
                _calcParameters.CircularSectionGeometry,
                LongitudinalBar.ParentCircularCage,
                LongitudinalBar,
                ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16"));

                this.AddDesign(fromParams);

                this._longitudinalBar.Model.BarItems.Add(fromParams);
            }
            else
            {
                foreach (var line in LongitudinalBar.BarItems)
                {
                    IPositionedBarTypeViewModel btvm = CreateLine(line);

                    btvm.ConnectMessaging();
                    BarItems.Add(btvm);
                }
            }

            this.Refresh();
        }

        /// <summary>
        /// The combined error text when invalid, otherwise "Ok"; ErrorColor gives orange-red or
        /// green to match.
        /// </summary>
        public string Errors
        {
            get
            {
                if (IsValid == false)
                    return _longitudinalBar.AllErrorsInOne;
                return "Ok";
            }
        }

        public Brush ErrorColor
        {
            get
            {
                if (IsValid == false)
                    return Brushes.OrangeRed;
                return Brushes.Green;
            }
        }

        public bool IsValid => _longitudinalBar.IsValid;
        #endregion

        #region Wizard interface

        /// <summary>
        /// Must be set by the owner before ShowWizardCommand runs; ShowWizard loads it and fills
        /// its LongitudinalBarWizard.
        /// </summary>
        public ILongitudinalBarWizardViewModel CreationWizard { get; set; }

        public ICommand ShowWizardCommand
        {
            get
            {
                if (_showWizardCommand == null)
                {
                    // The command parameter is the window that owns the dialog.
                    _showWizardCommand = new RelayCommand<Window>(x => { this.ShowWizard(x); });
                }

                return _showWizardCommand;
            }
        }
        #endregion
    }
}
