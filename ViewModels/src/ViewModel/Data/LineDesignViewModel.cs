/*
 * Exposes the inputs and results of one numbered design line to data binding. The generic base
 * wraps an IDesignParameters object and writes the ULS and SLS situation choices into it through
 * the undo stack. After each of those changes it calls the owner's onChanged callback. The
 * rectangular subclass builds a validatable observable wrapper from the same parameters and the
 * section geometry, and most of its properties simply forward that wrapper's observable inputs.
 * Assigning Results calls Refresh, which rebuilds the wrapper and raises change notifications so
 * bound views reread inputs and result strings.
 */
namespace ViewModels.ViewModel.Data
{
    using System;

    using CommonServiceLocator;

    using GalaSoft.MvvmLight.Messaging;

    using Providers.DataFormater;
    using Providers.Validation.ModelValidation;

    using UnitsNet;

    using SydeNo.ModelUtils;
    using SydeNo.ObservableObjects;

    using ScageBusinessLibrary;
    using ScageBusinessLibrary.CalcParameters;
    using ScageBusinessLibrary.Options;
    using ScageBusinessLibrary.Results.Design;
    using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
    using ScageBusinessLibrary.Results.Design.Uls;
    using ScageBusinessLibrary.Wall;


    using ViewModels.ObservableModels;
    using SydeNo.ViewModels;

    public abstract class LineDesignViewModel<TDesignParameters> : UndoableDataVm<IScageFile>, ILineDesignViewModel<TDesignParameters> where TDesignParameters : IDesignParameters
    {
        /// <summary>
        /// Callback supplied by the owner and run after each ULS or SLS situation change. It must
        /// be non-null, because those setters call Invoke on it directly.
        /// </summary>
        private Action _onChanged;

        public LineDesignViewModel(
            int lineNb,
            IScageFile context,
            TDesignParameters param,
            Action onChanged)
            : base(context)
        {
            DesignParameters = param;
            Number = lineNb;
            _onChanged = onChanged;
        }

        /// <summary>
        /// Read through _context on every access, so UnitSystem and the formatted results follow
        /// whatever project info the file holds at that moment.
        /// </summary>
        protected IProjectInfos _projectInfos => _context.ProjectInfos;

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;
        public TDesignParameters DesignParameters { get; }

        /// <summary>
        /// The value lives in the parameters object itself. The setter returns early on an equal
        /// value so no notification is raised. Unlike the situation setters, it neither records an
        /// undo step nor calls _onChanged.
        /// </summary>
        public int Number
        {
            get => DesignParameters.Number;
            set
            {
                if (value == DesignParameters.Number)
                {
                    return;
                }

                DesignParameters.Number = value;
                RaisePropertyChanged(nameof(Number));
            }
        }


        public EnumUlsSituation UlsSituation
        {
            get => DesignParameters.UlsSituation;
            set
            {
                // StackEnumUndo receives the new value, the current value and the property name,
                // and its return value is what gets stored. The notification and _onChanged then
                // run on every set, even when the value is unchanged.
                DesignParameters.UlsSituation = StackEnumUndo<EnumUlsSituation>(value, DesignParameters.UlsSituation, nameof(UlsSituation));
                RaisePropertyChanged(nameof(UlsSituation));
                _onChanged.Invoke();
            }
        }

        public EnumSlsSituation SlsSituation
        {
            get => DesignParameters.SlsSituation;
            set
            {
                DesignParameters.SlsSituation = StackEnumUndo<EnumSlsSituation>(value, DesignParameters.SlsSituation, nameof(SlsSituation));
                RaisePropertyChanged(nameof(SlsSituation));
                // IsFrequent is computed from SlsSituation, so its binding has to be told to
                // reread as well.
                RaisePropertyChanged(nameof(this.IsFrequent));
                _onChanged.Invoke();
            }
        }
        public bool IsFrequent => SlsSituation == EnumSlsSituation.Frequent;
    }

    public abstract class RectangularLineDesignViewModel : LineDesignViewModel<IRectangularDesignParameters>, IRectangularLineDesignViewModel
    {
        #region fields
        private ISectionResults _results;
        /// <summary>
        /// Kept so Refresh can build a new validator against the same geometry.
        /// </summary>
        private IRectangularSectionGeometry _geometry;

        #endregion

        #region Constructor
        public RectangularLineDesignViewModel(
            int lineNb,
            IScageFile scageFile,
            IRectangularSectionGeometry geometry,
            IRectangularDesignParameters param,
            Action onChanged)
            : base(lineNb, scageFile, param, onChanged)
        {
            _geometry = geometry;
            // The wrapper receives the same onChanged callback, so edits to its inputs reach the
            // owner the same way situation changes do. Validation checks DesignParameters against
            // the section geometry.
            ValidatableLineDesign = new ObservableRectangularDesignParameters(this.DesignParameters, onChanged, new ValidatableRectangularDesignParameters(DesignParameters, geometry));
        }
        #endregion

        #region Properties

        public IObservableRectangularDesignParameters ValidatableLineDesign { get; }

        public abstract string LeftDescription { get; }
        public abstract string RightDescription { get; }
        #endregion

