using CommonServiceLocator;
using GalaSoft.MvvmLight;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Results.Design.Uls.Shear;
using ScageBusinessLibrary.Wall;
using System;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet.Units;

namespace ViewModels.ViewModel.Results
{
    /// <summary>
    /// Read-only view of one section's design results. Every displayed value is chosen from the
    /// positive or negative flexural result according to the sign of the bending moment, then
    /// formatted in the project's unit system.
    /// </summary>
    public class ConcreteCalcDetailedResultsViewModel : UndoableDataVm<IScageFile>, IConcreteCalcDetailedResultsViewModel
    {
        private ISectionResults _results;
        private IScageFile _scageFile;
        private IRectangularDesignParameters _parameters;
        private bool _isCalculator;

        /// <summary>
        /// Design-time constructor: the file is resolved from the service locator only in the
        /// designer; at run time the base receives null until Refresh supplies a file.
        /// </summary>
        public ConcreteCalcDetailedResultsViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {                  
        }

        [Unity.InjectionConstructor]
        public ConcreteCalcDetailedResultsViewModel(IScageFile scageFile) : base(scageFile)
        {
        }


        /// <summary>
        /// Both shortcuts return null while no file has been given to Refresh, which getters must
        /// tolerate.
        /// </summary>
        private IProjectInfos _infos => _scageFile?.ProjectInfos;
        private IScageProject _scageProject => _scageFile?.ProjectCaseManager.CurrentCase?.ScageProject;


        /// <summary>
        /// Stores the inputs before raising notifications so that every getter reads the new
        /// results; swapping the order would let bindings read stale values.
        /// </summary>
        public void Refresh(ISectionResults results, IScageFile scageFile, IRectangularDesignParameters parameters, bool isCalculator)
        {
            _parameters = parameters;
            _results = results;
            _scageFile = scageFile;
            _isCalculator = isCalculator;
            
            // The parameterless Refresh only raises change notifications; it never recomputes
            // anything.
            Refresh();
        }
        /// <summary>
        /// Every bindable property must be listed here by its exact name, otherwise the view keeps
        /// showing the previous section's value after a refresh.
        /// </summary>
        public override void Refresh()
        {
            RaisePropertyChanged("Status");

            // Names are passed as strings, so renaming a property without updating this list
            // silently stops its refresh.
            RaisePropertyChanged("MuCu");
            RaisePropertyChanged("ShowMuCu");
            RaisePropertyChanged("MuAB");
            RaisePropertyChanged("ShowMuAB");
            RaisePropertyChanged("MuR");
            RaisePropertyChanged("ShowMuR");
            RaisePropertyChanged("Pivot");
            RaisePropertyChanged("ShowPivot");
            RaisePropertyChanged("MuLs");
            RaisePropertyChanged("AlphaU");
            RaisePropertyChanged("ShowAlphaU");
            RaisePropertyChanged("AlphaAB");
            RaisePropertyChanged("ShowAlphaAB");
            RaisePropertyChanged("AlphaR");
            RaisePropertyChanged("ShowAlphaR");
            RaisePropertyChanged("UlsZc");
            RaisePropertyChanged("ShowZc");
            RaisePropertyChanged("EpsilonS1");
            RaisePropertyChanged("ShowEpsilonS1");
            RaisePropertyChanged("EpsilonS2u");
            RaisePropertyChanged("ShowEpsilonS2");
            RaisePropertyChanged("EpsilonC");
            RaisePropertyChanged("ShowEpsilonC");
            RaisePropertyChanged("UlsSigmaS1");
            RaisePropertyChanged("ShowSigmaS1");
            RaisePropertyChanged("UlsSigmaS2");
            RaisePropertyChanged("ShowSigmaS2");
            RaisePropertyChanged("ShowAnyMu");
            RaisePropertyChanged("ShowAnyAlpha");
            RaisePropertyChanged("ShowAnyEpsilon");
            RaisePropertyChanged("ShowAnySigma");

           

            RaisePropertyChanged("ShowCrackOpeningDetails");

            RaisePropertyChanged("MuCs");
            RaisePropertyChanged("HCompressed");
            RaisePropertyChanged("Mrc");
            RaisePropertyChanged("SlsZc");
            RaisePropertyChanged("SlsSigmaS1");
            RaisePropertyChanged("SlsSigmaS2");
            RaisePropertyChanged("SlsSigmaC");
            RaisePropertyChanged("UlsMR");
            RaisePropertyChanged("SlsMR");


            RaisePropertyChanged("VRdc");
            RaisePropertyChanged("CRdc");
            RaisePropertyChanged("Rho1");
            RaisePropertyChanged("SigmaCp");
            RaisePropertyChanged("Vmin");
            RaisePropertyChanged("VRdMax");
            RaisePropertyChanged("AsTransPerMeter");
            RaisePropertyChanged("AstransMin");
            RaisePropertyChanged("Astrans");


            RaisePropertyChanged("SigmaS");
            RaisePropertyChanged("Kt");
            RaisePropertyChanged("FctEff");
            RaisePropertyChanged("HcEff");
            RaisePropertyChanged("RhoPEff");
            RaisePropertyChanged("AlphaE");
            RaisePropertyChanged("C");
            RaisePropertyChanged("K1");
            RaisePropertyChanged("K2");
            RaisePropertyChanged("K3");
            RaisePropertyChanged("K4");
            RaisePropertyChanged("EpsiLonSmDiffEpsilonCm");
            RaisePropertyChanged("SrMax");
            RaisePropertyChanged("Wk");


            RaisePropertyChanged("AsBottomUls");
            RaisePropertyChanged("AsTopUls");
            RaisePropertyChanged("AsBottomSls");
            RaisePropertyChanged("AsTopSls");
            
            // UnitSystem changes with the file, so formatted values and the unit label must
            // refresh together.
            RaisePropertyChanged("UnitSystem");

            // Face labels depend on the bending sign and on calculator mode, so they change
            // whenever the results do.
            RaisePropertyChanged("UlsSigma1Name");
            RaisePropertyChanged("UlsSigma2Name");
            RaisePropertyChanged("SlsSigma1Name");
            RaisePropertyChanged("SlsSigma2Name");
            RaisePropertyChanged("WkName");
            RaisePropertyChanged("CrackSigmaSName");
            RaisePropertyChanged("AsBottomRequiredName");
            RaisePropertyChanged("AsTopRequiredName");

            RaisePropertyChanged("EnableMomentResistantUls");
            RaisePropertyChanged("ShowMomentResistantUls");
            RaisePropertyChanged("EnableMomentResistantSls");
            RaisePropertyChanged("ShowMomentResistantSls");
        }

