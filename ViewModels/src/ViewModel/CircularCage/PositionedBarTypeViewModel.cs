/*
 * Presents one positioned bar of a longitudinal group as a row: edge distance and angle come from
 * an observable wrapper the subclass sets up, and the bar type is written straight to the model.
 * Constructing a row also writes its row number into the model bar, and changes are reported
 * through the subclass's Notify.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using System.Collections.Generic;
using System.Windows;
using SydeNo.ModelUtils;
using SydeNo.Localisation;
using SydeNo.ObservableObjects;
using ViewModels.ObservableModels.CircularCage;
using SydeNo.ViewModels;
using Providers.Validation.ModelValidation.CircularCage;
using ViewModels.ViewModel.Cage;
using ScageBusinessLibrary.Options;

namespace ViewModels.ViewModel.CircularCage
{
    using Providers.DataFormater;
    using UnitsNet;
    public abstract class PositionedBarTypeViewModel : UndoableDataVm<IScageFile>,
        IPositionedBarTypeViewModel
    {
        #region Fields

        protected IObservablePositionedBarType _bar;
        /// <summary>
        /// The model bar this row edits; the same object stays in the owning group's model list.
        /// </summary>
        protected readonly IPositionedBarType _modelBar;
        #endregion
        #region Public member

        public PositionedBarTypeViewModel
            (int lineNb, IPositionedBarType bar,IScageFile context) : base(context)
        {
            _modelBar = bar;
            // Constructing the view model renumbers the model bar, so the number shown comes from
            // the row last built for it.
            _modelBar.Number = lineNb;
            // Names of the available bar types, read once at construction.
            BarTypes = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypes();
        }

        public int Number => _modelBar.Number;

        public IObservableProperty<Length> EdgeDistance => _bar.EdgeDistance;

        public IObservableProperty<Angle> Alpha => _bar.Alpha;

        public string LengthUnit => MeterLengthDataFormater.GetUnit(_context.ProjectInfos.UnitSystem) ?? "";

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        public List<string> BarTypes
        {
            get; private set;
        }

        public string BarType
        {
            get => _modelBar.BarType?.Name;
            set
            {
                // A null name is ignored and the bar keeps its type.
                if (value == null)
                    return;
                _modelBar.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(value);

                // Only Notify runs here; this setter does not refresh the row itself.
                this.Notify();

            }
        }

        #endregion

        #region Abstract method

        protected abstract void Notify();
        protected abstract Providers.Validation.ModelValidation.CircularCage.IValidatablePositionedBarType GetValidatable();

        #endregion


        #region Public

        public override void Refresh()
        {
            base.Refresh();

            // Validates before the properties are raised so bound values match the new state.
            _bar.Validate(false);

            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(EdgeDistance));
            RaisePropertyChanged(nameof(Alpha));
            RaisePropertyChanged(nameof(BarType));

            RaisePropertyChanged(nameof(LengthUnit));
        }
        #endregion
    }
}
