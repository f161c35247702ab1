/*
 * Computes SLS crack widths for the positive and negative bending sides of a rectangular section.
 * For each side marked for calculation, Calculate picks the tensioned face's steel position, area
 * and equivalent diameter. It takes the neutral axis depth, steel stress and bending status from
 * that side's SLS flexural check. It then either sets a zero crack width or delegates to
 * SlsCrackSideService. A side that is not marked leaves its entry on the returned object
 * unassigned.
 */
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Results.Design.Sls.Crack;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.SlsCrack
{
    public class SlsCrackService
    {
        /// <summary>
        /// circularSectionDiameter defaults to 0, which keeps the rectangular effective area in the
        /// side service; the value is passed on, read as metres, in the positive side's parameters.
        /// </summary>
        public SlsCrackService(IRectangularDesignParameters designParameters, ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry rectangularSectionGeometry, IDesignMaterials designMaterials, RectangularFlexuralCalculationSidesToBeCalculated sidesToBeCalculated, EnumCalculationSide calculationSide, ICrackOpeningInputParameters crackOpeningInputParameters, double circularSectionDiameter = 0)
        {
            _designParameters = designParameters;
            _rectangularSection = rectangularSectionGeometry;
            _concreteDesignSls = designMaterials.ConcreteDesignSls;
            _steelDesignSls = designMaterials.SteelDesignSls;
            _sidesToBeCalculated = sidesToBeCalculated;
            _calculationSide = calculationSide;
            _crackOpeningInputParameters = crackOpeningInputParameters;
            _circularSectionDiameter = circularSectionDiameter;
        }

        private readonly IRectangularDesignParameters _designParameters;
        private readonly ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry _rectangularSection;
        private readonly IConcreteDesign _concreteDesignSls;
        private readonly ISteelDesign _steelDesignSls;
        private readonly RectangularFlexuralCalculationSidesToBeCalculated _sidesToBeCalculated;
        private readonly EnumCalculationSide _calculationSide;
        private readonly ICrackOpeningInputParameters _crackOpeningInputParameters;
        private double _circularSectionDiameter;

        /// <summary>
        /// Each check argument is read only inside its own side's branch, so the check for a side
        /// that is not calculated is never accessed.
        /// </summary>
        public ISectionCheckResultsSlsCrackResults Calculate(ISectionCheckResultsSlsFlexural positiveSlsCheck, ISectionCheckResultsSlsFlexural negativeSlsCheck)
        {
            var results = new SectionCheckResultsSlsCrackResults();
            IDesignParmetersForCrackAnalysis parameters;

            // AsRight and AsLeft are swapped per side so that As1 is the tensioned face: left
            // steel for positive bending, right steel for negative.
            var guessedA1 = _designParameters.PracticalSteelSectionsSet.AsRight.Section;
            var guessedA2 = _designParameters.PracticalSteelSectionsSet.AsLeft.Section;
            var _ = new RectangularCompoundBendingSlsCheckService(_designParameters, _rectangularSection, _concreteDesignSls, _steelDesignSls, guessedA1, guessedA2);

            if (_sidesToBeCalculated.Positive)
            {
                // Positive bending uses the bottom steel position, so the effective depth D is the
                // thickness minus that position.
                var steelPosition = _designParameters.SteelPositionModule1.Dbottom;

                parameters = new DesignParmetersForCrackAnalysis
                {
                    BendingSign = EnumBendingSign.Positive,
                    SteelPosition = steelPosition,
                    D = _rectangularSection.Thickness - steelPosition,
                    As1 = guessedA2,
                    As2 = guessedA1,
                    X = positiveSlsCheck.CompressedHeightNotCracked,
                    EquivalentDiameter = _crackOpeningInputParameters.EquivalentDiametersSet.Left,
                    SigmaS1 = positiveSlsCheck.SigmaS1,
                    BendingStatus = positiveSlsCheck.BendingStatus,
                    PileRadius = Length.FromMeters(_circularSectionDiameter)
                };
                // Crack width is set to zero when the tension area or the steel stress is below
                // the tolerance, or when the section is in small tension; only Wk is set in that
                // case.
                if (parameters.As1.SquareMeters < Constants.ToleranceDouble || (parameters.SigmaS1.Megapascals < Constants.ToleranceDouble || positiveSlsCheck.BendingStatus == EnumCompoundBendingStatus.SmallTension || positiveSlsCheck.BendingStatus == EnumCompoundBendingStatus.SmallTensionOutOfCoveringLayer))
                {
                    var erroredResults = new SlsCrackSideResults
                    {
                        Wk = Length.Zero
                    };
                    results.Positive = erroredResults;
                }
                else
                {
                    var calculations = new SlsCrackSideService(_designParameters, _rectangularSection, _concreteDesignSls, _steelDesignSls, parameters);
                    results.Positive = new SlsCrackSideResults();
                    results.Positive = calculations.GetResults();
                }
            }

            if (_sidesToBeCalculated.Negative)
            {
                // Mirrors the positive side, using the top steel position and the right-hand
                // equivalent diameter.
                var steelPosition = _designParameters.SteelPositionModule1.Dtop;

                parameters = new DesignParmetersForCrackAnalysis
                {
                    BendingSign = EnumBendingSign.Negative,
                    SteelPosition = steelPosition,
                    D = _rectangularSection.Thickness - steelPosition,
                    As1 = guessedA1,
                    As2 = guessedA2,
                    X = negativeSlsCheck.CompressedHeightNotCracked,
                    EquivalentDiameter = _crackOpeningInputParameters.EquivalentDiametersSet.Right,
                    SigmaS1 = negativeSlsCheck.SigmaS1,
                    BendingStatus = negativeSlsCheck.BendingStatus
                };
                if (parameters.As1.SquareMeters < Constants.ToleranceDouble || (parameters.SigmaS1.Megapascals < Constants.ToleranceDouble || negativeSlsCheck.BendingStatus == EnumCompoundBendingStatus.SmallTension || negativeSlsCheck.BendingStatus == EnumCompoundBendingStatus.SmallTensionOutOfCoveringLayer))
                {
                    var erroredResults = new SlsCrackSideResults
                    {
                        Wk = Length.Zero
                    };
                    results.Negative = erroredResults;
                }
                else
                {
                    var calculations = new SlsCrackSideService(_designParameters, _rectangularSection, _concreteDesignSls, _steelDesignSls, parameters);
                    results.Negative = calculations.GetResults();
                }
            }

            return results;
        }
    }
}
