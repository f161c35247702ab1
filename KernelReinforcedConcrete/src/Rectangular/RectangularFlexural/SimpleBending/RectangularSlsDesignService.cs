/*
 * Sizes the top and bottom reinforcement areas of a rectangular section so that serviceability
 * stresses in concrete and steel reach their allowable values without exceeding them.
 * CalculateSection resets the working values and picks a branch from the section status given to
 * the constructor. Each branch either solves an area in closed form or runs a search: add a step
 * of area, re-evaluate the stresses through RectangularCompoundBendingSlsCheckService, and when
 * the stress overshoots, undo the step and halve it. The searches share AsTop, AsBottom, the step
 * fields, the iteration counter and _currentResults, so call order within a branch matters: each
 * later search starts from the areas and results the earlier one left. The areas found are rounded
 * up to whole square millimetres and packed, with stresses and complementary values, into the
 * design result.
 */
using System;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Results.Design.Sls.Flexural;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.SimpleBending;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending
{
    /// <summary>
    /// Holds mutable working state, so each CalculateSection call recomputes the section from
    /// InitialValues, which resets the areas, steps, limits and iteration cap; _asCompresion,
    /// _asTraction and the complementary values are not reset there.
    /// </summary>
    public class RectangularSlsDesignService
    {
        public RectangularSlsDesignService(
            IRectangularDesignParameters designParameters,
            IRectangularSectionGeometry rectangularSectionGeometry,
            ISteelDesign steelDesign,
            EnumBendingSign bendingSign,
            IConcreteDesign concreteDesignSls,
            bool steelStressLimited,
            IGeometryAnalysis geometryAnalysis,
            EnumCompoundBendingStatus slsFlexuralSectionStatus)
        {
            _designParameters = designParameters;
            _rectangularSectionGeometry = rectangularSectionGeometry;
            _steelDesign = steelDesign;
            _bendingSign = bendingSign;
            _concreteDesignSls = concreteDesignSls;
            _steelStressLimited = steelStressLimited;
            _geometryAnalysis = geometryAnalysis;
            _slsFlexuralSectionStatus = slsFlexuralSectionStatus;
            // The mean-stress switch is read from the concrete design once, here; the fully
            // compressed branches apply the extra mean-stress design only when it is set and the
            // situation is Permanent.
            _ensureMeanConcreteStress = _concreteDesignSls.EnsureMeanStress;
        }

        /// <summary>
        /// Written by the concrete-stress searches and the simple-compression and symmetric
        /// routines with the area they settle on, and copied as reported into AsCompression.
        /// </summary>
        public Area _asCompresion { get; private set; } = Area.Zero;
        /// <summary>
        /// Written by the steel-stress searches and the symmetric search's rounding; a branch that
        /// runs none of these leaves it at its previous value.
        /// </summary>
        public Area _asTraction { get; private set; } = Area.Zero;
        /// <summary>
        /// These five values are set only through SetComplementaryResults: copied from the
        /// simple-bending service in the partially compressed cases, fixed constants otherwise.
        /// </summary>
        public double _alphaS { get; private set; }
        public double _alphaSLimite { get; private set; }
        public Torque _mrc { get; private set; } = Torque.Zero;
        public double _muCs { get; private set; }
        public Length _zc { get; private set; } = Length.Zero;

        /// <summary>
        /// Working areas that every search mutates in place; GetSlsCheckCalculationResults always
        /// evaluates the section with their current values, so an area change must come before the
        /// re-evaluation that tests it.
        /// </summary>
        public Area AsBottom { get; private set; }
        public Area AsTop { get; private set; }
        /// <summary>
        /// Set to 0.1 cm² in InitialValues; the downward steel searches stop and restore the
        /// previous area when an area would fall below it.
        /// </summary>
        private Area _asAccuracy { get; set; }
        private Area _asBottomStep { get; set; }
        private Area _asStep { get; set; }
        /// <summary>
        /// Starting step, 50 cm² after InitialValues; the downward steel searches quarter it in
        /// place, so searches run later in the same call start from the smaller step.
        /// </summary>
        public Area _asStepIni { get; private set; }
        private Area _asTopStep { get; set; }
        /// <summary>
        /// Copied from the SLS concrete design; the max limit drives every concrete helper test,
        /// while the mean limit is used only by the closed-form mean-stress designs.
        /// </summary>
        private Pressure _concreteAllowableMaxStress { get; set; }
        private Pressure _concreteAllowableMeanStress { get; set; }
        /// <summary>
        /// Latest evaluated result; most search loops test this field rather than their argument,
        /// so it must match the current AsTop and AsBottom when a search starts.
        /// </summary>
        private ISectionCheckResultsSlsFlexural _currentResults { get; set; }
        private EnumBendingSign _bendingSign;
        private readonly IConcreteDesign _concreteDesignSls;
        private readonly IRectangularDesignParameters _designParameters;
        private readonly IGeometryAnalysis _geometryAnalysis;
        /// <summary>
        /// Shared counter reset by each search before its loop; together with _numberOfIterations
        /// it bounds every loop, and a search that reaches the cap keeps the area it had reached.
        /// </summary>
        private int _iterations { get; set; }

        private int _numberOfIterations { get; set; }
        private readonly EnumCompoundBendingStatus _slsFlexuralSectionStatus;
        private EnumCompoundBendingStatus _status { get; set; }
        /// <summary>
        /// Steel limits by side: the one-sided bottom-steel search passes EnumSide.Left and the
        /// top-steel search passes EnumSide.Right, while the symmetric search uses Left for both
        /// layers.
        /// </summary>
        private Pressure _steelAllowableStressLeftSide { get; set; }
        private Pressure _steelAllowableStressRigthSide { get; set; }
        private bool _steelStressLimited;
        /// <summary>
        /// Set to 0.01 MPa in InitialValues and shared by all stress helpers; a stress within it of
        /// the limit counts as reaching the limit.
        /// </summary>
        private Pressure _stressAccuracy { get; set; }
        private readonly bool _ensureMeanConcreteStress;
        private readonly IRectangularSectionGeometry _rectangularSectionGeometry;
        private readonly ISteelDesign _steelDesign;

        public ISectionDesignResultsSlsFlexural CalculateSection()
        {
            // Must run first, because it resets both areas to zero and loads the limits, step
            // sizes and iteration cap that every branch reads.
            InitialValues();

            // Evaluates the section with no reinforcement; the fully compressed branches pass this
            // result on as their starting point, and the other branches replace it.
            var slsCheckResults = GetSlsCheckCalculationResults();

            _status = _slsFlexuralSectionStatus;

            switch (_status)
            {
                // Closed-form equal areas on both faces, followed by a symmetric search; alphaS
                // and alphaSLimite are reported as 1, with no moment values.
                case EnumCompoundBendingStatus.SimpleCompressed:
                    slsCheckResults = CalculateSimpleCompression();
                    RectifyOnAsTopAndBotomIdentically(slsCheckResults);
                    SetComplementaryResults(1, 1, Torque.Zero, 0, Length.Zero);
                    break;

                case EnumCompoundBendingStatus.PartiallyCompressedOnTop:
                    // Seeds AsBottom with one initial step, sizes it to the steel limit, then adds
                    // top area if the top concrete still exceeds its limit; the top search starts
                    // from the areas, and possibly the quartered step, that the bottom search
                    // left.
                    slsCheckResults = Calculate_PCOnTop_JustInitialCalculation();
                    RectifyOnAsBottomToEnsureSteelAllowableStress(slsCheckResults);
                    RectifyOnAsTopToEnsureTopConcreteAllowableStress(slsCheckResults);
                    // This separate simple-bending service supplies only the complementary values
                    // below; the reported areas still come from this class's AsTop and AsBottom.
                    var rectangulareSlsDesignSimpleBendingService = new RectangulareSlsDesignSimpleBendingService(_designParameters,
                                                                              _rectangularSectionGeometry,
                                                                              _steelDesign,
                                                                              _bendingSign,
                                                                              _concreteDesignSls,
                                                                              _steelStressLimited,
                                                                              _geometryAnalysis);
                    
                    rectangulareSlsDesignSimpleBendingService.Calculate();

                    var sectionDesignResultsSlsFlexural = rectangulareSlsDesignSimpleBendingService.GetResults();

                    SetComplementaryResults(sectionDesignResultsSlsFlexural.AlphaS,
                                            sectionDesignResultsSlsFlexural.AlphaSLimite,
                                            sectionDesignResultsSlsFlexural.Mrc,
                                            sectionDesignResultsSlsFlexural.MuCs,
                                            sectionDesignResultsSlsFlexural.Zc);

                    break;

                case EnumCompoundBendingStatus.PartiallyCompressedOnBottom:

                    // Mirror of the previous case: top steel is seeded and sized to its steel
                    // limit, then bottom area is added against the bottom concrete limit.
                    slsCheckResults = Calculate_PCOnBottom_JustInitialCalculation();
                    RectifyOnAsTopToEnsureSteelAllowableStress(slsCheckResults);
                    RectifyOnAsBottomToEnsureConcreteMaxAllowableStress(slsCheckResults);
                    var rectangulareSlsDesignSimpleBendingServiceControl = new RectangulareSlsDesignSimpleBendingService(_designParameters,
                                                                                                 _rectangularSectionGeometry,
                                                                                                 _steelDesign,
                                                                                                 _bendingSign,
                                                                                                 _concreteDesignSls,
                                                                                                 _steelStressLimited,
                                                                                                 _geometryAnalysis);

                    rectangulareSlsDesignSimpleBendingServiceControl.Calculate();

                    var serviceabilityLimitState2 = rectangulareSlsDesignSimpleBendingServiceControl.GetResults();

                    SetComplementaryResults(serviceabilityLimitState2.AlphaS,
                                            serviceabilityLimitState2.AlphaSLimite,
                                            serviceabilityLimitState2.Mrc,
                                            serviceabilityLimitState2.MuCs,
                                            serviceabilityLimitState2.Zc);

                    break;

                case EnumCompoundBendingStatus.FullyCompressedOnBottom:

                    // Starts from the unreinforced result and adds top area against the top
                    // concrete limit, then checks the bottom concrete face.
                    slsCheckResults = Calculate_EntirelyCompressedOnTop(slsCheckResults);
                    RectifyOnAsBottomToEnsureConcreteMaxAllowableStress(slsCheckResults);

                    // When this applies, both areas are replaced by the closed-form mean-stress
                    // design, and the areas found by the searches above are discarded.
                    if (_ensureMeanConcreteStress && _designParameters.SlsSituation == EnumSlsSituation.Permanent)
                    {
                        slsCheckResults = RectifyDesignToEnsureMeanConcreteStressFullyCompressedOnTop();
                    }

                    SetComplementaryResults(1, 1, Torque.Zero, 0, Length.Zero);

                    break;

                case EnumCompoundBendingStatus.FullyCompressedOnTop:

                    // Starts from the unreinforced result and adds bottom area against the bottom
                    // concrete limit, then sizes the top steel to its steel limit.
                    slsCheckResults = Calculate_EntirelyCompressedOnBottom(slsCheckResults);

                    RectifyOnAsTopToEnsureSteelAllowableStress(slsCheckResults);

                    if (_ensureMeanConcreteStress && _designParameters.SlsSituation == EnumSlsSituation.Permanent)
                    {
                        slsCheckResults = RectifyDesignToEnsureMeanConcreteStressFullyCompressedOnBottom();
                    }

                    SetComplementaryResults(1, 1, Torque.Zero, 0, Length.Zero);
                    break;

                default:
                    // Covers ReinforcementNoNeeded, SimpleTension and any other status. The
                    // areas stay zero and alphaSLimite is 1 while alphaS is 0.
                    SetComplementaryResults(0, 1, Torque.Zero, 0, Length.Zero);
                    break;
            }

            //* return results
            return GetSlsDesignResults(_status, slsCheckResults);
        }

        /// <summary>
        /// Closed-form design with a linear concrete diagram at the max limit on one face and an
        /// average equal to the mean limit; the bottom area comes from moment balance about the top
        /// steel level, the top area from force balance, and each is rounded up to whole square
        /// millimetres.
        /// </summary>
        private ISectionCheckResultsSlsFlexural RectifyDesignToEnsureMeanConcreteStressFullyCompressedOnTop()
        {
            var bottomConcreteAllowableStress = _concreteAllowableMaxStress;
            
            // Chosen so the two faces average to the mean limit: with max 15 MPa and mean 12 MPa
            // this gives 2*12 - 15 = 9 MPa, and (15 + 9) / 2 = 12.
            var topConcreteAllowableStress = 2 * _concreteAllowableMeanStress - _concreteAllowableMaxStress;
            
            // Resultant position h/3*(4m - M)/(2m); for h = 0.3 m, m = 12 MPa and M = 15 MPa this
            // is 0.1*33/24 = 0.1375 m.
            var zg = Length.FromMeters(_rectangularSectionGeometry.Thickness.Meters / 3 *
                                          (4 * _concreteAllowableMeanStress.Megapascals - _concreteAllowableMaxStress.Megapascals) /
                                          (2 * _concreteAllowableMeanStress.Megapascals));    //* SCALC manual Section 3.3.2, Eq 3.R.8

            // Average face stress times b*h, which reduces to the mean limit times b*h; for
            // example 12 MPa*0.3 m*1 m = 3.6 MN.
            var nc = Force.FromMeganewtons(0.5 * (bottomConcreteAllowableStress.Megapascals + topConcreteAllowableStress.Megapascals) *
                                              _rectangularSectionGeometry.Thickness.Meters *
                                              _rectangularSectionGeometry.Width.Meters);

            // alphaE times the concrete stress scaled by depth over thickness; with alphaE 15, h
            // 0.3 m, Dtop 0.05 m and M 15 MPa this gives 15*(0.25/0.3)*15 = 187.5 MPa.
            var topSteelAllowableStress = _steelDesign.AlphaE *
                                          Pressure.FromMegapascals((_rectangularSectionGeometry.Thickness.Meters - _designParameters.SteelPositionModule1.Dtop.Meters) /
                                                                      _rectangularSectionGeometry.Thickness.Meters *
                                                                      _concreteAllowableMaxStress.Megapascals);

            var bottomSteelAllowableStress = _steelDesign.AlphaE *
                                             Pressure.FromMegapascals(_designParameters.SteelPositionModule1.Dbottom.Meters /
                                                                         _rectangularSectionGeometry.Thickness.Meters *
                                                                         _concreteAllowableMaxStress.Megapascals);

            // Net moment about the top steel, divided by the bottom steel stress and by the lever
            // arm between the two layers, then rounded up to the next 1e-6 m².
            var asBottom = Area.FromSquareMeters(Math.Ceiling(((-_designParameters.LoadSection.Sls.MPos.MeganewtonMeters - nc.Meganewtons *
                                                                   (zg.Meters - _designParameters.SteelPositionModule1.Dtop.Meters) +
                                                                   _designParameters.LoadSection.Sls.N.Meganewtons * (_rectangularSectionGeometry.Thickness.Meters / 2 -
                                                                       _designParameters.SteelPositionModule1.Dtop.Meters)) /
                                                                   bottomSteelAllowableStress.Megapascals / (_rectangularSectionGeometry.Thickness.Meters -
                                                                       _designParameters.SteelPositionModule1.Dbottom.Meters -
                                                                       _designParameters.SteelPositionModule1.Dtop.Meters)) * Math.Pow(10, 6)) / Math.Pow(10, 6));

            // Whatever part of N the concrete and bottom steel leave is carried by the top steel,
            // and that area is rounded up the same way.
            var asTop = Area.FromSquareMeters(Math.Ceiling((_designParameters.LoadSection.Sls.N.Meganewtons - nc.Meganewtons - asBottom.SquareMeters *
                                                               bottomSteelAllowableStress.Megapascals) / topSteelAllowableStress.Megapascals * Math.Pow(10, 6)) / Math.Pow(10, 6));

            AsTop = asTop;
            AsBottom = asBottom;

            // Re-evaluates with the new areas so that the returned stresses match them.
            return GetSlsCheckCalculationResults();
        }

        /// <summary>
        /// Mirror design for the opposite face, with moments taken about the bottom steel level
        /// using the magnitude of MNeg; its two areas are used as computed, without rounding up.
        /// </summary>
        private ISectionCheckResultsSlsFlexural RectifyDesignToEnsureMeanConcreteStressFullyCompressedOnBottom()
        {
            var topConcreteAllowableStress = 2 * _concreteAllowableMeanStress - _concreteAllowableMaxStress;

            var bottomConcreteAllowableStress = _concreteAllowableMaxStress;

            var zg = Length.FromMeters(_rectangularSectionGeometry.Thickness.Meters / 3 *
                                          (4 * _concreteAllowableMeanStress.Megapascals - _concreteAllowableMaxStress.Megapascals) /
                                          (2 * _concreteAllowableMeanStress.Megapascals));    //* SCALC manual Section 3.3.2, Eq 3.R.8

            var nc = Force.FromMeganewtons(0.5 * (topConcreteAllowableStress.Megapascals + bottomConcreteAllowableStress.Megapascals) *
                                              _rectangularSectionGeometry.Thickness.Meters *
                                              _rectangularSectionGeometry.Width.Meters);

            var topSteelAllowableStress = _steelDesign.AlphaE *
                                          Pressure.FromMegapascals(_designParameters.SteelPositionModule1.Dtop.Meters /
                                                                      _rectangularSectionGeometry.Thickness.Meters *
                                                                      _concreteAllowableMaxStress.Megapascals);

            var bottomSteelAllowableStress = _steelDesign.AlphaE *
                                             Pressure.FromMegapascals((_rectangularSectionGeometry.Thickness.Meters - _designParameters.SteelPositionModule1.Dbottom.Meters) /
                                                                         _rectangularSectionGeometry.Thickness.Meters *
                                                                         _concreteAllowableMaxStress.Megapascals);

            // Taking -|MNeg| makes the result independent of the sign in which the negative moment
            // is stored.
            var asTop = Area.FromSquareMeters((-Math.Abs(_designParameters.LoadSection.Sls.MNeg.MeganewtonMeters) -
                                              nc.Meganewtons * (zg.Meters - _designParameters.SteelPositionModule1.Dbottom.Meters) +
                                              _designParameters.LoadSection.Sls.N.Meganewtons * (_rectangularSectionGeometry.Thickness.Meters / 2 -
                                                  _designParameters.SteelPositionModule1.Dbottom.Meters)) /
                                              topSteelAllowableStress.Megapascals / (_rectangularSectionGeometry.Thickness.Meters -
                                                  _designParameters.SteelPositionModule1.Dbottom.Meters -
                                                  _designParameters.SteelPositionModule1.Dtop.Meters)
            );

            // Force balance: the bottom steel carries what N leaves after the concrete and the top
            // steel.
            var asBottom = Area.FromSquareMeters((_designParameters.LoadSection.Sls.N.Meganewtons - nc.Meganewtons -
                                               asTop.SquareMeters * topSteelAllowableStress.Megapascals) / bottomSteelAllowableStress.Megapascals);

            AsTop = asTop;
            AsBottom = asBottom;

            return GetSlsCheckCalculationResults();
        }

        /// <summary>
        /// Adds bottom area in steps while the bottom concrete exceeds the max limit; a step that
        /// drops the stress below the limit by more than the tolerance is undone and halved,
        /// closing in on the area that brings the stress to the limit.
        /// </summary>
        private ISectionCheckResultsSlsFlexural Calculate_EntirelyCompressedOnBottom(
                    ISectionCheckResultsSlsFlexural slsFlexuralCheckResults)
        {
            // The areas are not reset here, so AsBottom grows from the value the caller left.
            _asTopStep = Area.Zero;

            _asBottomStep = _asStepIni;
            _currentResults = slsFlexuralCheckResults;

            // If the incoming result already meets the limit, nothing runs and that result is
            // returned.
            if (IsThisConcreteStressGreaterThanLimit(slsFlexuralCheckResults.ConcreteBottomStress))
            {
                _iterations = 0;

                while (IsThisConcreteStressGreaterThanLimit(slsFlexuralCheckResults.ConcreteBottomStress) && _iterations < _numberOfIterations)
                {
                    _iterations++;
                    AsBottom += _asBottomStep;
                    _asCompresion = AsBottom;

                    _currentResults = GetSlsCheckCalculationResults();

                    // Back-off example: if a 50 cm² step overshoots, AsBottom returns to its
                    // previous value and the next pass adds 25 cm²; the positive-area guard skips
                    // the back-off when AsBottom is not above zero.
                    if (IsThisConcreteStressLessThanLimit(_currentResults.ConcreteBottomStress) && AsBottom > Area.Zero)
                    {
                        AsBottom -= _asBottomStep;
                        _asCompresion = AsBottom;
                        _asBottomStep = _asBottomStep / 2;
                    }
                }

                // Rounds up to the next 1e-6 m² (one square millimetre): 0.0012341 m² becomes
                // 1234.1, its ceiling is 1235, and the area becomes 0.001235 m².
                var rectifiedAsBottom = Math.Ceiling(AsBottom.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                // Re-evaluates only when rounding actually raised the area, so the returned result
                // matches the reported area.
                if (rectifiedAsBottom > AsBottom.SquareMeters)
                {
                    AsBottom = Area.FromSquareMeters(rectifiedAsBottom);
                    _asCompresion = AsBottom;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
            return _currentResults;
        }

        /// <summary>
        /// Same search as the bottom variant, but it grows AsTop against the top concrete stress
        /// and records it in _asCompresion.
        /// </summary>
        private ISectionCheckResultsSlsFlexural Calculate_EntirelyCompressedOnTop(
                                                                  ISectionCheckResultsSlsFlexural slsFlexuralCheckResults)
        {
            _asTopStep = _asStepIni;
            _asBottomStep = Area.Zero;
            _currentResults = slsFlexuralCheckResults;

            if (IsThisConcreteStressGreaterThanLimit(slsFlexuralCheckResults.ConcreteTopStress))
            {
                _iterations = 0;

                while (IsThisConcreteStressGreaterThanLimit(slsFlexuralCheckResults.ConcreteTopStress) && _iterations < _numberOfIterations)
                {
                    _iterations++;
                    AsTop += _asTopStep;
                    _asCompresion = AsTop;

                    _currentResults = GetSlsCheckCalculationResults();

                    if (IsThisConcreteStressLessThanLimit(_currentResults.ConcreteTopStress) && AsTop > Area.Zero)
                    {
                        AsTop -= _asTopStep;
                        _asCompresion = AsTop;
                        _asTopStep = _asTopStep / 2;
                    }
                }
                var rectifiedAsTop = Math.Ceiling(AsTop.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                if (rectifiedAsTop > AsTop.SquareMeters)
                {
                    AsTop = Area.FromSquareMeters(rectifiedAsTop);
                    _asCompresion = AsTop;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
            return _currentResults;
        }

        /// <summary>
        /// Sizes equal top and bottom areas for a section under direct compression only, using the
        /// concrete capacity at the mean allowed stress.
        /// </summary>
        private ISectionCheckResultsSlsFlexural CalculateSimpleCompression()
        {
            var area = Area.Zero;

            // Length times Length gives an Area in UnitsNet, and Area times Pressure gives the
            // Force the concrete carries at the mean limit.
            var val = _rectangularSectionGeometry.Width * _rectangularSectionGeometry.Thickness *
                         _concreteDesignSls.SlsSigmaMeanAllowed;

            var nNeg = _designParameters.LoadSection.Sls.N - val;

            // Steel is added only when N exceeds that concrete capacity; otherwise both areas stay
            // at their zero start.
            if (nNeg.Meganewtons > 0)
            {
                //* SCALC manual Section 3.3.2.3
                area = Area.FromSquareMeters(nNeg.Meganewtons / (_steelDesign.AlphaE * _concreteDesignSls.SlsSigmaMeanAllowed.Megapascals));

                // Example: b 1 m, h 0.2 m and mean 10 MPa carry 2 MN; N = 2.3 MN leaves 0.3 MN,
                // divided by 15*10 = 150 MPa gives 0.002 m², so 0.001 m² per face.
                AsTop = area / 2;
                AsBottom = area / 2;
            }
            // Set even when no steel is needed, in which case it becomes zero.
            _asCompresion = area / 2;
            _currentResults = GetSlsCheckCalculationResults();

            return _currentResults;
        }

        /// <summary>
        /// Builds a fresh check service from the current AsTop and AsBottom for each evaluation,
        /// asking for design-type results with this section's bending sign; each search pass costs
        /// one such evaluation.
        /// </summary>
        private ISectionCheckResultsSlsFlexural GetSlsCheckCalculationResults()
        {
            var rectangularCompoundBendingSlsCheckService = new RectangularCompoundBendingSlsCheckService(_designParameters,
                                                                                                 _rectangularSectionGeometry,
                                                                                                 _concreteDesignSls,
                                                                                                 _steelDesign,
                                                                                                 AsTop, AsBottom);

            var slsResults = rectangularCompoundBendingSlsCheckService.GetResults(_bendingSign, EnumCalculationType.Design);

            return slsResults;
        }

        /// <summary>
        /// The areas come from the fields, while the stresses come from the result passed in, so
        /// the caller decides which evaluation is reported.
        /// </summary>
        private ISectionDesignResultsSlsFlexural GetSlsDesignResults(EnumCompoundBendingStatus flexuralSectionStatus, ISectionCheckResultsSlsFlexural currentResults)
        {
            var sectionDesignResults = new SectionDesignResultsSlsFlexural();

            sectionDesignResults.LoadsSection = new LoadsSection(_designParameters.LoadSection);

            sectionDesignResults.AsTop = AsTop;
            sectionDesignResults.AsBottom = AsBottom;

            sectionDesignResults.AlphaE = _steelDesign.AlphaE;

            // Concrete stresses are reported as magnitudes, with faces picked by status; partially
            // compressed sections report a zero minimum, and a status not listed sets neither
            // value.
            switch (flexuralSectionStatus)
            {
                case EnumCompoundBendingStatus.PartiallyCompressedOnTop:
                    sectionDesignResults.SigmaConcreteMax = Pressure.FromMegapascals(Math.Abs(currentResults.ConcreteTopStress.Megapascals));
                    sectionDesignResults.SigmaConcreteMin = Pressure.Zero;
                    break;

                case EnumCompoundBendingStatus.PartiallyCompressedOnBottom:
                    sectionDesignResults.SigmaConcreteMax = Pressure.FromMegapascals(Math.Abs(currentResults.ConcreteBottomStress.Megapascals));
                    sectionDesignResults.SigmaConcreteMin = Pressure.Zero;
                    break;

                case EnumCompoundBendingStatus.FullyCompressedOnBottom:
                    sectionDesignResults.SigmaConcreteMax = Pressure.FromMegapascals(Math.Abs(currentResults.ConcreteTopStress.Megapascals));
                    sectionDesignResults.SigmaConcreteMin = Pressure.FromMegapascals(Math.Abs(currentResults.ConcreteBottomStress.Megapascals));
                    break;

                case EnumCompoundBendingStatus.FullyCompressedOnTop:
                    sectionDesignResults.SigmaConcreteMax = Pressure.FromMegapascals(Math.Abs(currentResults.ConcreteBottomStress.Megapascals));
                    sectionDesignResults.SigmaConcreteMin = Pressure.FromMegapascals(Math.Abs(currentResults.ConcreteTopStress.Megapascals));
                    break;

                case EnumCompoundBendingStatus.ReinforcementNoNeeded:
                    sectionDesignResults.SigmaConcreteMax = Pressure.Zero;
                    sectionDesignResults.SigmaConcreteMin = Pressure.Zero;
                    break;
                case EnumCompoundBendingStatus.SimpleCompressed:
                    // Simple compression takes the larger magnitude as max: faces at -8 and -6 MPa
                    // report 8 and 6.
                    sectionDesignResults.SigmaConcreteMax = Pressure.FromMegapascals(Math.Max(Math.Abs(currentResults.ConcreteTopStress.Megapascals), Math.Abs(currentResults.ConcreteBottomStress.Megapascals)));
                    sectionDesignResults.SigmaConcreteMin = Pressure.FromMegapascals(Math.Min(Math.Abs(currentResults.ConcreteTopStress.Megapascals), Math.Abs(currentResults.ConcreteBottomStress.Megapascals)));
                    break;
                case EnumCompoundBendingStatus.SimpleTension:
                    sectionDesignResults.SigmaConcreteMax = Pressure.Zero;
                    sectionDesignResults.SigmaConcreteMin = Pressure.Zero;
                    break;
            }

            // For positive bending SigmaS1 is the bottom steel stress, otherwise the top steel
            // stress; it is zero whenever that layer has no area, and SigmaS2 takes the other
            // layer.
            sectionDesignResults.SigmaS1 = _bendingSign == EnumBendingSign.Positive ? AsBottom.SquareMeters != 0 ? Pressure.FromMegapascals(Math.Abs(currentResults.SteelBottomStress.Megapascals)) : Pressure.Zero :
                                         AsTop.SquareMeters != 0 ? Pressure.FromMegapascals(Math.Abs(currentResults.SteelTopStress.Megapascals)) : Pressure.Zero;
            sectionDesignResults.SigmaS2 = _bendingSign == EnumBendingSign.Positive ? AsTop.SquareMeters != 0 ? Pressure.FromMegapascals(Math.Abs(currentResults.SteelTopStress.Megapascals)) : Pressure.Zero :
                                         AsBottom.SquareMeters != 0 ? Pressure.FromMegapascals(Math.Abs(currentResults.SteelBottomStress.Megapascals)) : Pressure.Zero;
            sectionDesignResults.SigmaSteelTop = sectionDesignResults.SigmaS2;      //* redundancy
            // True only when both the bottom and top areas are non-zero.
            sectionDesignResults.As2Needed = AsBottom.SquareCentimeters != 0 && !(AsTop.SquareCentimeters == 0);
            sectionDesignResults.X = currentResults.CompressedHeightNotCracked;
            sectionDesignResults.FlexuralSectionStatus = flexuralSectionStatus;

            sectionDesignResults.AsCompression = _asCompresion;
            sectionDesignResults.AsTraction = _asTraction;

            sectionDesignResults.AlphaS = _alphaS;
            sectionDesignResults.AlphaSLimite = _alphaSLimite;
            sectionDesignResults.Mrc = _mrc;
            sectionDesignResults.MuCs = _muCs;
            sectionDesignResults.Zc = _zc;

            return sectionDesignResults;
        }

        /// <summary>
        /// Resets the search state and reads the concrete and steel limits; CalculateSection calls
        /// it before any evaluation.
        /// </summary>
        private void InitialValues()
        {
            _asAccuracy = Area.FromSquareCentimeters(0.1);
            _stressAccuracy = Pressure.FromMegapascals(0.01);
            _asTopStep = Area.Zero;
            _asBottomStep = Area.Zero;
            // 50 cm² (0.005 m²) is the first step of every upward search until a downward steel
            // search quarters it.
            _asStepIni = Area.FromSquareCentimeters(50);
            AsTop = Area.Zero;
            AsBottom = Area.Zero;
            _iterations = 0;
            // Bounds every search loop; a search that reaches this count keeps the last area it
            // reached.
            _numberOfIterations = 500;     //* abort!

            _concreteAllowableMaxStress = _concreteDesignSls.SlsSigmaMaxAllowed;
            _concreteAllowableMeanStress = _concreteDesignSls.SlsSigmaMeanAllowed;
            _steelAllowableStressLeftSide = _designParameters.SlsSigmaLeft;
            _steelAllowableStressRigthSide = _designParameters.SlsSigmaRight;
        }

        /// <summary>
        /// Stores the values that GetSlsDesignResults copies into the result.
        /// </summary>
        private void SetComplementaryResults(double alphaS, double alphaSLimite, Torque mrc, double muCs, Length zc)
        {
            _alphaS = alphaS;
            _alphaSLimite = alphaSLimite;
            _mrc = mrc;
            _muCs = muCs;
            _zc = zc;
        }

        /// <summary>
        /// One evaluation with a single initial step of top area; += adds to whatever AsTop holds,
        /// which is zero straight after InitialValues.
        /// </summary>
        private ISectionCheckResultsSlsFlexural Calculate_PCOnBottom_JustInitialCalculation()
        {
            _asTopStep = _asStepIni;
            _asBottomStep = Area.Zero;

            AsTop += _asTopStep;
            AsBottom += _asBottomStep;

            _currentResults = GetSlsCheckCalculationResults();

            return _currentResults;
        }

        /// <summary>
        /// Mirror of the previous method: one initial step of bottom area and none at the top.
        /// </summary>
        private ISectionCheckResultsSlsFlexural Calculate_PCOnTop_JustInitialCalculation()
        {
            _asTopStep = Area.Zero;
            _asBottomStep = _asStepIni;

            AsTop += _asTopStep;
            AsBottom += _asBottomStep;

            _currentResults = GetSlsCheckCalculationResults();

            return _currentResults;
        }

        /// <summary>
        /// The entry test reads the argument, while the loop reads _currentResults; it adds bottom
        /// area until the bottom concrete stress is within tolerance of the max limit, backing off
        /// and halving on each undershoot.
        /// </summary>
        private void RectifyOnAsBottomToEnsureConcreteMaxAllowableStress(ISectionCheckResultsSlsFlexural slsFlexuralCheckResults)
        {
            // Restarts from _asStepIni, which an earlier steel search in the same branch may
            // already have quartered.
            _asBottomStep = _asStepIni;

            if (IsThisConcreteStressGreaterThanLimit(slsFlexuralCheckResults.ConcreteBottomStress))
            {
                _iterations = 0;
                while (!IsTheConcreteAllowableStress(_currentResults.ConcreteBottomStress) && _iterations < _numberOfIterations)
                {
                    _iterations++;
                    AsBottom += _asBottomStep;
                    _asCompresion = AsBottom;

                    _currentResults = GetSlsCheckCalculationResults();

                    if (IsThisConcreteStressLessThanLimit(_currentResults.ConcreteBottomStress))
                    {
                        AsBottom -= _asBottomStep;
                        _asCompresion = AsBottom;
                        _asBottomStep = _asBottomStep / 2;
                    }
                }

                // Rounds up to whole square millimetres and re-evaluates only if the area rose.
                var rectifiedAsBottom = Math.Ceiling(AsBottom.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                if (rectifiedAsBottom > AsBottom.SquareMeters)
                {
                    AsBottom = Area.FromSquareMeters(rectifiedAsBottom);
                    _asCompresion = AsBottom;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
        }

        /// <summary>
        /// Same search as the bottom version, but it grows AsTop until the top concrete stress is
        /// within tolerance of the max limit.
        /// </summary>
        private void RectifyOnAsTopToEnsureTopConcreteAllowableStress(
                            ISectionCheckResultsSlsFlexural slsFlexuralCheckResults)
        {
            _asTopStep = _asStepIni;

            if (IsThisConcreteStressGreaterThanLimit(slsFlexuralCheckResults.ConcreteTopStress))
            {
                _iterations = 0;
                while (!IsTheConcreteAllowableStress(_currentResults.ConcreteTopStress) && _iterations < _numberOfIterations)
                {
                    _iterations++;
                    AsTop += _asTopStep;
                    _asCompresion = AsTop;

                    _currentResults = GetSlsCheckCalculationResults();

                    if (IsThisConcreteStressLessThanLimit(_currentResults.ConcreteTopStress))
                    {
                        AsTop -= _asTopStep;
                        _asTopStep = _asTopStep / 2;
                        _asCompresion = AsTop;
                    }
                }

                var rectifiedAsTop = Math.Ceiling(AsTop.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                if (rectifiedAsTop > AsTop.SquareMeters)
                {
                    AsTop = Area.FromSquareMeters(rectifiedAsTop);
                    _asCompresion = AsTop;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
        }

        /// <summary>
        /// Moves AsBottom until the bottom steel stress is within tolerance of the Left-side limit:
        /// up from zero when the stress is too high, down from the current area when it is too low;
        /// it does nothing when AsBottom is zero.
        /// </summary>
        private void RectifyOnAsBottomToEnsureSteelAllowableStress(ISectionCheckResultsSlsFlexural slsFlexuralCheckResults)
        {
            if (AsBottom.SquareMeters > 0 && IsThisSteelStressGreaterThanLimit(slsFlexuralCheckResults.SteelBottomStress, EnumSide.Left))
            {
                // Discards the seeded area and climbs again from zero with the initial step, so
                // the area found does not depend on the seed.
                AsBottom = Area.Zero;
                _asBottomStep = _asStepIni;
                _iterations = 0;
                while (!IsTheAllowableSteelStress(_currentResults.SteelBottomStress, EnumSide.Left) && _iterations < _numberOfIterations)
                {
                    _iterations++;
                    AsBottom += _asBottomStep;
                    _asTraction = AsBottom;

                    _currentResults = GetSlsCheckCalculationResults();

                    if (IsThisSteelStressLessThanLimit(_currentResults.SteelBottomStress, EnumSide.Left))
                    {
                        AsBottom -= _asBottomStep;
                        _asTraction = AsBottom;
                        _asBottomStep = _asBottomStep / 2;
                    }
                }

                var rectifiedAsBottom = Math.Ceiling(AsBottom.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                if (rectifiedAsBottom > AsBottom.SquareMeters)
                {
                    AsBottom = Area.FromSquareMeters(rectifiedAsBottom);
                    _asTraction = AsBottom;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
            else if (AsBottom.SquareMeters > 0 && IsThisSteelStressLessThanLimit(slsFlexuralCheckResults.SteelBottomStress, EnumSide.Left))
            {
                // Quarters the shared starting step in place, and later searches in this call
                // inherit it; with the 50 cm² default the first downward step is 12.5 cm².
                _asStepIni = _asStepIni / 4;
                _asBottomStep = _asStepIni;
                _iterations = 0;
                while (!IsTheAllowableSteelStress(_currentResults.SteelBottomStress, EnumSide.Left) && _iterations < _numberOfIterations)
                {
                    _iterations++;

                    // Halves the step before subtracting when the step would take the area to zero
                    // or below; for example, AsBottom 10 cm² with a 12.5 cm² step subtracts 6.25
                    // cm² instead.
                    if (AsBottom - _asBottomStep <= Area.Zero)
                    {
                        _asBottomStep = _asBottomStep / 2;
                    }
                    AsBottom -= _asBottomStep;
                    _asTraction = AsBottom;

                    // Below 0.1 cm² the previous area is restored and the method returns at once,
                    // skipping the rounding and the final re-evaluation.
                    if (AsBottom < _asAccuracy)
                    {
                        AsBottom += _asBottomStep;
                        _asTraction = AsBottom;

                        return;
                    }

                    _currentResults = GetSlsCheckCalculationResults();

                    // Removing too much pushed the steel stress over its limit, so the step is put
                    // back and halved.
                    if (IsThisSteelStressGreaterThanLimit(_currentResults.SteelBottomStress, EnumSide.Left))
                    {
                        AsBottom += _asBottomStep;
                        _asTraction = AsBottom;
                        _asBottomStep = _asBottomStep / 2;
                    }
                }

                var rectifiedAsBottom = Math.Ceiling(AsBottom.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                if (rectifiedAsBottom > AsBottom.SquareMeters)
                {
                    AsBottom = Area.FromSquareMeters(rectifiedAsBottom);
                    _asTraction = AsBottom;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
        }

        /// <summary>
        /// Mirror of the bottom steel search for AsTop, using the Right-side steel limit, with the
        /// same upward and downward branches and the same quartering of _asStepIni.
        /// </summary>
        private void RectifyOnAsTopToEnsureSteelAllowableStress(ISectionCheckResultsSlsFlexural slsFlexuralCheckResults)
        {
            if (AsTop > Area.Zero && IsThisSteelStressGreaterThanLimit(slsFlexuralCheckResults.SteelTopStress, EnumSide.Right))
            {
                _asTopStep = _asStepIni;
                _iterations = 0;
                while (!IsTheAllowableSteelStress(_currentResults.SteelTopStress, EnumSide.Right) && _iterations < _numberOfIterations)
                {
                    _iterations++;
                    AsTop += _asTopStep;
                    _asTraction = AsTop;

                    _currentResults = GetSlsCheckCalculationResults();

                    if (IsThisSteelStressLessThanLimit(_currentResults.SteelTopStress, EnumSide.Right))
                    {
                        AsTop -= _asTopStep;
                        _asTraction = AsTop;
                        _asTopStep = _asTopStep / 2;
                    }
                }

                var rectifiedAsTop = Math.Ceiling(AsTop.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                if (rectifiedAsTop > AsTop.SquareMeters)
                {
                    AsTop = Area.FromSquareMeters(rectifiedAsTop);
                    _asTraction = AsTop;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
            else if (AsTop > Area.Zero && IsThisSteelStressLessThanLimit(slsFlexuralCheckResults.SteelTopStress, EnumSide.Right))
            {
                // Quarters the shared step in place, as the bottom version does.
                _asStepIni = _asStepIni / 4;
                _asTopStep = _asStepIni;
                _iterations = 0;
                while (!IsTheAllowableSteelStress(_currentResults.SteelTopStress, EnumSide.Right) && _iterations < _numberOfIterations)
                {
                    _iterations++;

                    if (AsTop - _asTopStep <= Area.Zero)
                    {
                        _asTopStep = _asTopStep / 2;
                    }

                    AsTop -= _asTopStep;
                    _asTraction = AsTop;

                    // Below 0.1 cm² the previous area is restored and the method returns, skipping
                    // rounding and re-evaluation.
                    if (AsTop < _asAccuracy)
                    {
                        AsTop += _asTopStep;
                        _asTraction = AsTop;
                        return;
                    }

                    _currentResults = GetSlsCheckCalculationResults();

                    if (IsThisSteelStressGreaterThanLimit(_currentResults.SteelTopStress, EnumSide.Right))
                    {
                        AsTop += _asTopStep;
                        _asTraction = AsTop;
                        _asTopStep = _asTopStep / 2;
                    }
                }

                var rectifiedAsTop = Math.Ceiling(AsTop.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                if (rectifiedAsTop > AsTop.SquareMeters)
                {
                    AsTop = Area.FromSquareMeters(rectifiedAsTop);
                    _asTraction = AsTop;
                    _currentResults = GetSlsCheckCalculationResults();
                }
            }
        }

        /// <summary>
        /// The sign of the stress is ignored: with a 200 MPa limit, a stress of -200.005 MPa counts
        /// as allowable.
        /// </summary>
        private bool IsTheAllowableSteelStress(Pressure pressure, EnumSide side)
        {
            var steelAllowedStress = side == EnumSide.Left ? _steelAllowableStressLeftSide : _steelAllowableStressRigthSide;

            return Math.Abs(Math.Abs(pressure.Megapascals) - steelAllowedStress.Megapascals) < _stressAccuracy.Megapascals;
        }

        /// <summary>
        /// True when the concrete stress magnitude is within 0.01 MPa of the max limit, either
        /// side.
        /// </summary>
        private bool IsTheConcreteAllowableStress(Pressure pressure)
        {
            return Math.Abs(Math.Abs(pressure.Megapascals) - _concreteAllowableMaxStress.Megapascals) < _stressAccuracy.Megapascals;
        }

        /// <summary>
        /// Above the limit by more than the tolerance: with a 15 MPa limit, 15.02 is greater, while
        /// 14.995 is neither greater nor less.
        /// </summary>
        private bool IsThisConcreteStressGreaterThanLimit(Pressure pressure)
        {
            return Math.Abs(pressure.Megapascals) - _concreteAllowableMaxStress.Megapascals > _stressAccuracy.Megapascals;
        }

        /// <summary>
        /// Below the limit by more than the tolerance; with a 15 MPa limit, 14.985 qualifies.
        /// </summary>
        private bool IsThisConcreteStressLessThanLimit(Pressure pressure)
        {
            return Math.Abs(pressure.Megapascals) - _concreteAllowableMaxStress.Megapascals < -_stressAccuracy.Megapascals;
        }

        /// <summary>
        /// Same test as the concrete version, against the steel limit for the given side.
        /// </summary>
        private bool IsThisSteelStressGreaterThanLimit(Pressure pressure, EnumSide side)
        {
            var steelAllowedStress = side == EnumSide.Left ? _steelAllowableStressLeftSide : _steelAllowableStressRigthSide;

            return Math.Abs(pressure.Megapascals) - steelAllowedStress.Megapascals > _stressAccuracy.Megapascals;
        }

        /// <summary>
        /// Below the side's steel limit by more than the tolerance, using the stress magnitude.
        /// </summary>
        private bool IsThisSteelStressLessThanLimit(Pressure pressure, EnumSide side)
        {
            var steelAllowedStress = side == EnumSide.Left ? _steelAllowableStressLeftSide : _steelAllowableStressRigthSide;

            return Math.Abs(pressure.Megapascals) - steelAllowedStress.Megapascals < -_stressAccuracy.Megapascals;
        }

        /// <summary>
        /// Runs only when both faces already carry steel and both steel stresses exceed the
        /// Left-side limit; each pass adds the same step to both areas, so they stay equal when
        /// they start equal.
        /// </summary>
        private void RectifyOnAsTopAndBotomIdentically(ISectionCheckResultsSlsFlexural slsCheckResults)
        {
            _asTopStep = _asStepIni;
            _asBottomStep = _asStepIni;
            _iterations = 0;

            if (AsBottom.SquareCentimeters > 0 && AsTop.SquareCentimeters > 0)
            {
                if (IsThisSteelStressGreaterThanLimit(slsCheckResults.SteelBottomStress, EnumSide.Left) &&
                    IsThisSteelStressGreaterThanLimit(slsCheckResults.SteelTopStress, EnumSide.Left))
                {
                    // The do-while makes at least one pass; its exit test looks only at the bottom
                    // steel stress.
                    do
                    {
                        _iterations++;

                        AsTop += _asTopStep;
                        AsBottom += _asBottomStep;
                        _asCompresion = AsTop;

                        _currentResults = GetSlsCheckCalculationResults();

                        // The back-off uses plain comparisons without the tolerance, and it fires
                        // when either stress drops below the limit.
                        if (Math.Abs(_currentResults.SteelBottomStress.Megapascals) < _steelAllowableStressLeftSide.Megapascals ||
                            Math.Abs(_currentResults.SteelTopStress.Megapascals) < _steelAllowableStressLeftSide.Megapascals)
                        {
                            AsTop -= _asTopStep;
                            AsBottom -= _asBottomStep;
                            _asTopStep = _asTopStep / 2;
                            _asBottomStep = _asBottomStep / 2;
                            _asCompresion = AsTop;
                        }
                    }
                    while (Math.Abs(Math.Abs(_currentResults.SteelBottomStress.Megapascals) - _steelAllowableStressLeftSide.Megapascals) > _stressAccuracy.Megapascals &&
                           _iterations < _numberOfIterations);

                    var rectifiedBottom = Math.Ceiling(AsBottom.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);
                    var rectifiedAsTop = Math.Ceiling(AsTop.SquareMeters * Math.Pow(10, 6)) / Math.Pow(10, 6);

                    // If either rounded value is larger, both areas are replaced, both recorded
                    // areas are updated and the section is re-evaluated.
                    if (rectifiedAsTop > AsTop.SquareMeters || rectifiedBottom > AsBottom.SquareMeters)
                    {
                        AsTop = Area.FromSquareMeters(rectifiedAsTop);
                        AsBottom = Area.FromSquareMeters(rectifiedBottom);
                        _asCompresion = AsTop;
                        _asTraction = AsBottom;
                        _currentResults = GetSlsCheckCalculationResults();
                    }
                }
            }
        }
    }
}
