/*
 * Backs the dialog that generates the bars of a longitudinal group: it exposes the wizard settings
 * N, Position, AlphaZero and the bar type, plus the title, button texts, OK and Cancel buttons and
 * the 450 by 270 size the dialog host reads. The owning bar view model puts a copy of its settings
 * into LongitudinalBarWizard and sets CloseActionCallback, which receives the dialog's result.
 */
using CommonServiceLocator;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using System;
using System.Collections.Generic;
using System.Windows;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using SydeNo.Validation;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.ObservableModels.CircularCage;
using ViewModels.Shared;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.CircularCage
{
    using Providers.DataFormater;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using ViewModels.Messages;

    public abstract partial class LongitudinalBarWizardViewModel : UndoableDataVm<IScageFile>, ILongitudinalBarWizardViewModel
    {
        #region Fields
       
        private IObservableLongitudinalBarWizard _observableBar;
        #endregion

        #region Public member

        /// <summary>
        /// Assigned by the owner before the dialog opens; BarType reads and writes it directly.
        /// </summary>
        public ICircularLongitudinalBarWizard LongitudinalBarWizard { get; set; }

        /// <summary>
        /// N, Position and AlphaZero forward to the observable wrapper, so it must be in place
        /// before they are read.
        /// </summary>
        public IObservableProperty<int> N => _observableBar.N;

        public IObservableProperty<Length> Position => _observableBar.Position;

        public IObservableProperty<Angle> AlphaZero => _observableBar.AlphaZero;
        #endregion

        public LongitudinalBarWizardViewModel(IScageFile context) : base(context)
        {
            // Names of the available bar types, read once at construction.
            BarTypes = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypes();
        }

        public List<string> BarTypes
        {
            get; private set;
        }

        public string BarType
        {
            get => LongitudinalBarWizard.BarType?.Name;
            set
            {
                // A null name is ignored and the current bar type is kept.
                if (value == null)
                    return;
                LongitudinalBarWizard.BarType = ServiceLocator
                    .Current
                    .GetInstance<IBarTypeProvider>()
                    .GetBarTypeByName(value);

                // Only this dialog is refreshed; the change reaches the bar when the owner copies
                // the settings back on close.
                this.Refresh();
            }
        } 

        #region Abstract

        
        protected abstract ICalculationParameters _calcParameters { get; }
        protected abstract Length GetMinimalDistanceWithWall();
        #endregion

        #region ILongitudinalBarWizardViewModel

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        public string Title => LocalizationProvider.Get("LongitunalBarCreationWizard");

        public string OkText => LocalizationProvider.Get("Generate");

        /// <summary>
        /// Yes and No texts are empty, since the dialog offers OK and Cancel only.
        /// </summary>
        public string YesText => "";

        public string NoText => "";

        public string CancelText => LocalizationProvider.Get("Cancel");

        public double Width => 450;

        public double MinWidth => 450;

        public double Height => 270;

        public double MinHeight => 270;

        public bool IsOpened { get; set; }

        public MessageBoxButton? MessageBoxButton => System.Windows.MessageBoxButton.OKCancel;

        /// <summary>
        /// Set by the owner; the result it receives decides whether the edited settings are kept.
        /// </summary>
        public Action<MessageBoxResult> CloseActionCallback { get; set; }

        public void Close() {}

        #endregion

        #region Public

        /// <summary>
        /// Re-raises the settings and the bar type so the dialog shows the current values.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            RaisePropertyChanged(nameof(N));
            RaisePropertyChanged(nameof(Position));
            RaisePropertyChanged(nameof(AlphaZero));
            RaisePropertyChanged(nameof(BarType));
        }
        #endregion

    }
}
