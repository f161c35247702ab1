/*
 * Builds the module 2 results of a rectangular cage in three passes. First, each longitudinal bar
 * of the cage gets a design, stored in _barDesigns, and the offset length is taken from the cage
 * when it has at least one bar. Then, phase by phase, empty torsors are interpolated, one result
 * is made per load section, and each section is designed with the steel available at its level.
 * Last, for each distinct level, highest first, the available steel diagrams and the section
 * validity domain are recorded. GetPracticalSteelSections reads _barDesigns, so the first pass
 * must run before the other two.
 */
using System.Collections.Generic;
using System.Linq;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Rectangular
{
    /// <summary>
    /// Rectangular module 2: the steel the rectangular cage makes available at each level, the
    /// moments and shear it resists there, and every load section of every phase designed and
    /// checked with that steel.
    /// </summary>
    public class RectangularModule2Service
    {
        /// <summary>
        /// Keyed by the bar itself and rebuilt on every Calculate call. A bar that appears twice in
        /// the cage would make Dictionary.Add throw.
        /// </summary>
        private Dictionary<IRectangularLongitudinalBar, IRectangularLongitudinalBarDesign> _barDesigns;

        /// <summary>
        /// The input's cage, phases and material are read. The phases' load sections can be
        /// modified in place by the torsor interpolation.
        /// </summary>
        public IRectangularCageResults Calculate(IModule2RectangularInput input)
        {
            // Starts from the input's offset length, which is the value returned when the cage has
            // no longitudinal bar.
            var results = new RectangularCageResults() { OffsetLength = input.OffsetLength };
            var wallMaterial = input.WallMaterial;
            // The available section of each longitudinal bar follows its anchorage lengths.
            _barDesigns = new Dictionary<IRectangularLongitudinalBar, IRectangularLongitudinalBarDesign>();
            foreach (var longitudinalBar in input.Cage.CageElementItems.SelectMany(x => x.GetLongitudinalBarItems()))
            {
                // Each bar is designed with the ULS concrete value fctd, the steel fyk, and the
                // steel partial factor of the transient ULS situation, whatever situation the
                // phases use.
                var barDesign = new RectangularLongitudinalBarDesign(longitudinalBar, input.Cage, wallMaterial.ConcreteDesignParameters.UlsFctd.Value,
                    wallMaterial.Steel.Fyk, wallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaS);
                // Calculate runs before the bar design is stored, so the later GetAvailableSection
                // calls work on a computed design.
                barDesign.Calculate();
                _barDesigns.Add(longitudinalBar, barDesign);
            }
            // Only the offset is kept; the two other outputs of the cage's calculation are
            // discarded.
            if (_barDesigns.Count > 0)
            {
                // With bars in the cage, the offset follows from their lever arm, by the cage's rule.
                input.Cage.CalculateOffsetLength(wallMaterial.ConcreteDesignParameters.CotgTheta, out var offset, out _, out _);
                results.OffsetLength = offset;
            }

            foreach (var phase in input.PhasesItems)
            {
                // Phases without load sections skip the interpolation but still get an (empty)
                // phase result.
                if (phase.LoadsSection.Count > 0)
                {
                    LoadsSectionsHelpers.InterpolateEmptyTorsors(phase.LoadsSection);
                }
                var phaseResult = new PhaseResult(phase);
                // Builds the load results that the loop below designs one by one, in place.
                phaseResult.GenerateLoadsResultsFromPhase();
                foreach (var loadResult in phaseResult.LoadResults)
                {
                    CheckLoadsSection(input, phase, loadResult);
                }
                results.PhaseResults.Add(phaseResult);
            }

            // Levels from all phases, with duplicates removed and sorted by decreasing height in
            // metres. No phases or no sections gives no levels and empty diagrams.
            var levels = input.PhasesItems.SelectMany(x => x.LoadsSection).Select(x => x.Level).Distinct().OrderByDescending(x => x.Meters).ToList();
            foreach (var level in levels)
            {
                // The same level-wise steel that was used for the load sections, so the diagrams
                // match the designs.
                var practical = GetPracticalSteelSections(input.Cage, level);
                results.PracticalSteelSections.LongitudinalDiagramLeft.Add(new System.Tuple<Length, Area>(level, practical.AsLeft.Section));
                results.PracticalSteelSections.LongitudinalDiagramRight.Add(new System.Tuple<Length, Area>(level, practical.AsRight.Section));
                results.PracticalSteelSections.TransversalDiagram.Add(new System.Tuple<Length, Area>(level, practical.AsTrans.Section));
                // Called only for levels taken from at least one phase, so the envelope minimums
                // in GetSectionValidityDomain always have at least one value.
                results.EnvelopeResults.SectionValidityDomain.Add(GetSectionValidityDomain(input, level, practical));
            }
            return results;
        }

        /// <summary>
        /// Left and right: the available sections of the longitudinal bars of that side at the
        /// level; transversal: the section per metre of the transversal zone there.
        /// </summary>
        private ISteelSectionsSet GetPracticalSteelSections(IRectangularCage cage, Length level)
        {
            var practical = new SteelSectionsSet();
            foreach (var barDesign in _barDesigns)
            {
                // A bar that is not on the left side is summed on the right side.
                var section = barDesign.Key.Side == EnumSide.Left ? practical.AsLeft : practical.AsRight;
                // Sections of all bars on one side are added. A bar whose anchorage gives nothing
                // at this level contributes whatever GetAvailableSection returns there.
                section.Section += barDesign.Value.GetAvailableSection(level);
            }
            var transversalZone = cage.GetTransversalZoneAt(level);
            // A level outside every transversal zone gets zero transversal steel.
            // GetResistantShear then falls back to the concrete-only resistance.
            practical.AsTrans.Section = transversalZone == null ? Area.Zero : transversalZone.GetTranversalAvailableSection();
            return practical;
        }

        /// <summary>
        /// Designs one load section of a phase with the phase's reference envelope and the steel
        /// available at the section's level. The design lines and required steel are written back
        /// onto loadResult.
        /// </summary>
        private void CheckLoadsSection(IModule2RectangularInput input, IPhase phase, ILoadsSectionResults loadResult)
        {
            var level = loadResult.Loads.Level;
            var envelope = phase.RefEnvelope;
            // The steel is recomputed for each section's own level, so two sections at different
            // levels can see different available steel.
            var practical = GetPracticalSteelSections(input.Cage, level);
            var designParameters = new RectangularDesignParameters()
            {
                UlsSituation = envelope.UlsSituation,
                SlsSituation = envelope.SlsSituation,
                BendingMode = phase.BendingMode,
                SteelPositionModule1 = input.SteelPosition,
                LoadSection = loadResult.Loads,
                SlsSigmaLeft = envelope.GetSigmaSls(level, EnumSide.Left),
                SlsSigmaRight = envelope.GetSigmaSls(level, EnumSide.Right),
                WkMaxLeft = envelope.GetWkMax(level, EnumSide.Left),
                WkMaxRight = envelope.GetWkMax(level, EnumSide.Right),
                PracticalSteelSectionsSet = practical
            };

            // The SLS steel stress and crack opening limits are read per side at this level from
            // the phase's envelope.
            loadResult.Results = RectangularDesignLinesService.Design(input.WallMaterial, input.RectangularSection, designParameters);
            loadResult.PracticalSteelSections = practical;
            loadResult.SteelPositions = input.SteelPosition;
            // Called after Results, PracticalSteelSections and SteelPositions have been set on the
            // same load result.
            RectangularDesignLinesService.SetRequiredSteelSections(loadResult);
        }

        /// <summary>
        /// What the cage resists at a level, under the most demanding envelope: its resistant
        /// moments at ULS (transient) and SLS (with the lowest steel stress allowed there), its
        /// shear resistance without axial load, and the SLS limits.
        /// </summary>
        private ISectionValidityDomain GetSectionValidityDomain(IModule2RectangularInput input, Length level, ISteelSectionsSet practical)
        {
            // With several phases sharing one envelope, that envelope is counted once.
            var envelopes = input.PhasesItems.Select(x => x.RefEnvelope).Distinct().ToList();
            // The lowest allowed stress over the envelopes wins. For example, with 240 MPa and 300
            // MPa allowed on the left, 240 MPa is used.
            var sigmaLeft = Pressure.FromMegapascals(envelopes.Min(x => x.GetSigmaSls(level, EnumSide.Left).Megapascals));
            var sigmaRight = Pressure.FromMegapascals(envelopes.Min(x => x.GetSigmaSls(level, EnumSide.Right).Megapascals));
            // Same rule for crack opening: the smallest allowed wk on each side is kept.
            var wkMaxLeft = Length.FromMeters(envelopes.Min(x => x.GetWkMax(level, EnumSide.Left).Meters));
            var wkMaxRight = Length.FromMeters(envelopes.Min(x => x.GetWkMax(level, EnumSide.Right).Meters));
            // The domain always uses the transient ULS and frequent SLS materials, independent of
            // the phases' situations.
            var designMaterials = DesignMaterialsProvider.GetDesignMaterials(input.WallMaterial, EnumUlsSituation.Transient, EnumSlsSituation.Frequent);

            var resistantMomentsInput = new ResistantMomentsRectangularSectionInput()
            {
                DesignMaterials = designMaterials,
                RectangularSectionGeometry = input.RectangularSection,
                SteelSectionsSet = practical,
                SteelPosition = input.SteelPosition,
                UlsSituation = EnumUlsSituation.Transient,
                SlsSteelStressLeft = sigmaLeft,
                SlsSteelStressRight = sigmaRight
            };
            var resistantMomentsService = new RectangularResistantMomentsService();
            // One input object serves both calls. Combination is switched between them, so the ULS
            // result must be read before the switch to SLS.
            resistantMomentsInput.Combination = EnumSlsUls.Uls;
            var ulsResistantBending = resistantMomentsService.GetResistantBendingMoments(resistantMomentsInput);
            resistantMomentsInput.Combination = EnumSlsUls.Sls;
            var slsResistantBending = resistantMomentsService.GetResistantBendingMoments(resistantMomentsInput);

            // The concrete limit comes from the material only, and the same value is used for both
            // signs.
            var concreteAllowedStress = input.WallMaterial.ConcreteDesignParameters.SlsSigmaMaxAllowed.Value;
            return new SectionValidityDomain()
            {
                Level = level,
                Uls = new SectionValidityDomainUls()
                {
                    ResistantBending = ulsResistantBending,
                    ResistantShear = GetResistantShear(input, designMaterials, practical)
                },
                Sls = new SectionValidityDomainSls()
                {
                    ResistantBending = slsResistantBending,
                    SteelAllowedStresses = new Stresses() { Positive = sigmaLeft, Negative = sigmaRight },
                    ConcreteAllowedStresses = new Stresses() { Positive = concreteAllowedStress, Negative = concreteAllowedStress },
                    AllowedCrackOpening = new AllowedCrackOpening() { Positive = wkMaxLeft, Negative = wkMaxRight }
                }
            };
        }

        /// <summary>
        /// With transversal steel, the resistance of the stirrups within the crushing limit VRdMax;
        /// without, the resistance of the concrete alone.
        /// </summary>
        private Force GetResistantShear(IModule2RectangularInput input, IDesignMaterials designMaterials, ISteelSectionsSet practical)
        {
            var designParameters = new RectangularDesignParameters()
            {
                UlsSituation = EnumUlsSituation.Transient,
                SteelPositionModule1 = input.SteelPosition,
                PracticalSteelSectionsSet = practical
            };
            // The ULS torsor is zeroed, so the shear resistance is computed with no axial load.
            designParameters.LoadSection.Uls.FillWith(0);
            // The larger longitudinal section is used. On a tie, the right side wins. For example,
            // left 10 cm² and right 8 cm² give 10 cm² with Dbottom.
            var asl = practical.AsLeft.Section > practical.AsRight.Section ? practical.AsLeft.Section : practical.AsRight.Section;
            // The position is paired with the chosen side: Dbottom with left, Dtop with right. The
            // shear depth is the thickness minus this value.
            var cover = practical.AsLeft.Section > practical.AsRight.Section ? input.SteelPosition.Dbottom : input.SteelPosition.Dtop;
            var shearService = new Shear.UlsShearService(asl, input.RectangularSection.Thickness - cover, designParameters, input.RectangularSection,
                designMaterials.SteelDesignUls, designMaterials.ConcreteDesignUls);
            shearService.Calculate();
            if (practical.AsTrans.Section > Area.Zero)
            {
                // Any transversal steel gives the smaller of the stirrup resistance VRds and the
                // limit VRdMax. For example, 300 kN and 450 kN give 300 kN.
                return shearService.VRds < shearService.VRdMax ? shearService.VRds : shearService.VRdMax;
            }
            return shearService.VRdc;
        }
    }
}
