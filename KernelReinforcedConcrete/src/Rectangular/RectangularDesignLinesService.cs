using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.SimpleBending;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Results.Design.Uls.Shear;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Rectangular
{
    /// <summary>
    /// Designs every section of the rectangular design lines with RectangularDesignService, then
    /// tells whether the practical steel sections given with each line cover the needed ones.
    /// </summary>
    public class RectangularDesignLinesService
    {
        public List<ISectionResults> Calculate(IDesignCalculationInput input)
        {
            var results = new List<ISectionResults>();
            foreach (var designParameters in input.DesignParameters)
            {
                var sectionResults = Design(input.WallMaterial, input.Geometry, designParameters);
                SetValidity(sectionResults, designParameters);
                results.Add(sectionResults);
            }
            return results;
        }

        /// <summary>
        /// One section under the situations of its design parameters; the materials and partial
        /// factors come from the wall material.
        /// </summary>
        public static ISectionResults Design(IWallMaterial wallMaterial, IRectangularSectionGeometry geometry,
            IRectangularDesignParameters designParameters)
        {
            var sectionInput = new DesignRectangularSectionInput()
            {
                PartialFactorsGetter = wallMaterial.PartialFactors,
                RectangularSection = geometry,
                DesignMaterials = DesignMaterialsProvider.GetDesignMaterials(wallMaterial, designParameters.UlsSituation, designParameters.SlsSituation),
                MuLuGraphicsRequested = false,
                DesignParameters = designParameters
            };
            var sectionResults = new RectangularDesignService().Calculate(sectionInput);
            FillMissingSides(sectionResults);
            return sectionResults;
        }

        /// <summary>
        /// A side whose moments are missing (NaN) is not designed; it gets an empty result so that
        /// both sides can be read and written.
        /// </summary>
        private static void FillMissingSides(ISectionResults sectionResults)
        {
            var uls = sectionResults.Design.Uls;
            var sls = sectionResults.Design.Sls;
            uls.PositiveFlexural ??= new UlsDesignRectangularBendingResults();
            uls.NegativeFlexural ??= new UlsDesignRectangularBendingResults();
            sls.PositiveFlexural ??= new SectionDesignResultsSlsFlexural();
            sls.NegativeFlexural ??= new SectionDesignResultsSlsFlexural();
        }

        /// <summary>
        /// Keeps in a load section's result the steel its design needs: left, right and transversal
        /// at ULS, left and right at SLS.
        /// </summary>
        public static void SetRequiredSteelSections(ILoadsSectionResults loadResult)
        {
            var uls = loadResult.Results.Design.Uls;
            var sls = loadResult.Results.Design.Sls;
            loadResult.RequiredSteelSectionsUls.AsLeft.Section = uls.AsLeft;
            loadResult.RequiredSteelSectionsUls.AsRight.Section = uls.AsRight;
            loadResult.RequiredSteelSectionsUls.AsTrans.Section = AsTransNeeded(uls.Shear);
            loadResult.RequiredSteelSectionsSls.AsLeft.Section = sls.AsLeft;
            loadResult.RequiredSteelSectionsSls.AsRight.Section = sls.AsRight;
            loadResult.RequiredSteelSectionsSls.AsTrans.Section = Area.Zero;
        }

        /// <summary>
        /// The transversal section the shear needs, never below its minimum.
        /// </summary>
        private static Area AsTransNeeded(ISectionDesignResultsUlsShear shear)
        {
            return shear.AsTransPerMeter > shear.AstransMin ? shear.AsTransPerMeter : shear.AstransMin;
        }

        /// <summary>
        /// ULS holds when the practical left and right sections (the ones a line gives) reach the
        /// needed ones; SLS when they reach the SLS ones and each crack width computed stays within
        /// its maximum, an unset (zero) maximum being no limit.
        /// </summary>
        private static void SetValidity(ISectionResults sectionResults, IRectangularDesignParameters designParameters)
        {
            var practical = designParameters.PracticalSteelSectionsSet;
            var uls = sectionResults.Design.Uls;
            var sls = sectionResults.Design.Sls;

            sectionResults.IsUlsValid = practical.AsLeft.Section >= uls.AsLeft
                                        && practical.AsRight.Section >= uls.AsRight;

            var isSlsValid = practical.AsLeft.Section >= sls.AsLeft && practical.AsRight.Section >= sls.AsRight;
            var crackResults = sectionResults.SlsCheck?.CrackResults;
            if (crackResults != null && crackResults.CrackRequested)
            {
                if (crackResults.Positive != null && designParameters.WkMaxLeft.Meters > 0)
                    isSlsValid &= crackResults.Positive.Wk <= designParameters.WkMaxLeft;
                if (crackResults.Negative != null && designParameters.WkMaxRight.Meters > 0)
                    isSlsValid &= crackResults.Negative.Wk <= designParameters.WkMaxRight;
            }
            sectionResults.IsSlsValid = isSlsValid;
        }
    }
}
