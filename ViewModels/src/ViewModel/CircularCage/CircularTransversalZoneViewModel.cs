/*
 * Presents one transversal zone of a circular cage: Ztop and Spacing come from an observable
 * wrapper that the subclass builds, while the number of bars and the ring's bar type are written
 * straight to the zone model. Each of those two setters skips unchanged or null input, calls the
 * subclass's Notify and then Refresh, which revalidates the wrapper before raising every bound
 * property so the error text and colour are current.
 */
using CommonServiceLocator;
using Providers.DataFormater;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using SydeNo.ModelUtils;
using SydeNo.Localisation;
using SydeNo;
using ScageBusinessLibrary;
using UnitsNet;
using SydeNo.ObservableObjects;
using Providers.Validation.ModelValidation.CircularCage;
using ViewModels.ObservableModels.CircularCage;
using SydeNo.ViewModels;
using SydeNo.Validation;
using ViewModels.ViewModel.Cage;
using ScageBusinessLibrary.Options;

namespace ViewModels.ViewModel.CircularCage
{
    public abstract class CircularTransversalZoneViewModel : UndoableDataVm<IScageFile>,
        ICircularTransversalZoneViewModel
    {
        #region Fields

        /// <summary>
        /// Built by CreateObservableZone in the constructor; every validity and error read goes
        /// through it.
        /// </summary>
        protected IObservableCircularTransversalZone _transversalZone;
        #endregion
        #region Public

        /// <summary>
        /// Choices offered for the number of bars: 1 or 2.
        /// </summary>
        public ObservableCollection<int> NumberOfBarsValues { get; } = new ObservableCollection<int>()
            {
                1,2
            };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="zone"></param>
        public CircularTransversalZoneViewModel(ICircularTransversalZone zone,IScageFile context) : base(context)
        {
            // TransversalZone must be set before CreateObservableZone runs; being called from this
            // base constructor, the override executes before any derived constructor body.
            this.TransversalZone = zone;

            this.CreateObservableZone();

            // Names of the available bar types, read once at construction.
            BarTypes = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypes();
        }

        private IProjectInfos _projectInfos => _context.ProjectInfos;

        #region Abstract
        protected abstract void CreateObservableZone();
        protected abstract void Notify();

        #endregion

        #region Interfaces
        public string Errors
        {
            get
            {
                // Returns the combined error text when invalid and "Ok" otherwise, with ErrorColor
                // orange-red or green to match.
                if (IsValid == false)
                    return _transversalZone.AllErrorsInOne;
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

        public bool IsValid => _transversalZone.IsValid;

        #endregion

        #endregion

        #region ICircularTransversalZoneViewModel interface

        #region Public members

        public ICircularTransversalZone TransversalZone { get; }

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

        public IObservableProperty<Length> Ztop => _transversalZone.Ztop;

        public IObservableProperty<Length> Spacing => _transversalZone.Spacing;

        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        /// <summary>
        /// The level count followed by the localized "Levels" text in lower case; the levels are
        /// computed from the model on each read.
        /// </summary>
        public string LevelsCountText => $"{_transversalZone.Model.GetTransversalLevels().Count} {LocalizationProvider.Get("Levels").ToLowerInvariant()}";
        

        public int SelectedNumberOfBars
        {
            get
            {
                return TransversalZone.NumberOfBars;
            }
            set
            {
                // Setting the current value does nothing, so neither Notify nor Refresh runs.
                if (value == TransversalZone.NumberOfBars)
                    return;
                TransversalZone.NumberOfBars = value;

                this.Notify();

                this.Refresh();
            }
        }

        public List<string> BarTypes
        {
            get; private set;
        }

        public string BarType
        {
            // Null when the ring has no bar type.
            get => TransversalZone.Ring.BarType?.Name;
            set
            {
                // A null name, as a cleared selection would give, is ignored and the ring keeps
                // its bar type.
                if (value == null)
                    return;
                TransversalZone.Ring.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(value);

                this.Notify();

                this.Refresh();
            }
        }

        #endregion

        #region Public
        public override void Refresh()
        {
            base.Refresh();

            // Validation comes first so Errors, ErrorColor and IsValid below read the new result.
            _transversalZone.Validate(false);

            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(Ztop));
            RaisePropertyChanged(nameof(Spacing));
            RaisePropertyChanged(nameof(SelectedNumberOfBars));
            RaisePropertyChanged(nameof(BarType));
            RaisePropertyChanged(nameof(LevelsCountText));

            RaisePropertyChanged(nameof(Errors));
            RaisePropertyChanged(nameof(ErrorColor));
            RaisePropertyChanged(nameof(IsValid));
        }
        #endregion
        #endregion
    }
}