        /// <summary>
        /// Falls back to metric when no project info is available, so formatting still has a unit
        /// system.
        /// </summary>
        public EnumUnitSystem UnitSystem => _infos?.UnitSystem ?? EnumUnitSystem.Metric;

        /// <summary>
        /// A NaN moment counts as no bending, so the comparison never runs on NaN; a null load
        /// section also yields false because the lifted comparison with null is false.
        /// </summary>
        private bool UlsBendingPositive => _parameters?.LoadSection?.Uls?.MPos.KilonewtonMeters is double.NaN ? false : _parameters?.LoadSection?.Uls?.MPos.KilonewtonMeters > 0;
        /// <summary>
        /// Negative bending is only recognised when MNeg is strictly below zero; zero, NaN or a
        /// missing SLS/ULS load gives false.
        /// </summary>
        private bool UlsBendingNegative => _parameters?.LoadSection?.Uls?.MNeg.KilonewtonMeters is double.NaN ? false : _parameters?.LoadSection?.Uls?.MNeg.KilonewtonMeters < 0;
        private bool SlsBendingPositive => _parameters?.LoadSection?.Sls?.MPos.KilonewtonMeters is double.NaN ? false : _parameters?.LoadSection?.Sls?.MPos.KilonewtonMeters > 0;
        private bool SlsBendingNegative => _parameters?.LoadSection?.Sls?.MNeg.KilonewtonMeters is double.NaN ? false : _parameters?.LoadSection?.Sls?.MNeg.KilonewtonMeters < 0;


        #region réservé à la stabi