        /// <summary>
        /// Swaps in a new validator built around the current DesignParameters, then raises
        /// notifications for the inputs, descriptions, design results and checks so each bound
        /// control rereads its value. The Results setter calls this after every assignment.
        /// </summary>
        public override void Refresh()
        {
            ValidatableLineDesign.SetModel(this.DesignParameters, new ValidatableRectangularDesignParameters(DesignParameters, _geometry));
            RaisePropertyChanged(nameof(AsTrans));
            RaisePropertyChanged(nameof(GammaM));
            RaisePropertyChanged(nameof(Wk));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(LeftDescription));
            RaisePropertyChanged(nameof(RightDescription));
            RaisePropertyChanged(nameof(SlsDesign));
            RaisePropertyChanged(nameof(UlsDesign));
            RaisePropertyChanged(nameof(Level));
            RaisePropertyChanged(nameof(Dbottom));
            RaisePropertyChanged(nameof(Dtop));
            RaisePropertyChanged(nameof(MSls));
            RaisePropertyChanged(nameof(MUls));
            RaisePropertyChanged(nameof(NSls));
            RaisePropertyChanged(nameof(NUls));
            RaisePropertyChanged(nameof(VUls));
            RaisePropertyChanged(nameof(SlsSigmaLeft));
            RaisePropertyChanged(nameof(SlsSigmaRight));
            RaisePropertyChanged(nameof(PhiEqTop));
            RaisePropertyChanged(nameof(PhiEqBottom));
            RaisePropertyChanged(nameof(CheckUls));
            RaisePropertyChanged(nameof(CheckSls));
        }

        #region Properties
        public ISectionResults Results
        {
            get => _results;
            set
            {
                // Any assignment triggers Refresh, including null. With null results, AsTrans and
                // Wk become empty strings and both checks read false.
                _results = value;
                Refresh();
            }
        }

        public IObservableProperty<Length> Level => ValidatableLineDesign.Level;

        public string AsTrans
        {
            get
            {
                if (Results?.Design?.Uls?.Shear == null)
                {
                    return string.Empty;
                }
                else
                {
                    // Formats the transverse steel area as a square-centimetre quantity converted
                    // for the project's unit system.
                    return Results?.Design?.Uls?.Shear.Astrans.Formater(EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem);
                }
            }
        }

        public string Wk
        {
            get
            {
                if (Results?.SlsCheck?.CrackResults == null)
                {
                    return string.Empty;
                }
                else
                {
                    // The crack side is chosen by the sign of the SLS moment whenever the ULS
                    // moment is a number. For example, MSls = 12 kN·m gives the positive-face Wk,
                    // while -5 or 0 gives the negative face. When MUls is NaN, the positive result
                    // is used if present, otherwise an empty string.
                    if (!double.IsNaN(MUls.Value!.Value))
                    {
                        return MSls.Value!.KilonewtonMeters > 0
                            ? Results.SlsCheck.CrackResults.Positive.Wk.Formater(EnumDataFormat.MilimeterLength).Get(_projectInfos.UnitSystem)
                            : Results.SlsCheck.CrackResults.Negative.Wk.Formater(EnumDataFormat.MilimeterLength).Get(_projectInfos.UnitSystem);
                    }
                    else
                    {
                        return Results.SlsCheck.CrackResults.Positive == null ? ""
                            : Results.SlsCheck.CrackResults.Positive.Wk.Formater(EnumDataFormat.MilimeterLength).Get(_projectInfos.UnitSystem);
                    }
                }
            }
        }

        /// <summary>
        /// Without results, both checks read as not passed rather than passed.
        /// </summary>
        public bool CheckUls => Results == null ? false : Results!.IsUlsValid;
        public bool CheckSls => Results == null ? false : Results!.IsSlsValid;

        public ISectionDesignResultsSls? SlsDesign => Results?.Design?.Sls;

        public ISectionDesignResultsUls? UlsDesign => Results?.Design?.Uls;

        public IObservableProperty<Length> Dbottom => ValidatableLineDesign.Dbottom;

        public IObservableProperty<Length> Dtop => ValidatableLineDesign.Dtop;

        public IObservableProperty<Torque> MSls => ValidatableLineDesign.MSls;

        public IObservableProperty<Torque> MUls => ValidatableLineDesign.MUls;

        public IObservableProperty<Force> NSls => ValidatableLineDesign.NSls;

        public IObservableProperty<Force> NUls => ValidatableLineDesign.NUls;

        public IObservableProperty<Force> VUls => ValidatableLineDesign.VUls;

        public IObservableProperty<Pressure> SlsSigmaLeft => ValidatableLineDesign.SlsSigmaLeft;
        public IObservableProperty<Area> AsRight => ValidatableLineDesign.AsRight;

        public IObservableProperty<Area> AsLeft => ValidatableLineDesign.AsLeft;

        public IObservableProperty<Pressure> SlsSigmaRight => ValidatableLineDesign.SlsSigmaRight;

        public IObservableProperty<Length> PhiEqTop => ValidatableLineDesign.PhiEqTop;

        public IObservableProperty<Length> PhiEqBottom => ValidatableLineDesign.PhiEqBottom;

        public ILockableObservableProperty<double> GammaM => ValidatableLineDesign.GammaM;
        #endregion
    }
}
