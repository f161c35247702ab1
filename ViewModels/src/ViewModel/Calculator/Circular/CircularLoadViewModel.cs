/*
 * One row of the load table of a circular calculation line. It wraps a model load section in an
 * observable, validated model and exposes the section's ULS and SLS forces and moments for
 * editing. Once LoadsSectionResult is assigned, it formats the SLS stresses, the crack width and
 * the pass flags from that result. ResetResult builds a result view model from the same result,
 * and Refresh raises a notification for every displayed value. Each edit sends a
 * DataChangedCalculatorMessage.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using System;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using Providers.DataFormater;
using ViewModels.Messages;
using ViewModels.ObservableModels;
using ScageBusinessLibrary.Results;

namespace ViewModels.ViewModel.Calculator.Circular
{
    public class CircularLoadViewModel : UndoableDataVm<IScageFile>, ICircularLoadViewModel
    {
        private IObservableCircularLoadsSection observableLoadSection;
        private ICircularDesignParameters _designParameters;

        public CircularLoadViewModel(
          int lineNb,
          IScageFile scageFile,
          ICircularLoadsSection param,
          ICircularDesignParameters designParameters,
          Action onChanged)
          : base(scageFile)
        {
            LoadsSection = param;
            _designParameters = designParameters;
            // The row number is written into the model section itself. Number therefore reports
            // the value set by the last view model built for that section, which is how Update
            // renumbers rows.
            LoadsSection.Number = lineNb;
            observableLoadSection = new ObservableCircularLoadsSection(param, () => Notify(),
                new Providers.Validation.ModelValidation.ValidatableCircularLoadSection(param));
        }

        /// <summary>
        /// Read through the context on every access, so a changed unit system is used at the next
        /// format.
        /// </summary>
        private IProjectInfos _projectInfos { get { return _context.ProjectInfos; } }

        #region Public Propreties
        public ICircularLoadsSection LoadsSection { get; }

        /// <summary>
        /// Assigned from outside. While it is null, the formatted values are empty and all checks
        /// read false.
        /// </summary>
        public ICircularLoadSectionResult LoadsSectionResult { get; set; }

        public int Number { get { return LoadsSection.Number; } }

        public IObservableProperty<Force> NUls { get => observableLoadSection.NUls; }
        public IObservableProperty<Torque> MxUls { get => observableLoadSection.MxUls; }
        public IObservableProperty<Torque> MyUls { get => observableLoadSection.MyUls; }


        public IObservableProperty<Force> VxUls { get => observableLoadSection.VxUls; }
        public IObservableProperty<Force> VyUls { get => observableLoadSection.VyUls; }

        public IObservableProperty<Force> NSls { get => observableLoadSection.NSls; }


        public IObservableProperty<Torque> MxSls { get => observableLoadSection.MxSls; }
        public IObservableProperty<Torque> MySls { get => observableLoadSection.MySls; }

        public string SigmaC
        {
            get
            {
                if (LoadsSectionResult == null)
                {
                    return "";
                }

                // The concrete stress is formatted as a MegaPascalPressure value for the project's
                // unit system, with two decimals.
                return DataFormater.Formater(LoadsSectionResult.SlsCircularResults.ConcreteStress,
                    EnumDataFormat.MegaPascalPressure).Get(_projectInfos.UnitSystem, "{0:0.00}");
            }
        }

        public string SigmaS
        {
            get
            {
                if (LoadsSectionResult == null)
                {
                    return "";
                }
                // The steel stress is shown without its sign: -245.3 MPa becomes 245.3 MPa before
                // formatting, and reads 245.30 when shown in megapascals.
                return DataFormater.Formater(Pressure.FromMegapascals(Math.Abs(LoadsSectionResult.SlsCircularResults.SteelStress.Megapascals)),
                    EnumDataFormat.MegaPascalPressure).Get(_projectInfos.UnitSystem, "{0:0.00}");
            }
        }

        public string Wk
        {
            get
            {
                // Crack results can be absent even when a result exists, so both are checked
                // before Wk is read.
                if (LoadsSectionResult == null || LoadsSectionResult.SlsCircularResults.SlsCrackSideResults == null)
                {
                    return "";
                }
                return DataFormater.Formater(LoadsSectionResult.SlsCircularResults.SlsCrackSideResults.Wk,
                    EnumDataFormat.MilimeterLength).Get(_projectInfos.UnitSystem, "{0:0.00}");
            }
        }


        public bool CheckUlsBending
        {
            get
            {
                if (LoadsSectionResult == null)
                {
                    return false;
                }
                // Without a result, each check reads false, the same as a failed check.
                return LoadsSectionResult.UlsCircularResults.IsValid;
            }
        }

        public bool CheckUlsShear
        {
            get
            {
                if (LoadsSectionResult == null)
                {
                    return false;
                }
                return LoadsSectionResult.UlsCircularResults.UlsShearResults.IsValid;
            }
        }

        public bool CheckSls
        {
            get
            {
                if (LoadsSectionResult == null)
                {
                    return false;
                }
                return LoadsSectionResult.SlsCircularResults.IsValid;
            }
        }
        #endregion Public Propreties

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        public ICalculatorCircularLoadResultViewModel Result { get; set; }

        /// <summary>
        /// Rebuilds the result view model from the current LoadsSectionResult, or clears it when
        /// there is none. The line view model calls this whenever the row is selected.
        /// </summary>
        public void ResetResult()
        {
            if (LoadsSectionResult == null)
            {
                Result = null;
            }
            else
            {
                Result = new CalculatorCircularLoadResultViewModel(_context, LoadsSectionResult, _designParameters);
            }
        }

        public void Notify()
        {
            CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedCalculatorMessage());
        }
        public override void Refresh()
        {
            base.Refresh();
            this.RaisePropertyChanged(nameof(UnitSystem));
            this.RaisePropertyChanged(nameof(Number));
            this.RaisePropertyChanged(nameof(NUls));
            this.RaisePropertyChanged(nameof(MxUls));
            this.RaisePropertyChanged(nameof(MyUls));
            this.RaisePropertyChanged(nameof(VxUls));
            this.RaisePropertyChanged(nameof(VyUls));
            this.RaisePropertyChanged(nameof(NSls));
            this.RaisePropertyChanged(nameof(MxSls));
            this.RaisePropertyChanged(nameof(MySls));
            this.RaisePropertyChanged(nameof(SigmaC));
            this.RaisePropertyChanged(nameof(SigmaS));
            this.RaisePropertyChanged(nameof(Wk));
            this.RaisePropertyChanged(nameof(CheckUlsBending));
            this.RaisePropertyChanged(nameof(CheckUlsShear));
            this.RaisePropertyChanged(nameof(CheckSls));
            // The result view model is refreshed before the notification for Result itself is
            // raised.
            Result?.Refresh();
            this.RaisePropertyChanged(nameof(Result));
        }
    }
}