        /// <summary>
        /// Whether the ULS resisting moment can be computed: false when both moments are zero or
        /// when a face in tension has no practical steel.
        /// </summary>
        public bool EnableMomentResistantUls
        {
            get
            {
                //Gestion du cas de la stabi
                if (_parameters?.LoadSection is null)
                {
                    // No load section means the stabi case, where the check is always enabled.
                    return true;
                }
                //Pour les poteaux, on répond vrai par défaut.
                //Ensuite, si M+ et M- sont tous deux nuls, on répond faux
                if (_parameters?.LoadSection?.Uls?.MPos.Value == 0)
                {
                    if (_parameters?.LoadSection?.Uls?.MNeg.Value == 0)
                    {
                        return false;
                    }
                }
                if (UlsBendingPositive)
                {
                    // A NaN or zero area on the tensioned face means no steel to resist the
                    // moment, so the check is disabled.
                    if (double.IsNaN(_parameters.PracticalSteelSectionsSet.AsLeft.Section.Value) || _parameters.PracticalSteelSectionsSet.AsLeft.Section.Value == 0)
                    {
                        return false;
                    }
                }

                if (UlsBendingNegative)
                {
                    if (double.IsNaN(_parameters.PracticalSteelSectionsSet.AsRight.Section.Value) || _parameters.PracticalSteelSectionsSet.AsRight.Section.Value == 0)
                    {
                        return false;
                    }
                }
                return true;
            }

        }


        /// <summary>
        /// The ULS resisting moment is shown only without axial force; any non-zero N hides it.
        /// Assumes Uls is not null once LoadSection exists.
        /// </summary>
        public bool ShowMomentResistantUls
        {
            get
            {
                //Gestion du cas de la stabi
                if (_parameters?.LoadSection is null)
                {
                    return true;
                }
                if (_parameters.LoadSection.Uls.N.Value == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// SLS counterpart of EnableMomentResistantUls, with the same rules applied to the SLS
        /// moments.
        /// </summary>
        public bool EnableMomentResistantSls
        {
            get
            {
                //Gestion du cas de la stabi
                if (_parameters?.LoadSection is null)
                {
                    return true;
                }
                //Pour les poteaux, on répond vrai par défaut.
                //Ensuite, si M+ et M- sont tous deux nuls, on répond faux
                if (_parameters?.LoadSection?.Sls?.MPos.Value == 0)
                {
                    if (_parameters?.LoadSection?.Sls?.MNeg.Value == 0)
                    {
                        return false;
                    }
                }
                if (SlsBendingPositive)
                {
                    if (double.IsNaN(_parameters.PracticalSteelSectionsSet.AsLeft.Section.Value) || _parameters.PracticalSteelSectionsSet.AsLeft.Section.Value == 0)
                    {
                        return false;
                    }
                }

                if (SlsBendingNegative)
                {
                    if (double.IsNaN(_parameters.PracticalSteelSectionsSet.AsRight.Section.Value) || _parameters.PracticalSteelSectionsSet.AsRight.Section.Value == 0)
                    {
                        return false;
                    }
                }

               
                return true;
            }
        }

        

        /// <summary>
        /// SLS counterpart of ShowMomentResistantUls; assumes Sls is not null once LoadSection
        /// exists.
        /// </summary>
        public bool ShowMomentResistantSls
        {
            get
            {
                //Gestion du cas de la stabi
                if (_parameters?.LoadSection is null)
                {
                    return true;
                }
                if (_parameters.LoadSection.Sls.N.Value == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion


        /// <summary>
        /// Label built from the face name, which may be null outside calculator mode if no project
        /// is loaded.
        /// </summary>
        public string AsBottomRequiredName => "s " + BottomName + " " + LocalizationProvider.Get("Required");
        public string AsTopRequiredName => "s " + TopName + " " + LocalizationProvider.Get("Required");

        /// <summary>
        /// In calculator mode the faces are the localised top/bottom; otherwise they come from the
        /// project's graph legends, right for top and left for bottom.
        /// </summary>
        private string TopName
        {
            get
            {
                if (_isCalculator)
                {
                    return LocalizationProvider.Get("Top");
                }
                return _scageProject?.Phasage.PhasageParameters.RightLegendOfGraph;
            }
        }
        private string BottomName
        {
            get
            {
                if (_isCalculator)
                {
                    return LocalizationProvider.Get("Bottom");
                }
                return _scageProject?.Phasage.PhasageParameters.LeftLegendOfGraph;
            }
        }

        /// <summary>
        /// With positive bending, steel 1 is on the bottom face; otherwise, including zero or NaN
        /// moment, it is on the top face.
        /// </summary>
        public string UlsSigma1Name
        {
            get
            {
                if (!UlsBendingPositive)
                    return TopName;

                return BottomName;
            }
        }

        /// <summary>
        /// Always the face opposite to UlsSigma1Name.
        /// </summary>
        public string UlsSigma2Name
        {
            get
            {
                if (!UlsBendingPositive)
                    return BottomName;

                return TopName;
            }
        }

        public string SlsSigma1Name
        {
            get
            {
                if (!SlsBendingPositive)
                    return TopName;

                return BottomName;
            }
        }

        public string SlsSigma2Name
        {
            get
            {
                if (!SlsBendingPositive)
                    return BottomName;

                return TopName;
            }
        }

        /// <summary>
        /// Crack width and crack stress refer to the SLS tensioned face, steel 1.
        /// </summary>
        public string WkName => "k " + SlsSigma1Name;
        public string CrackSigmaSName => "S " + SlsSigma1Name;
        

        /// <summary>
        /// The status follows the same sign selection as the values: anything not strictly positive
        /// reads the negative result. Empty text when that result is missing.
        /// </summary>
        public string Status
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    if (_results?.Design.Uls?.NegativeFlexural is null)
                        return "";

                    return LocalizationProvider.Get(_results?.Design.Uls?.NegativeFlexural?.CompoundBendingStatus.ToString());
                }
                else
                {
                    if (_results?.Design.Uls?.PositiveFlexural is null)
                        return "";

                    return LocalizationProvider.Get(_results?.Design.Uls?.PositiveFlexural?.CompoundBendingStatus.ToString());
                }
            }
        }

        public string MuCu
        {
            get
            {
                // Missing results become NaN so the formatter decides how an absent value is
                // shown, rather than throwing.
                if (!UlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.NegativeFlexural?.MuCuFirstValue ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.PositiveFlexural?.MuCuFirstValue ?? double.NaN, 3));
            }
        }

        public bool ShowMuCu
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design.Uls?.NegativeFlexural?.ShowMuCu ?? false;

                return _results?.Design.Uls?.PositiveFlexural?.ShowMuCu ?? false;
            }
        }

