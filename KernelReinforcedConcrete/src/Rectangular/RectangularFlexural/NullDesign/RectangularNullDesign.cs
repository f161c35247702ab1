/*
 * Produces a section result that says no reinforcement is required. For both bending signs every
 * steel area and steel stress is set to zero, and the ULS status is marked as not needing
 * reinforcement. The flexural dispatcher uses it for the ReinforcementNoNeeded status and for any
 * status it does not recognise. The dispatcher then reads only the sign and combination it asked
 * for from the returned ISectionResults.
 */
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Results.Design.Sls;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.SimpleBending;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.NullDesign
{
    public class RectangularNullDesign
    {
        /// <summary>
        /// Only the combination passed in is filled. The two objects for the other combination stay
        /// freshly constructed, and the caller reads only the matching Design.Uls or Design.Sls
        /// branch.
        /// </summary>
        public ISectionResults GetNullDesign(EnumSlsUls combination, EnumCalculationSide calculationSide)
        {
            var positiveUls = new UlsDesignRectangularBendingResults();
            var negativeUls = new UlsDesignRectangularBendingResults();
            var positiveSls = new SectionDesignResultsSlsFlexural();
            var negativeSls = new SectionDesignResultsSlsFlexural();
            if (combination == EnumSlsUls.Uls)
            {
                // An empty LoadsSection is attached, so this result carries no load values.
                positiveUls.LoadsSection = new LoadsSection();
                positiveUls.CompoundBendingStatus = EnumCompoundBendingStatus.ReinforcementNoNeeded;
                positiveUls.As1Uls = UnitsNet.Area.Zero;
                positiveUls.AsBottom = UnitsNet.Area.Zero;
                positiveUls.SigmaAs1 = UnitsNet.Pressure.Zero;
                positiveUls.As2Uls = UnitsNet.Area.Zero;
                positiveUls.AsTop = UnitsNet.Area.Zero;
                positiveUls.SigmaAs2 = UnitsNet.Pressure.Zero;

                // The negative ULS result gets the same status and the same zero areas and
                // stresses as the positive one.
                negativeUls.CompoundBendingStatus = EnumCompoundBendingStatus.ReinforcementNoNeeded;
                negativeUls.As1Uls = UnitsNet.Area.Zero;
                negativeUls.AsBottom = UnitsNet.Area.Zero;
                negativeUls.SigmaAs1 = UnitsNet.Pressure.Zero;
                negativeUls.As2Uls = UnitsNet.Area.Zero;
                negativeUls.AsTop = UnitsNet.Area.Zero;
                negativeUls.SigmaAs2 = UnitsNet.Pressure.Zero;
            }
            else
            {
                // The SLS fields mirror the ULS ones: tension and compression areas, bottom and
                // top areas, and both steel stresses are zero.
                positiveSls.LoadsSection = new LoadsSection();
                positiveSls.AsTraction = UnitsNet.Area.Zero;
                positiveSls.AsBottom = UnitsNet.Area.Zero;
                positiveSls.SigmaS1 = UnitsNet.Pressure.Zero;
                positiveSls.AsCompression = UnitsNet.Area.Zero;
                positiveSls.AsTop = UnitsNet.Area.Zero;
                positiveSls.SigmaS2 = UnitsNet.Pressure.Zero;

                negativeSls.AsTraction = UnitsNet.Area.Zero;
                negativeSls.AsBottom = UnitsNet.Area.Zero;
                negativeSls.SigmaS1 = UnitsNet.Pressure.Zero;
                negativeSls.AsCompression = UnitsNet.Area.Zero;
                negativeSls.AsTop = UnitsNet.Area.Zero;
                negativeSls.SigmaS2 = UnitsNet.Pressure.Zero;
            }

            // Both wrappers are built with the same calculation side, whichever combination was
            // filled, so the result has the same layout as the one the simple tension design
            // returns.
            var retVal = new SectionResults
            {
                Design =
                {
                    Sls = new SectionDesignResultsSls(calculationSide, positiveSls, negativeSls), 
                    Uls = new SectionDesignResultsUls(calculationSide, positiveUls, negativeUls)
                }
            };
            return retVal;
        }
    }
}
