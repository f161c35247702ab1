/*
 * Designs a section in simple tension, where the axial force is carried by steel alone. The
 * required area is |N| divided by the steel stress, rounded up to whole mm², and split equally
 * between the top and bottom faces for both bending signs. ULS uses the design yield strength, and
 * SLS uses the lower of the left and right admissible stresses. Only the requested combination is
 * filled, and the results are wrapped in a SectionResults.
 */
using System;
using ScageBusinessLibrary.CalcParameters;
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
using UnitsNet;
using Math = System.Math;
using Pressure = UnitsNet.Pressure;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleTension
{
    public class RectangularCompoundBendingSimpleTensionDesign
    {

        private readonly IRectangularDesignParameters _designParametersInitial;
        private readonly IDesignMaterials _designMaterials;
        private readonly EnumCalculationSide _calculationSide;

        public RectangularCompoundBendingSimpleTensionDesign(IRectangularDesignParameters designParametersInitial,
                IDesignMaterials designMaterials, EnumCalculationSide calculationSide)
        {
            _designParametersInitial = designParametersInitial;
            _designMaterials = designMaterials;
            _calculationSide = calculationSide;
        }

        public ISectionResults GetResults(EnumSlsUls combination)
        {
            // The sign of N is dropped by Math.Abs below, so a negative and a positive N of the
            // same size give the same area.
            Force n = combination == EnumSlsUls.Uls ? _designParametersInitial.LoadSection.Uls.N : _designParametersInitial.LoadSection.Sls.N;
            // For SLS, the smaller of the two admissible stresses gives the larger area, so the
            // area found satisfies both limits.
            Pressure sigmaS = combination == EnumSlsUls.Uls
                ? _designMaterials.SteelDesignUls.Fyd
                : Pressure.FromMegapascals(Math.Min(_designParametersInitial.SlsSigmaLeft.Megapascals,
                    _designParametersInitial.SlsSigmaRight.Megapascals));
            // N in MN divided by stress in MPa gives m². Scaling by 10^6 turns that into mm²,
            // Ceiling rounds up, and dividing back returns m². Example: N = 0.25 MN and sigma 435
            // MPa give 574.71 mm², rounded up to 575 mm², so each face gets 287.5 mm².
            var As = Area.FromSquareMeters(Math.Ceiling(Math.Abs(n.Meganewtons) / sigmaS.Megapascals *
                                                        Math.Pow(10, 6)) / Math.Pow(10, 6)); //mm2 in m2
            
            var positiveUls = new UlsDesignRectangularBendingResults();
            var negativeUls = new UlsDesignRectangularBendingResults();
            var positiveSls = new SectionDesignResultsSlsFlexural();
            var negativeSls = new SectionDesignResultsSlsFlexural();

            // Only one setter runs, so the two objects for the other combination stay freshly
            // constructed.
            if (combination == EnumSlsUls.Uls)
                SetUlsSteelSections(positiveUls, negativeUls, As, sigmaS);
            else
                SetSlsSteelSections(positiveSls, negativeSls, As, sigmaS);
            var retVal = new SectionResults
            {
                Design =
                {
                    Sls = new SectionDesignResultsSls(_calculationSide, positiveSls, negativeSls), 
                    Uls = new SectionDesignResultsUls(_calculationSide, positiveUls, negativeUls)
                }
            };
            return retVal;
        }

        /// <summary>
        /// Each face gets half the total area at stress sigmaS. The positive and negative results
        /// are identical, so the bending sign does not change the reported steel.
        /// </summary>
        private void SetUlsSteelSections(UlsDesignRectangularBendingResults ulsPositive,
            UlsDesignRectangularBendingResults ulsNegative, Area As, Pressure sigmaS)
        {
            // Only the positive result carries a copy of the input loads.
            ulsPositive.LoadsSection = new LoadsSection(_designParametersInitial.LoadSection);
            ulsPositive.CompoundBendingStatus = EnumCompoundBendingStatus.SimpleTension;
            ulsPositive.As1Uls = As / 2;
            ulsPositive.AsBottom = As / 2;
            ulsPositive.SigmaAs1 = sigmaS;
            ulsPositive.As2Uls = As / 2;
            ulsPositive.AsTop = As / 2;
            ulsPositive.SigmaAs2 = sigmaS;
            
            // The negative result repeats the positive one: SimpleTension status, half the area on
            // each face and the same stress.
            ulsNegative.CompoundBendingStatus = EnumCompoundBendingStatus.SimpleTension;
            ulsNegative.As1Uls = As / 2;
            ulsNegative.AsBottom = As / 2;
            ulsNegative.SigmaAs1 = sigmaS;
            ulsNegative.As2Uls = As / 2;
            ulsNegative.AsTop = As / 2;
            ulsNegative.SigmaAs2 = sigmaS;
        }

        /// <summary>
        /// The SLS counterpart uses the same halving and the same stress on both faces, stored in
        /// the SLS field names.
        /// </summary>
        private void SetSlsSteelSections(SectionDesignResultsSlsFlexural slsPositive, SectionDesignResultsSlsFlexural slsNegative, Area As, Pressure sigmaS)
        {
            slsPositive.LoadsSection = new LoadsSection(_designParametersInitial.LoadSection);
            slsPositive.FlexuralSectionStatus = EnumCompoundBendingStatus.SimpleTension;
            slsPositive.AsTraction = As / 2;
            slsPositive.AsBottom = As / 2;
            slsPositive.SigmaS1 = sigmaS;
            slsPositive.AsTraction = As / 2;
            slsPositive.AsTop = As / 2;
            slsPositive.SigmaS2 = sigmaS;

            // The negative SLS result is filled with the same values as the positive one.
            slsNegative.FlexuralSectionStatus = EnumCompoundBendingStatus.SimpleTension;
            slsNegative.AsTraction = As / 2;
            slsNegative.AsBottom = As / 2;
            slsNegative.SigmaS1 = sigmaS;
            slsNegative.AsTraction = As / 2;
            slsNegative.AsTop = As / 2;
            slsNegative.SigmaS2 = sigmaS;
        }
    }
}