        public string MuAB
        {
            get
            {
                if (!UlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.NegativeFlexural?.MuAB ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.PositiveFlexural?.MuAB ?? double.NaN, 3));
            }
        }

        public bool ShowMuAB
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowMuAB ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowMuAB ?? false;
            }
        }

        public string MuR
        {
            get
            {
                if (!UlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.NegativeFlexural?.MuR ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.PositiveFlexural?.MuR ?? double.NaN, 3));
            }
        }

        public bool ShowMuR
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design.Uls?.NegativeFlexural?.ShowMuR ?? false;

                return _results?.Design.Uls?.PositiveFlexural?.ShowMuR ?? false;
            }
        }

        /// <summary>
        /// Lets the view hide the whole Mu group when none of its rows apply.
        /// </summary>
        public bool ShowAnyMu => ShowMuCu || ShowMuAB || ShowMuR;

        public string MuLs
        {
            get
            {
                if (!UlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.NegativeFlexural?.MuLs ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.PositiveFlexural?.MuLs ?? double.NaN, 3));
            }
        }

        public string Pivot
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design.Uls?.NegativeFlexural?.Pivot.ToString();

                return _results?.Design.Uls?.PositiveFlexural?.Pivot.ToString();
            }
        }

        public bool ShowPivot
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design.Uls?.NegativeFlexural?.ShowPivot ?? false;

                return _results?.Design.Uls?.PositiveFlexural?.ShowPivot ?? false;
            }
        }

        public string AlphaU
        {
            get
            {
                if (!UlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.NegativeFlexural?.AlphaU ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.PositiveFlexural?.AlphaU ?? double.NaN, 3));
            }
        }

        public bool ShowAlphaU
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design.Uls?.NegativeFlexural?.ShowAlphaU ?? false;

                return _results?.Design.Uls?.PositiveFlexural?.ShowAlphaU ?? false;
            }
        }

        public string AlphaAB
        {
            get
            {
                if (!UlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.NegativeFlexural?.AlphaAB ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design.Uls?.PositiveFlexural?.AlphaAB ?? double.NaN, 3));
            }
        }

        public bool ShowAlphaAB
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design.Uls?.NegativeFlexural?.ShowAlphaAB ?? false;

                return _results?.Design.Uls?.PositiveFlexural?.ShowAlphaAB ?? false;
            }
        }

        public string AlphaR
        {
            get
            {
                if (!UlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.NegativeFlexural?.AlphaR ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.PositiveFlexural?.AlphaR ?? double.NaN, 3));
            }
        }

        public bool ShowAlphaR
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowAlphaR ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowAlphaR ?? false;
            }
        }

        public bool ShowAnyAlpha => ShowAlphaU || ShowAlphaAB || ShowAlphaR;

        /// <summary>
        /// Returns null when the selected flexural result is missing; otherwise formats as a
        /// length. Requires _infos to be set.
        /// </summary>
        public string UlsZc
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    var negative = _results?.Design?.Uls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.Zc, EnumDataFormat.MeterLength).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Uls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.Zc, EnumDataFormat.MeterLength).Get(_infos.UnitSystem);
            }
        }

        public bool ShowZc
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowZc ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowZc ?? false;
            }
        }

        public string EpsilonS1
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    // Strain is converted to per mille, e.g. 0.0035 gives 3.5 ‰. The unit suffix
                    // is added only when the formatter produced text, so an absent value stays
                    // empty rather than showing a lone ‰.
                    if (Providers.DataFormater.DataFormater.Getter(_results?.Design?.Uls?.NegativeFlexural?.EpsilonS1 * 1000 ?? double.NaN) == string.Empty) return string.Empty;

                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.NegativeFlexural?.EpsilonS1 * 1000 ?? double.NaN, 2)) + " ‰";
                }
                else
                {
                    if (Providers.DataFormater.DataFormater.Getter(_results?.Design?.Uls?.PositiveFlexural?.EpsilonS1 * 1000 ?? double.NaN) == string.Empty) return string.Empty;

                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.PositiveFlexural?.EpsilonS1 * 1000 ?? double.NaN, 2)) + " ‰";
                }
            }
        }

        public bool ShowEpsilonS1
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowEpsilonS1 ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowEpsilonS1 ?? false;
            }
        }

        public string EpsilonS2u
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    if (Providers.DataFormater.DataFormater.Getter(_results?.Design?.Uls?.NegativeFlexural?.EpsilonS2u * 1000 ?? double.NaN) == string.Empty) return string.Empty;

                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.NegativeFlexural?.EpsilonS2u * 1000 ?? double.NaN, 2)) + " ‰";
                }
                else
                {
                    if (Providers.DataFormater.DataFormater.Getter(_results?.Design?.Uls?.PositiveFlexural?.EpsilonS2u * 1000 ?? double.NaN) == string.Empty) return string.Empty;

                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.PositiveFlexural?.EpsilonS2u * 1000 ?? double.NaN, 2)) + " ‰";
                }
            }
        }

        public bool ShowEpsilonS2
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowEpsilonS2 ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowEpsilonS2 ?? false;
            }
        }

        public string EpsilonC
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    if (Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.NegativeFlexural?.EpsilonConcreteMax * 1000 ?? double.NaN, 2)) == string.Empty) return string.Empty;
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.NegativeFlexural?.EpsilonConcreteMax * 1000 ?? double.NaN, 2)) + " ‰";
                }
                else
                {
                    if (Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.PositiveFlexural?.EpsilonConcreteMax * 1000 ?? double.NaN, 2)) == string.Empty) return string.Empty;
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.PositiveFlexural?.EpsilonConcreteMax * 1000 ?? double.NaN, 2)) + " ‰";
                }
            }
        }

        public bool ShowEpsilonC
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowEpsilonC ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowEpsilonC ?? false;
            }
        }

        public bool ShowAnyEpsilon => ShowEpsilonS1 || ShowEpsilonS2 || ShowEpsilonC;

        public string UlsSigmaS1
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    var negative = _results?.Design?.Uls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.SigmaAs1, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Uls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.SigmaAs1, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
            }
        }

        public bool ShowSigmaS1
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowSigmaS1 ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowSigmaS1 ?? false;
            }
        }

        public string UlsSigmaS2
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    var negative = _results?.Design?.Uls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.SigmaAs2, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Uls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.SigmaAs2, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
            }
        }

        public bool ShowSigmaS2
        {
            get
            {
                if (!UlsBendingPositive)
                    return _results?.Design?.Uls?.NegativeFlexural?.ShowSigmaS2 ?? false;

                return _results?.Design?.Uls?.PositiveFlexural?.ShowSigmaS2 ?? false;
            }
        }

        public bool ShowAnySigma => ShowSigmaS1 || ShowSigmaS2;

        public string UlsMR
        {
            get
            {
                if (!UlsBendingPositive)
                {
                    var negative = _results?.Design?.Uls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.MR, EnumDataFormat.KiloNewtonMeterTorque).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Uls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.MR, EnumDataFormat.KiloNewtonMeterTorque).Get(_infos.UnitSystem);
            }
        }

        #region réservé à la stabi
        /// <summary>
        /// Required steel areas are shown only when results exist and the ULS load is present; left
        /// is bottom, right is top.
        /// </summary>
        public string AsBottomUls
        {
            get
            {
                if (_results is null || _parameters?.LoadSection?.Uls is null) return string.Empty;
                return Providers.DataFormater.DataFormater.Formater(_results.Design.Uls.AsLeft, EnumDataFormat.SquareCentimeterArea).Get(_infos.UnitSystem);
            }
        }

        public string AsTopUls
        {
            get
            {
                if (_results is null || _parameters?.LoadSection?.Uls is null) return string.Empty;
                return Providers.DataFormater.DataFormater.Formater(_results.Design.Uls.AsRight, EnumDataFormat.SquareCentimeterArea).Get(_infos.UnitSystem);
            }
        }

        #endregion


        public string MuCs
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Sls?.NegativeFlexural?.MuCs ?? double.NaN, 3));

                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Sls?.PositiveFlexural?.MuCs ?? double.NaN, 3));
            }
        }

        public string HCompressed
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negative = _results?.Design?.Sls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.X, EnumDataFormat.MeterLength).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Sls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.X, EnumDataFormat.MeterLength).Get(_infos.UnitSystem);
            }
        }

        public string Mrc
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negative = _results?.Design?.Sls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.Mrc, EnumDataFormat.KiloNewtonMeterTorque).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Sls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.Mrc, EnumDataFormat.KiloNewtonMeterTorque).Get(_infos.UnitSystem);
            }
        }

        public string SlsZc
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negative = _results?.Design?.Sls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.Zc, EnumDataFormat.MeterLength).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Sls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.Zc, EnumDataFormat.MeterLength).Get(_infos.UnitSystem);
            }
        }

        public string SlsSigmaS1
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negative = _results?.Design?.Sls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.SigmaS1, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Sls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.SigmaS1, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
            }
        }

        public string SlsSigmaS2
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negative = _results?.Design?.Sls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.SigmaS2, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Sls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.SigmaS2, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
            }
        }

        public string SlsSigmaC
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negative = _results?.Design?.Sls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.SigmaConcreteMax, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Sls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.SigmaConcreteMax, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
            }
        }


        #region réservé à la stabi
        /// <summary>
        /// SLS counterpart of the required-area rows, shown only when an SLS load is present.
        /// </summary>
        public string AsBottomSls
        {
            get
            {
                if (_results is null || _parameters?.LoadSection?.Sls is null) return string.Empty;
                return Providers.DataFormater.DataFormater.Formater(_results.Design.Sls.AsLeft, EnumDataFormat.SquareCentimeterArea).Get(_infos.UnitSystem);
            }
        }

        public string AsTopSls
        {
            get
            {
                if (_results is null || _parameters?.LoadSection?.Sls is null) return string.Empty;
                return Providers.DataFormater.DataFormater.Formater(_results.Design.Sls.AsRight, EnumDataFormat.SquareCentimeterArea).Get(_infos.UnitSystem);
            }
        }

        public string SlsMR
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negative = _results?.Design?.Sls?.NegativeFlexural;
                    if (negative is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negative.MR, EnumDataFormat.KiloNewtonMeterTorque).Get(_infos.UnitSystem);
                }

                var positive = _results?.Design?.Sls?.PositiveFlexural;
                if (positive is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positive.MR, EnumDataFormat.KiloNewtonMeterTorque).Get(_infos.UnitSystem);
            }
        }



        #endregion

        #region Détail Effort tranchant

        /// <summary>
        /// Shear details do not depend on the bending sign; a single ULS shear result feeds all
        /// these rows.
        /// </summary>
        public string VRdc
        {
            get
            {
                var shear = _results?.Design?.Uls?.Shear;
                if (shear is null) return null;
                return Providers.DataFormater.DataFormater.Formater(shear.VRdc, EnumDataFormat.KiloNewtonForce).Get(_infos.UnitSystem);
            }
        }
        public string CRdc
        {
            get => Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.Shear?.CRdc ?? double.NaN, 3));
        }
        public string Rho1
        {
            get => Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.Shear?.Rho1 ?? double.NaN, 3));
        }
        public string SigmaCp
        {
            get
            {
                var shear = _results?.Design?.Uls?.Shear;
                if (shear is null) return null;
                return Providers.DataFormater.DataFormater.Formater(shear.SigmaCp, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem);
            }
        }
        public string Vmin
        {
            get => Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.Design?.Uls?.Shear?.Vmin ?? double.NaN, 3));
        }
        public string VRdMax
        {
            get
            {
                var shear = _results?.Design?.Uls?.Shear;
                if (shear is null) return null;
                return Providers.DataFormater.DataFormater.Formater(shear.VRdMax, EnumDataFormat.KiloNewtonForce).Get(_infos.UnitSystem);
            }
        }
        public string AsTransPerMeter
        {
            get
            {
                var shear = _results?.Design?.Uls?.Shear;
                if (shear is null) return null;
                return Providers.DataFormater.DataFormater.Formater(shear.AsTransPerMeter, EnumDataFormat.SquareCentimeterAreaPerMeter).Get(_infos.UnitSystem);
            }
        }
        public string AstransMin
        {
            get
            {
                var shear = _results?.Design?.Uls?.Shear;
                if (shear is null) return null;
                return Providers.DataFormater.DataFormater.Formater(shear.AstransMin, EnumDataFormat.SquareCentimeterAreaPerMeter).Get(_infos.UnitSystem);
            }
        }
        public string Astrans
        {
            get
            {
                var shear = _results?.Design?.Uls?.Shear;
                if (shear is null) return null;
                return Providers.DataFormater.DataFormater.Formater(shear.Astrans, EnumDataFormat.SquareCentimeterAreaPerMeter).Get(_infos.UnitSystem);
            }
        }
        #endregion

        #region Détail Fissuration
        /// <summary>
        /// Crack details apply only when crack opening is requested and the SLS situation is the
        /// quasi-permanent combination.
        /// </summary>
        public bool ShowCrackOpeningDetails => _parameters?.CrackOpeningInputParameters is not null && _parameters.CrackOpeningInputParameters.CrackOpeningRequested && _parameters.SlsSituation == ScageBusinessLibrary.Wall.EnumSlsSituation.Permanent;

        /// <summary>
        /// Crack values come from the SLS check, not from the design result, and still use the SLS
        /// sign to pick the positive or negative side.
        /// </summary>
        public string SigmaS
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negativeCrack = _results?.SlsCheck?.CrackResults;
                    if (negativeCrack is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negativeCrack.Negative.SigmaS, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem, "{0:0.0}");
                }

                var positiveCrack = _results?.SlsCheck?.CrackResults;
                if (positiveCrack is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positiveCrack.Positive.SigmaS, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem, "{0:0.0}");
            }
        }

        public string Kt
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.Kt ?? double.NaN, 1));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.Kt ?? double.NaN, 1));
            }
        }

        public string FctEff
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negativeCrack = _results?.SlsCheck?.CrackResults;
                    if (negativeCrack is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negativeCrack.Negative.Fcteff, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem, "{0:0.00}");
                }

                var positiveCrack = _results?.SlsCheck?.CrackResults;
                if (positiveCrack is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positiveCrack.Positive.Fcteff, EnumDataFormat.MegaPascalPressure).Get(_infos.UnitSystem, "{0:0.00}");
            }
        }

        public string HcEff
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negativeCrack = _results?.SlsCheck?.CrackResults;
                    if (negativeCrack is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negativeCrack.Negative.Hceff, EnumDataFormat.MeterLength).Get(_infos.UnitSystem, "{0:0.000}");
                }

                var positiveCrack = _results?.SlsCheck?.CrackResults;
                if (positiveCrack is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positiveCrack.Positive.Hceff, EnumDataFormat.MeterLength).Get(_infos.UnitSystem, "{0:0.000}");
            }
        }

        public string RhoPEff
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.RhoPeff ?? double.NaN, 3));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.RhoPeff ?? double.NaN, 3));
            }
        }

        public string AlphaE
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.AlphaE ?? double.NaN, 2));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.AlphaE ?? double.NaN, 2));
            }
        }

        public string C
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negativeCrack = _results?.SlsCheck?.CrackResults;
                    if (negativeCrack is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negativeCrack.Negative.C, EnumDataFormat.MeterLength).Get(_infos.UnitSystem, "{0:0.000}");
                }

                var positiveCrack = _results?.SlsCheck?.CrackResults;
                if (positiveCrack is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positiveCrack.Positive.C, EnumDataFormat.MeterLength).Get(_infos.UnitSystem, "{0:0.000}");
            }
        }

        public string K1
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.K1 ?? double.NaN, 1));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.K1 ?? double.NaN, 1));
            }
        }

        public string K2
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.K2 ?? double.NaN, 1));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.K2 ?? double.NaN, 1));
            }
        }

        public string K3
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.K3 ?? double.NaN, 1));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.K3 ?? double.NaN, 1));
            }
        }

        public string K4
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.K4 ?? double.NaN, 1));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.K4 ?? double.NaN, 1));
            }
        }

        /// <summary>
        /// Five decimals because this strain difference is small and would round to zero at three.
        /// </summary>
        public string EpsiLonSmDiffEpsilonCm
        {
            get
            {
                if (!SlsBendingPositive)
                    return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Negative.EpsilonSmMinusEpsilonCm ?? double.NaN, 5));
                return Providers.DataFormater.DataFormater.Getter(Math.Round(_results?.SlsCheck?.CrackResults?.Positive.EpsilonSmMinusEpsilonCm ?? double.NaN, 5));
            }
        }

        public string SrMax
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negativeCrack = _results?.SlsCheck?.CrackResults;
                    if (negativeCrack is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negativeCrack.Negative.SrMax, EnumDataFormat.MeterLength).Get(_infos.UnitSystem, "{0:0.000}");
                }

                var positiveCrack = _results?.SlsCheck?.CrackResults;
                if (positiveCrack is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positiveCrack.Positive.SrMax, EnumDataFormat.MeterLength).Get(_infos.UnitSystem, "{0:0.000}");
            }
        }

        public string Wk
        {
            get
            {
                if (!SlsBendingPositive)
                {
                    var negativeCrack = _results?.SlsCheck?.CrackResults;
                    if (negativeCrack is null) return null;
                    return Providers.DataFormater.DataFormater.Formater(negativeCrack.Negative.Wk, EnumDataFormat.MilimeterLength).Get(_infos.UnitSystem, "{0:0.00}");
                }

                var positiveCrack = _results?.SlsCheck?.CrackResults;
                if (positiveCrack is null) return null;
                return Providers.DataFormater.DataFormater.Formater(positiveCrack.Positive.Wk, EnumDataFormat.MilimeterLength).Get(_infos.UnitSystem, "{0:0.00}");
            }
        }
        #endregion
    }
}
