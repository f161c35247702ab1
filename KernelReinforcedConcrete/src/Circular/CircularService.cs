/*
 * Checks a reinforced circular section against one ULS and one SLS load set and gathers every
 * result into one object. GetResults flattens the longitudinal bars and builds a regular resultant
 * torsor for each state: it picks moment signs from the torsor's Mx/My combination and zeroes
 * components according to the bending mode. On request it also builds an inversed torsor, which
 * uses the opposite moment signs. Each torsor goes through the ULS path (strain-based interaction
 * diagram, allowable moment, shear) and the SLS path (stress diagram, limit diagram, optional
 * interaction diagram, crack opening). Shear and crack width reuse rectangular-section services by
 * passing a rectangle D thick and 0.6 D wide. Of regular and inversed results, the one with the
 * higher bending mobilization rate is reported as governing.
 */
using KernelReinforcedConcrete.Circular.Shared;
using KernelReinforcedConcrete.Circular.SlsFlexural;
using KernelReinforcedConcrete.Circular.UlsFlexural;
using KernelReinforcedConcrete.SlsCrack;
using KernelReinforcedConcrete.Shared;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared;
using KernelReinforcedConcrete.Shear;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.CircularCage;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;
using System.Diagnostics;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results.Checks;
using KernelReinforcedConcrete.Rectangular;

namespace KernelReinforcedConcrete.Circular
{
    /// <summary>
    /// Holds only the geometry and raw materials given at construction; design objects,
    /// reinforcement descriptions and results are rebuilt on each GetResults call, so calls do not
    /// share result state.
    /// </summary>
    public class CircularService
    {
        /// <summary>
        /// Read for its diameter by the cover, level and band calculations below. GetResults also
        /// builds a separate CircularSection from the same diameter for the calculation services.
        /// </summary>
        private readonly ICircularSectionGeometry _circularSection;
        /// <summary>
        /// Raw concrete; each call wraps it with the design parameters into a ConcreteDesign used
        /// by both ULS and SLS checks.
        /// </summary>
        private readonly IConcrete _concrete;
        /// <summary>
        /// Raw steel; each call wraps it with gammaS and alphaE into a SteelDesign.
        /// </summary>
        private readonly ISteel _steel;

        public CircularService(ICircularSectionGeometry circularSectionGeometry, IConcrete concrete, ISteel steel)
        {
            _circularSection = circularSectionGeometry;
            _concrete = concrete;
            _steel = steel;
        }

        /// <summary>
        /// The inversed torsors are always built, but only calculateInversedDiagrams decides
        /// whether they are checked. includeUlsInversedDiagrams and includeSlsInversedDiagrams are
        /// only forwarded to the diagram generators. The returned object keeps regular and inversed
        /// results apart and also names the governing pair.
        /// </summary>
        public ICircularLoadSectionResult GetResults(EnumUlsSituation ulsSituation, EnumSlsSituation slsSituation, EnumBendingMode bendingMode, ICircularTorsor ulsCircularTorsor, 
            ICircularTorsor slsCircularTorsor, IConcreteDesignParameters concreteDesignParameters, double alphaE, double gammaS, 
            IAvailableCircularReinforcement availableCircularReinforcement, Pressure steelSlsAllowedStress, Length wkMax, bool calculateInversedDiagrams,
            bool calculateSlsInteractionDiagrams, bool includeUlsInversedDiagrams, bool includeSlsInversedDiagrams)
        {
            // Construit les objets pour les calculs
            var circularSection = new CircularSection(_circularSection.Diameter);
            // One design object per material is shared by all four checks (ULS/SLS,
            // regular/inversed), so material settings are identical across them.
            var concreteDesign = new ConcreteDesign(_concrete, concreteDesignParameters);
            var steelDesign = new SteelDesign(_steel, gammaS, alphaE);

            // Bars of every longitudinal group and their section ratios come back as two flat
            // lists with the same order, which later code pairs by index.
            GetPositionedBarItems(availableCircularReinforcement.AvailableCircularLongitudinalReinforcement.CircularLongitudinalBars, availableCircularReinforcement.AvailableCircularLongitudinalReinforcement.AvailableSectionRatio,
                out List<IPositionedBarType> positionedBarItems, out List<double> availableSectionRatio);

            // The same description is passed to the regular and the inversed checks; only the
            // torsor differs between them.
            var steelReinforcement = new CircularSteelReinforcementDescription(positionedBarItems, availableSectionRatio);
            var circularTranversalZone = availableCircularReinforcement.CircularTransversalZone;

            // Evaluation des forces résultantes
            var ulsResultantTorsor = GetRegularResultantTorsor(ulsCircularTorsor, bendingMode);
            // Regular and inversed torsors differ only in the sign choice of Mx and My; N and the
            // shears are taken unchanged from the input torsor.
            var slsResultantTorsor = GetRegularResultantTorsor(slsCircularTorsor, bendingMode);
            // Built even when calculateInversedDiagrams is false; in that case the value is simply
            // never used.
            var ulsInversedResultantTorsor = GetInversedResultantTorsor(ulsCircularTorsor, bendingMode);
            var slsInversedResultantTorsor = GetInversedResultantTorsor(slsCircularTorsor, bendingMode);

            // Calcule les flexions régulières
            var ulsCircularResultsRegularFlexion = GetUlsCircularResults(ulsResultantTorsor, ulsSituation, circularSection, concreteDesign,
                steelDesign, steelReinforcement, circularTranversalZone, includeUlsInversedDiagrams);

            // Passes the full SLS parameter set; crack opening inside it is computed only for the
            // permanent situation.
            var slsCircularResultsRegularFlexion = GetSlsCircularResults(slsResultantTorsor, slsSituation, circularSection, 
                concreteDesign, steelDesign, steelReinforcement, includeSlsInversedDiagrams, alphaE, concreteDesignParameters, 
                steelSlsAllowedStress, wkMax, calculateSlsInteractionDiagrams);

            // These stay null unless inversed diagrams are requested; the selection helpers below
            // treat null as "only the regular result exists".
            ICircularResultsUls? ulsCircularResultsInversedFlexion = null;
            ICircularResultsSls? slsCircularResultsInversedFlexion = null;

            // Calcule les flexions inversés, si elles doivent être prises en compte
            if (calculateInversedDiagrams)
            {
                // Same inputs as the regular check except the inversed torsor, so the two
                // mobilization rates are directly comparable.
                ulsCircularResultsInversedFlexion = GetUlsCircularResults(ulsInversedResultantTorsor, ulsSituation, circularSection, concreteDesign,
                        steelDesign, steelReinforcement, circularTranversalZone, includeUlsInversedDiagrams);

                slsCircularResultsInversedFlexion = GetSlsCircularResults(slsInversedResultantTorsor, slsSituation, circularSection,
                    concreteDesign, steelDesign, steelReinforcement, includeSlsInversedDiagrams, alphaE, concreteDesignParameters,
                    steelSlsAllowedStress, wkMax, calculateSlsInteractionDiagrams);
            }

            // Cherche les résultats qui ont le plus grand taux de travail pour les présenter
            var ulsCircularResultsFlexion = GetMostDimensionalUlsFlexuralCalculation(ulsCircularResultsRegularFlexion, ulsCircularResultsInversedFlexion);
            // Each limit state is chosen on its own, so the governing ULS result can come from the
            // regular torsor while the governing SLS result comes from the inversed one.
            var slsCircularResultsFlexion = GetMostDimenisonalSlsFlexuralCalculation(slsCircularResultsRegularFlexion, slsCircularResultsInversedFlexion);

            // Construit la classe de résultats avec toutes les configurations de flexions pour être adaptés dans l'affichage
            return new CircularLoadSectionResult()
            {
                UlsCircularResultsRegularFlexion = ulsCircularResultsRegularFlexion,
                SlsCircularResultsRegularFlexion = slsCircularResultsRegularFlexion,
                UlsCircularResultsInversedFlexion = ulsCircularResultsInversedFlexion,
                SlsCircularResultsInversedFlexion = slsCircularResultsInversedFlexion,
                UlsCircularResults = ulsCircularResultsFlexion,
                SlsCircularResults = slsCircularResultsFlexion
            };
        }

        /// <summary>
        /// Returns the inversed result only when its rate is strictly higher; a tie keeps the
        /// regular one. Example: regular 85 %, inversed 92 % gives the inversed result; regular 90
        /// %, inversed 90 % gives the regular one.
        /// </summary>
        private ICircularResultsUls GetMostDimensionalUlsFlexuralCalculation(ICircularResultsUls ulsCircularResultsRegularFlexion, ICircularResultsUls? ulsCircularResultsInversedFlexion)
        {
            if (ulsCircularResultsInversedFlexion is not null)
            {
                if (ulsCircularResultsRegularFlexion.MobilizationRateOfBendingStrength < ulsCircularResultsInversedFlexion.MobilizationRateOfBendingStrength)
                    return ulsCircularResultsInversedFlexion;
            }

            return ulsCircularResultsRegularFlexion;
        }

        /// <summary>
        /// Same rule as the ULS selection: the inversed result wins only on a strictly higher
        /// bending mobilization rate, and a null inversed result always yields the regular one.
        /// </summary>
        private ICircularResultsSls GetMostDimenisonalSlsFlexuralCalculation(ICircularResultsSls slsCircularResultsRegularFlexion, ICircularResultsSls? slsCircularResultsInversedFlexion)
        {
            if (slsCircularResultsInversedFlexion is not null)
            {
                if (slsCircularResultsRegularFlexion.MobilizationRateOfBendingStrength < slsCircularResultsInversedFlexion.MobilizationRateOfBendingStrength)
                    return slsCircularResultsInversedFlexion;
            }

            return slsCircularResultsRegularFlexion;
        }

        /// <summary>
        /// Picks Mx and My from the sign slots named by CombinationMxMy, with positive/positive for
        /// any other value. The bending mode then zeroes components: simple modes drop N and the
        /// other moment, compound modes keep N and drop the other moment, biaxial drops N only, and
        /// any other mode keeps all three. Vx and Vy pass through untouched.
        /// </summary>
        internal AppliedTorsor GetRegularResultantTorsor(ICircularTorsor circularTorsor, EnumBendingMode bendingMode)
        {
            var n = circularTorsor.N;
            Torque mx, my;

            switch (circularTorsor.CombinationMxMy)
            {
                case EnumCombinationMxMy.MxPosMyPos:
                    mx = circularTorsor.MxPos;
                    my = circularTorsor.MyPos;
                    break;
                case EnumCombinationMxMy.MxPosMyNeg:
                    mx = circularTorsor.MxPos;
                    my = circularTorsor.MyNeg;
                    break;
                case EnumCombinationMxMy.MxNegMyPos:
                    mx = circularTorsor.MxNeg;
                    my = circularTorsor.MyPos;
                    break;
                case EnumCombinationMxMy.MxNegMyNeg:
                    mx = circularTorsor.MxNeg;
                    my = circularTorsor.MyNeg;
                    break;
                default:
                    mx = circularTorsor.MxPos;
                    my = circularTorsor.MyPos;
                    break;
            }
            // Calcul de l'effort par résultante des torseurs qui a le plus grand moment résultant de flexion
            switch (bendingMode)
            {
                // Example: N = 2 MN, MxPos = 0.5 MN·m, MyPos = 0.3 MN·m with MxPosMyPos and
                // SimpleFlexionX gives N = 0, Mx = 0.5, My = 0, which GetFlexionMode classifies as
                // SimpleFlexionAboutX.
                case EnumBendingMode.SimpleFlexionX:
                    n = Force.Zero;
                    my = Torque.Zero;
                    break;
                case EnumBendingMode.SimpleFlexionY:
                    n = Force.Zero;
                    mx = Torque.Zero;
                    break;
                case EnumBendingMode.CompoundFlexionX:
                    my = Torque.Zero;
                    break;
                case EnumBendingMode.CompoundFlexionY:
                    mx = Torque.Zero;
                    break;
                case EnumBendingMode.BiaxialFlexion:
                    n = Force.Zero;
                    break;
            }

            // The mode is derived after the filtering, so it describes the torsor actually checked
            // and not the raw input.
            var flexionMode = GetFlexionMode(n, mx, my);
            return new AppliedTorsor(n, mx, my, circularTorsor.Vx, circularTorsor.Vy, flexionMode, false, false);
        }

        /// <summary>
        /// Mirror of GetRegularResultantTorsor: each moment is read from the opposite sign slot of
        /// the named combination (MxPosMyPos reads MxNeg and MyNeg, MxNegMyPos reads MxPos and
        /// MyNeg, and so on). Any other combination falls to negative/negative.
        /// </summary>
        internal AppliedTorsor GetInversedResultantTorsor(ICircularTorsor circularTorsor, EnumBendingMode bendingMode)
        {
            var n = circularTorsor.N;
            Torque mx, my;

            switch (circularTorsor.CombinationMxMy)
            {
                case EnumCombinationMxMy.MxPosMyPos:
                    mx = circularTorsor.MxNeg;
                    my = circularTorsor.MyNeg;
                    break;
                case EnumCombinationMxMy.MxPosMyNeg:
                    mx = circularTorsor.MxNeg;
                    my = circularTorsor.MyPos;
                    break;
                case EnumCombinationMxMy.MxNegMyPos:
                    mx = circularTorsor.MxPos;
                    my = circularTorsor.MyNeg;
                    break;
                case EnumCombinationMxMy.MxNegMyNeg:
                    mx = circularTorsor.MxPos;
                    my = circularTorsor.MyPos;
                    break;
                default:
                    mx = circularTorsor.MxNeg;
                    my = circularTorsor.MyNeg;
                    break;
            }
            // Calcul de l'effort par résultante des torseurs qui a le plus grand moment résultant de flexion
            switch (bendingMode)
            {
                // The bending-mode filter is the same as in the regular method, so regular and
                // inversed torsors keep the same non-zero components and differ only in sign.
                case EnumBendingMode.SimpleFlexionX:
                    n = Force.Zero;
                    my = Torque.Zero;
                    break;
                case EnumBendingMode.SimpleFlexionY:
                    n = Force.Zero;
                    mx = Torque.Zero;
                    break;
                case EnumBendingMode.CompoundFlexionX:
                    my = Torque.Zero;
                    break;
                case EnumBendingMode.CompoundFlexionY:
                    mx = Torque.Zero;
                    break;
                case EnumBendingMode.BiaxialFlexion:
                    n = Force.Zero;
                    break;
            }

            // The mode is recomputed on the inversed values; it can differ from the regular one
            // only if one of the chosen moment slots is exactly zero.
            var flexionMode = GetFlexionMode(n, mx, my);
            return new AppliedTorsor(n, mx, my, circularTorsor.Vx, circularTorsor.Vy, flexionMode, false, false);
        }

        /// <summary>
        /// Runs the ULS check for one torsor: flexural interaction diagram, allowable moment at the
        /// applied N, then shear. With no longitudinal bars it returns a fully invalid placeholder
        /// so the caller always gets a complete object.
        /// </summary>
        private ICircularResultsUls GetUlsCircularResults(AppliedTorsor ulsResultantTorsor, EnumUlsSituation ulsSituation, CircularSection circularSection, 
            IConcreteDesign concreteDesign, ISteelDesign steelDesign, ICircularSteelReinforcementDescription steelReinforcement, 
            List<ICircularTransversalZone> circularTransversalZone, bool includeUlsInversedDiagrams)
        {
            // Reports the torsor as (N, resultant moment Mres), with the load point taken from
            // PointLoad for display.
            var equatedTorsor = new Tuple<Force, Torque>(ulsResultantTorsor.N, ulsResultantTorsor.Mres);
            var positionLoad = new Tuple<Length, Length>(ulsResultantTorsor.PointLoad.X, ulsResultantTorsor.PointLoad.Y);

            // Effectuer le calcul de flexion
            CircularUlsFlexuralResults ulsFlexuralResults;
            IInteractionDiagramUls ulsInteractionDiagram;
            Torque allowableBendingToCheck;
            bool isBendingMomentValid;
            double mobilizationRateOfBendingStrength;
            IShearResultsUls ulsShearResults;

            var positionedBarItems = steelReinforcement.PositionedBars;
            var availableSectionRatio = steelReinforcement.AvailableSectionRatio;

            // Mesuring performance
            Stopwatch stopwatch = new();

            // Every step in the first branch needs at least one bar: the average cover divides by
            // the bar count and the flexural service needs reinforcement to build strain diagrams.
            if (steelReinforcement.PositionedBars.Count > 0)
            {
                // Flexional ULS Calculation

                stopwatch.Start();
                // Computed here, before the shear step that consumes it, and only inside this
                // branch because an empty bar list would divide by zero.
                var averageCBottom = GetAverageCBottom(positionedBarItems);
                ulsFlexuralResults = GetUlsFlexuralResults(concreteDesign, steelDesign, circularSection, ulsSituation, ulsResultantTorsor, positionedBarItems,
                    availableSectionRatio, includeUlsInversedDiagrams);

                var ulsInteractionDiagramGenerator = new CircularUlsInteractionDiagramGenerator();
                // The generator works from the per-strain-diagram results of the flexural service,
                // so the diagram always matches the reinforcement just analysed.
                ulsInteractionDiagram = ulsInteractionDiagramGenerator.GetUlsInteractionDiagram(ulsFlexuralResults);
                // Reads the resisting moment of the positive diagram at the applied N; zero if N
                // falls outside every region.
                allowableBendingToCheck = GetAllowableBending(ulsResultantTorsor.N, ulsInteractionDiagram);
                // Compares magnitudes, so the check does not depend on the sign of Mres or of the
                // interpolated resisting moment.
                isBendingMomentValid = Math.Abs(ulsResultantTorsor.Mres.MeganewtonMeters) <= Math.Abs(allowableBendingToCheck.MeganewtonMeters);
                // Example: Mres = 0.8 MN·m with an allowable 1.0 MN·m gives 80 %. A zero allowable
                // moment gives 0 instead of a division by zero. The ratio is signed, not absolute.
                mobilizationRateOfBendingStrength = allowableBendingToCheck.MeganewtonMeters != 0 ? 100.0 * ulsResultantTorsor.Mres.MeganewtonMeters / allowableBendingToCheck.MeganewtonMeters : 0;
                // Timings are written to the console; this figure is read while the stopwatch is
                // still running.
                Console.WriteLine($"Kernel - Execution Time - ULS Flexural calculation (interaction diagram): {stopwatch.ElapsedMilliseconds} ms");
                stopwatch.Stop();

                stopwatch.Restart();
                // Shear uses the neutral axis from the ULS flexural results to sort bars into
                // tension and compression, so it must run after GetUlsFlexuralResults.
                ulsShearResults = GetShearResults(circularSection, concreteDesign, steelDesign, ulsResultantTorsor, ulsFlexuralResults.NeutralAxis,
                    ulsSituation, averageCBottom, steelReinforcement, circularTransversalZone);
                stopwatch.Stop();
                Console.WriteLine($"Kernel - Execution Time - ULS Shear calculation: {stopwatch.ElapsedMilliseconds} ms");
            }
            else
            {
                // Without bars the neutral axis comes from the torsor and section alone, and there
                // are no strain diagrams to report.
                ulsFlexuralResults = new CircularUlsFlexuralResults()
                {
                    NeutralAxis = new NeutralAxis(ulsResultantTorsor, circularSection),
                    ResultsPerStrainDiagram = new List<CircularUlsFlexuralResultsPerStrainDiagram>()
                };

                // All four diagram lists are empty rather than null, so display code can iterate
                // them without checks.
                ulsInteractionDiagram = new InteractionDiagramUls()
                {
                    UlsPositiveInteractionDiagram = new List<IInteractionDiagramSegment>(),
                    UlsPositiveDiagramInteractionOnlyConcrete = new List<IInteractionDiagramSegment>(),
                    UlsNegativeInteractionDiagram = new List<IInteractionDiagramSegment>(),
                    UlsNegativeDiagramInteractionOnlyConcrete = new List<IInteractionDiagramSegment>()
                };

                // No reinforcement means no resisting moment: the section is reported invalid with
                // a 0 % rate, not 100 %.
                allowableBendingToCheck = Torque.Zero;
                isBendingMomentValid = false;
                mobilizationRateOfBendingStrength = 0;

                // The applied shear is still reported, but every capacity and area is zero and
                // each validity flag is false.
                ulsShearResults = new ShearResultsUls()
                {
                    VEd = ulsResultantTorsor.Vres,
                    IsValidShearEffort = false,
                    VRdc = Force.Zero,
                    VRdMax = Force.Zero,
                    AsTransMin = Area.Zero,
                    AsTransNeeded = Area.Zero,
                    AsTransAvailable = Area.Zero,
                    IsValidShearReinforcementArea = false,
                    IsValid = false,
                    MobilizationRateOfShearStrength = 0
                };
            }

            // The ULS result always carries an empty extreme-point list; only the SLS result fills
            // it from the stress diagram line.
            var ulsCircularResults = new CircularResultsUls()
            {
                EquivalentTorsor = equatedTorsor,
                UlsInteractionDiagram = ulsInteractionDiagram,
                AllowableBending = allowableBendingToCheck,
                IsValid = isBendingMomentValid,
                MobilizationRateOfBendingStrength = mobilizationRateOfBendingStrength,
                TorsorPosition = positionLoad,
                UlsShearResults = ulsShearResults,
                NeutralAxisExtremPoints = new List<Point2D>(),
            };

            return ulsCircularResults;
        }

        /// <summary>
        /// Runs the SLS check for one torsor: single stress diagram and its limit diagram, crack
        /// opening (permanent situation only), the lower concrete stress and its level, and
        /// optionally an interaction diagram.
        /// </summary>
        private ICircularResultsSls GetSlsCircularResults(AppliedTorsor slsResultantTorsor, EnumSlsSituation slsSituation, CircularSection circularSection,
            ConcreteDesign concreteDesign, SteelDesign steelDesign, CircularSteelReinforcementDescription steelReinforcement, bool includeSlsInversedDiagrams,
            double alphaE, IConcreteDesignParameters concreteDesignParameters, Pressure steelSlsAllowedStress, Length wkMax, bool calculateSlsInteractionDiagrams)
        {
            // Mesuring performance
            Stopwatch stopwatch = new();

            // Calcul du diagramme
            var steelSlsAllowedStressPerBar = steelSlsAllowedStress / 1000 * 600;

            // The per-bar limit passed beside the global one is steelSlsAllowedStress × 600 /
            // 1000; for example 400 MPa gives 240 MPa.
            var slsFlexuralService = new CircularSlsFlexuralService(circularSection, steelReinforcement, alphaE,
                slsSituation, concreteDesignParameters.SlsSigmaMaxAllowed.Value,
                concreteDesignParameters.SlsSigmaMeanAllowed.Value, steelSlsAllowedStress,
                steelSlsAllowedStressPerBar, concreteDesignParameters.EnsureMeanStress);

            stopwatch.Restart();
            // The single diagram gives the applied stresses, the limit diagram, the neutral-axis
            // line and the resultant efforts that every later step reads.
            var slsSingleDiagramResults = slsFlexuralService.GetSlsStressDiagram(slsResultantTorsor, true);
            stopwatch.Stop();
            Console.WriteLine($"Kernel - Execution Time - SLS single stress diagram calculation: {stopwatch.ElapsedMilliseconds} ms");


            stopwatch.Restart();
            // Needs the single diagram first, since bar stresses and the compressed height come
            // from its line; returns null outside the permanent situation or without bars.
            var crackOpeningResults = GetSlsCrackOpeningResults(circularSection, concreteDesign, steelDesign, slsResultantTorsor, slsSituation,
                steelReinforcement.PositionedBars, steelReinforcement.AvailableSectionRatio, slsSingleDiagramResults);
            stopwatch.Stop();
            Console.WriteLine($"Kernel - Execution Time - SLS Crack opening calculation: {stopwatch.ElapsedMilliseconds} ms");

            // The bottom steel stress of the diagram; its sign decides the sign given to the
            // homogenized allowable stress below.
            var sigmaS = slsSingleDiagramResults.SlsStressDiagram.MaterialStressSet.Steel.Bottom;
            // Lower stress must be known before its level, since the level is found by inverting
            // the diagram line at that stress.
            var lowerStress = GetLowerStress(slsSingleDiagramResults);
            var lowerStressLevel = GetLowerLevel(slsSingleDiagramResults, lowerStress, _circularSection.Diameter / 2);
            // Example: 400 MPa allowed with alphaE = 15 gives 26.67 MPa in concrete-equivalent
            // terms.
            var steelHomogenizedAllowableStress = steelSlsAllowedStress / alphaE;

            // Keeps the allowable on the same side as sigmaS: a bottom steel stress of −150 MPa
            // turns 26.67 MPa into −26.67 MPa.
            if (sigmaS.Megapascals < 0)
                steelHomogenizedAllowableStress *= -1;

            // Stress positions are measured from the section centre: the concrete maximum is
            // placed at +radius and the steel stress at −radius. Validity is a signed comparison
            // of applied and limit moments. The rate is 100 × applied / limit, or 0 when the limit
            // moment is within the bending tolerance of zero.
            var slsCircularResults = new CircularResultsSls()
            {
                EquivalentTorsor = new Tuple<Force, Torque>(slsResultantTorsor.N, slsResultantTorsor.Mres),
                NeutralAxisExtremPoints = slsSingleDiagramResults.SlsStressDiagram.SlsStressDiagramLine.IntersectionPointsWithCircle,
                AllowableBending = slsSingleDiagramResults.SlsStressLimitDiagram.TotalResistantEfforts.M,
                MobilizationRateOfBendingStrength = Math.Abs(slsSingleDiagramResults.SlsStressLimitDiagram.TotalResistantEfforts.M.MeganewtonMeters) > ConstantValues.TolBending.Megapascals ? 100.0 * slsSingleDiagramResults.SlsStressDiagram.TotalResistantEfforts.M / slsSingleDiagramResults.SlsStressLimitDiagram.TotalResistantEfforts.M : 0,
                ConcreteStress = slsSingleDiagramResults.SlsStressDiagram.MaterialExtremumStress.Concrete.Maximum,
                ConcreteStressPosition = circularSection.Radius,
                SteelStress = sigmaS,
                SteelHomogenizedStress = sigmaS / alphaE,
                SteelHomogenizedAllowableStress = steelHomogenizedAllowableStress,
                SteelAllowableStress = steelSlsAllowedStress,
                SteelStressPosition = -_circularSection.Diameter / 2,
                LowerStress = lowerStress,
                LowerStressLevel = lowerStressLevel,
                TorsorPosition = new Tuple<Length, Length>(slsResultantTorsor.PointLoad.X, slsResultantTorsor.PointLoad.Y),
                IsThereSlsCrackSideResults = false,
                IsValid = slsSingleDiagramResults.SlsStressDiagram.TotalResistantEfforts.M <= slsSingleDiagramResults.SlsStressLimitDiagram.TotalResistantEfforts.M
            };

            
            // Only built on request; it is passed the tangent line parallel to the neutral axis
            // taken from the single diagram just computed.
            if (calculateSlsInteractionDiagrams)
            {
                stopwatch.Restart();
                // Generates the interaction diagram resulting from the calculation
                var interactionDiagram = slsFlexuralService.GetInteractionDiagramResultsWithoutIteration(slsResultantTorsor,
                    slsSingleDiagramResults.SlsStressDiagram.SlsStressDiagramLine.TangentParallelAxisToNeutralAxis, includeSlsInversedDiagrams);
                slsCircularResults.SlsInteractionDiagram = interactionDiagram;
                stopwatch.Stop();
                Console.WriteLine($"Kernel - Execution Time - SLS Fexural calculation (interaction diagram): {stopwatch.ElapsedMilliseconds} ms");
            }

            // Crack results exist only for the permanent situation with bars; in every other case
            // IsThereSlsCrackSideResults stays false.
            if (crackOpeningResults is not null)
            {
                slsCircularResults.IsThereSlsCrackSideResults = true;
                slsCircularResults.SlsCrackSideResults = crackOpeningResults;
                // The crack width can only make the result invalid. It is checked only when crack
                // results exist, which means only for the quasi-permanent combination.
                slsCircularResults.IsValid = slsCircularResults.IsValid && crackOpeningResults.Wk <= wkMax;
            }

            return slsCircularResults;
        }

        /// <summary>
        /// Example: D = 1 m with bars at radial coordinates 0.44 m and 0.46 m gives a mean of 0.45
        /// m and a cover of 0.5 − 0.45 = 0.05 m. The caller reaches it only with at least one bar.
        /// </summary>
        private Length GetAverageCBottom(List<IPositionedBarType> positionedBarItems)
        {
            var sigmaCor = Length.Zero;
            foreach (var circularlongitudinalBar in positionedBarItems)
            {
                sigmaCor += circularlongitudinalBar.RadialCoordinate;
            }
            var dCorMoyen = sigmaCor / positionedBarItems.Count;

            return _circularSection.Diameter / 2 - dCorMoyen;
        }

        /// <summary>
        /// Maps the circular section onto the rectangular crack service. Cover, steel area and
        /// equivalent diameter come from the tensioned bars found in the SLS stress diagram; the
        /// compressed height and steel stress come straight from that diagram. Only the positive
        /// side result is returned.
        /// </summary>
        private ISlsCrackSideResults? GetSlsCrackOpeningResults(CircularSection circularSection, IConcreteDesign concreteDesign, ISteelDesign steelDesign,
            AppliedTorsor slsResultantTorsor, EnumSlsSituation slsSituation, List<IPositionedBarType> positionedLongitudinalBars, List<double> availableSectionRatio,
            CircularSlsFlexuralSingleDiagramResults slsSingleDiagramResults)
        {
            // Crack opening is computed only for the quasi-permanent combination, and only with
            // longitudinal bars. Every other case returns null.
            if (slsSituation != EnumSlsSituation.Permanent || positionedLongitudinalBars.Count == 0)
                return null;

            // Same substitute rectangle as for shear: thickness D and width 0.6 D, for example 1.2
            // m by 0.72 m.
            var rectangularSectionGeometry = new RectangularSectionGeometry()
            {
                Thickness = circularSection.Diameter,
                Width = circularSection.Diameter * 0.6
            };

            // The same design objects fill both the ULS and SLS slots, so the crack service sees
            // one set of material values whichever slot it reads.
            var designMaterials = new DesignMaterials()
            {
                ConcreteDesignUls = concreteDesign,
                SteelDesignUls = steelDesign,
                ConcreteDesignSls = concreteDesign,
                SteelDesignSls = steelDesign,
            };

            // Must run before the parameters below, which read its cover, total tension area and
            // equivalent diameter.
            var barAnalyse = GetTensionedBarAnalyse(positionedLongitudinalBars, availableSectionRatio, slsSingleDiagramResults.SlsStressDiagram, steelDesign.AlphaE);

            // The SLS resultant (N and Mres) goes into the torsor slot of the load section. The
            // bottom cover is that of the most tensioned bar, and the total tension area is passed
            // as the left steel section.
            var rectangularDesignParameters = new RectangularDesignParameters()
            {
                SlsSituation = slsSituation,
                LoadSection = new LoadsSection()
                {
                    Uls = new Torsor()
                    {
                        N = slsResultantTorsor.N,
                        MPos = slsResultantTorsor.Mres
                    }
                },
                SteelPositionModule1 = new SteelPositions()
                {
                    Dbottom = barAnalyse.BarStressStatus[barAnalyse.MostTensionedBarIndex].Coating
                },
                PracticalSteelSectionsSet = new SteelSectionsSet()
                {
                    AsLeft = new SteelSection()
                    {
                        Section = barAnalyse.TotalSteelTensionArea
                    }
                }
            };

            // Only the first (positive) side is calculated; a circular section has no second side
            // here.
            var flexuralCalculationSidesToBeCalculated = new RectangularFlexuralCalculationSidesToBeCalculated(true, false);
            var calculationSide = EnumCalculationSide.Positive; // Cause is the only side possible in circular
            var inputCrackOpeningParameters = new CrackOpeningInputParameters()
            {
                CrackOpeningRequested = true,
                EquivalentDiametersSet = new EquivalentDiametersSet()
                {
                    Left = barAnalyse.EquivalentDiameter
                }
            };

            // The diameter in metres is passed as the last argument alongside the substitute
            // rectangle.
            var crackOpeningService = new SlsCrackService(rectangularDesignParameters, rectangularSectionGeometry, designMaterials,
                flexuralCalculationSidesToBeCalculated, calculationSide, inputCrackOpeningParameters, circularSection.Diameter.Meters);

            // SigmaS1 is the absolute value of the most negative steel stress, for example −180
            // MPa becomes 180 MPa. The compressed height and bending status come from the same
            // single diagram.
            SectionCheckResultsSlsFlexural sectionCheckResult = new() 
            {
                CompressedHeightNotCracked = slsSingleDiagramResults.SlsStressDiagram.SlsStressDiagramLine.CompressedHeigth,
                SigmaS1 = Pressure.FromMegapascals(Math.Abs(slsSingleDiagramResults.SlsStressDiagram.MaterialExtremumStress.Steel.Minimum.Megapascals)),
                BendingStatus = GetBendingStatusFromSlsFlexuralResults(slsSingleDiagramResults.SlsStressDiagram.SlsStressDiagramLine.AppliedTorsor)
            };

            ISectionCheckResultsSlsFlexural? sectionCheckResultSlsFlexuralSet = null; // Cause is circular and doesnt have two diferent section types
            // Only the positive side result is read from the service output.
            var circularSlsCrackSideResults = crackOpeningService.Calculate(sectionCheckResult, sectionCheckResultSlsFlexuralSet);

            return circularSlsCrackSideResults.Positive;
        }

        /// <summary>
        /// Walks every bar, computes its stress from the SLS diagram and keeps as tensioned only
        /// bars with negative stress whose level lies between 0.2 D and 0.8 D. It returns their
        /// total area, equivalent diameter and the index of the most tensioned one. With no such
        /// bar it returns one compressed entry for the first bar.
        /// </summary>
        private BarAnalyseResultsForCrackOpening GetTensionedBarAnalyse(List<IPositionedBarType> positionedLongitudinalBars, List<double> availableSectionRatio, SlsStressDiagram slsStressDiagram, double alphaE)
        {
            List<BarStressStatus> barStressStatus = new();

            double topToPowerSigmas = 0;
            double bottomSigmas = 0;
            Area totalSteelTensionArea = Area.Zero;
            int mostTensionedBarIndex = 0;
            Pressure tensionedBarMinStress = Pressure.Zero;

            for (int i = 0; i < positionedLongitudinalBars.Count; i++)
            {
                var currentBar = positionedLongitudinalBars[i];

                // Signed distance in metres from the tangent line parallel to the neutral axis to
                // the bar; this distance is the abscissa of the stress diagram line.
                var yFromBarArea = slsStressDiagram.SlsStressDiagramLine.TangentParallelAxisToNeutralAxis.GetDistanceFromPoint(currentBar.X.Meters, currentBar.Y.Meters, true); 
                var stressPosition = Length.FromMeters(yFromBarArea);

                // The diagram line gives a homogenized stress; multiplying by alphaE gives the
                // steel stress. Example: −10 MPa homogenized with alphaE = 15 gives −150 MPa, a
                // tensile stress.
                var steelStressFromBar = Pressure.FromMegapascals(alphaE * slsStressDiagram.SlsStressDiagramLine.GetYFromX(stressPosition.Meters));
                // Cover is radius minus the bar's distance from the centre, measured radially
                // whatever the bending direction.
                var coating = GetCoatingFromBar(currentBar);

                // Example: D = 1 m keeps bars whose level is from 0.2 m to 0.8 m, both ends
                // included.
                var is20To80PercentDiameter = 0.2 * _circularSection.Diameter  <= stressPosition && stressPosition <= 0.8 * _circularSection.Diameter;

                // Both conditions are evaluated for each bar; a tensioned bar outside the band
                // adds neither area nor diameter.
                if (steelStressFromBar.Megapascals < 0 & is20To80PercentDiameter)
                {
                    var barStatusResults = new BarStressStatus()
                    {
                        PositionedBar = currentBar,
                        StressStatus = EnumStressStatus.Traction,
                        Stress = steelStressFromBar,
                        Coating = coating
                    };
                    barStressStatus.Add(barStatusResults);
                    // Area is weighted by the bar's available ratio; a ratio of 0.5 on a 3.14 cm²
                    // bar adds 1.57 cm².
                    totalSteelTensionArea += availableSectionRatio[i] * currentBar.BarType.NominalSection;
                    // Running sums for the equivalent diameter Σd² / Σd, taken over tensioned bars
                    // only and not weighted by ratio.
                    topToPowerSigmas += Math.Pow(currentBar.BarType.NominalDiameter.Meters, 2);
                    bottomSigmas += currentBar.BarType.NominalDiameter.Meters;

                    // Most tensioned means most negative stress. The stored index points into
                    // barStressStatus, not into the input bar list, and the crack method reads it
                    // there.
                    if (barStatusResults.Stress < tensionedBarMinStress)
                    {
                        mostTensionedBarIndex = barStressStatus.Count - 1;
                        tensionedBarMinStress = barStatusResults.Stress;
                    }
                }
            }
            
            // Example: bars of 20 mm and 25 mm give (0.0004 + 0.000625) / 0.045 ≈ 0.0228 m. With
            // no tensioned bar both sums are zero and the diameter is zero.
            var equivalentDiameter = bottomSigmas != 0 ? Length.FromMeters(topToPowerSigmas / bottomSigmas) : Length.Zero;

            // Any tensioned bar with a non-zero ratio makes the area positive and returns the
            // tension analysis.
            if (totalSteelTensionArea > Area.Zero)
            {
                return new BarAnalyseResultsForCrackOpening()
                {
                    BarStressStatus = barStressStatus,
                    MostTensionedBarIndex = mostTensionedBarIndex,
                    EquivalentDiameter = equivalentDiameter,
                    TotalSteelTensionArea = totalSteelTensionArea
                };
            }

            // No bar qualifies: the first bar is reported as a compressed entry with its diagram
            // stress. Index 0 then points at it, so the crack service gets that bar's cover with a
            // zero tension area and zero equivalent diameter. An empty bar list cannot reach here,
            // because the crack method returns earlier.
            var currentCompressedBar = positionedLongitudinalBars[0];

            var yFrombarArea = slsStressDiagram.SlsStressDiagramLine.TangentParallelAxisToNeutralAxis.GetDistanceFromPoint(currentCompressedBar.X.Meters, currentCompressedBar.Y.Meters, true);
            var yLevel = Length.FromMeters(yFrombarArea);

            return new BarAnalyseResultsForCrackOpening()
            {
                BarStressStatus = new List<BarStressStatus>()
                {
                    new BarStressStatus()
                    {
                        PositionedBar = currentCompressedBar,
                        Coating = GetCoatingFromBar(currentCompressedBar),
                        Stress = Pressure.FromMegapascals(alphaE * slsStressDiagram.SlsStressDiagramLine.GetYFromX(yLevel.Meters)),
                        StressStatus = EnumStressStatus.Compression
                    }
                },
                MostTensionedBarIndex = mostTensionedBarIndex,
                EquivalentDiameter = equivalentDiameter,
                TotalSteelTensionArea = totalSteelTensionArea
            };
        }

        /// <summary>
        /// Example: D = 1 m and a bar at (0.3, 0.36) m is 0.469 m from the centre, so its cover is
        /// 0.5 − 0.469 = 0.031 m. Bar coordinates are taken relative to the section centre.
        /// </summary>
        private Length GetCoatingFromBar(IPositionedBarType currentBar)
        {
            var dFromCenterSection = GetDistanceFromCenterSection(currentBar.X.Meters, currentBar.Y.Meters);
            var radius = _circularSection.Diameter / 2;
            return radius - dFromCenterSection;
        }

        /// <summary>
        /// Plain Euclidean distance from the origin, used as the section centre.
        /// </summary>
        private Length GetDistanceFromCenterSection(double x, double y)
        {
            return Length.FromMeters(Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2)));
        }

        /// <summary>
        /// Reads the flexion mode set by GetFlexionMode on the SLS torsor, so any bending mode that
        /// zeroes N never yields the compression status.
        /// </summary>
        private EnumCompoundBendingStatus GetBendingStatusFromSlsFlexuralResults(IAppliedTorsor resultantTorsor)
        {
            // Compression with axial force is reported only for the CenteredCompression mode with negative
            // N. All other cases are plain flexion.
            if (resultantTorsor.FlexionMode == EnumFlexionMode.CenteredCompression && resultantTorsor.N.Meganewtons < 0)
                return EnumCompoundBendingStatus.FlexionWithAxialForceCompression;

            return EnumCompoundBendingStatus.Flexion;
        }

        /// <summary>
        /// Example: radius 0.5 m and a diagram abscissa of 0.3 m give a level of 0.3 − 0.5 = −0.2
        /// m; abscissas are first clamped to the range 0 to 1.0 m.
        /// </summary>
        private Length GetLowerLevel(CircularSlsFlexuralSingleDiagramResults slsSingleDiagramResults, Pressure lowerStress, Length radius)
        {
            // The level is measured from the diagram origin and then shifted by the radius, so it
            // is relative to the section centre. A flat diagram gives an infinite abscissa: it is
            // held at the section's edge on its side.
            return Length.FromMeters(Math.Clamp(slsSingleDiagramResults.SlsStressDiagram.SlsStressDiagramLine.GetXFromY(lowerStress.Megapascals), 0, 2 * radius.Meters)) - radius;
        }

        /// <summary>
        /// Negative concrete minimum stresses are reported as 0; for example −1.2 MPa becomes 0
        /// MPa, while 0.8 MPa is kept.
        /// </summary>
        private Pressure GetLowerStress(CircularSlsFlexuralSingleDiagramResults slsSingleDiagramResults)
        { 
            return Pressure.FromMegapascals(Math.Max(0, slsSingleDiagramResults.SlsStressDiagram.MaterialExtremumStress.Concrete.Minimum.Megapascals));
        }

        /// <summary>
        /// Concatenates each group's bars and each group's ratio list in the same order. Index
        /// pairing later (asl, tension area) relies on every ratio list being exactly as long as
        /// its group's bar list.
        /// </summary>
        private void GetPositionedBarItems(List<ICircularLongitudinalBar> availableCircularLongitudinalBar, List<List<double>> availableSectionRatio,
            out List<IPositionedBarType> positionedBarItems, out List<double> resultingAvailableSectionRatio)
        {
            positionedBarItems = new List<IPositionedBarType>();
            resultingAvailableSectionRatio= new List<double>();
            // Groups are walked by index into both inputs, so availableSectionRatio needs at least
            // as many lists as there are bar groups.
            for (int i = 0; i < availableCircularLongitudinalBar.Count; i++)
            {
                positionedBarItems.AddRange(availableCircularLongitudinalBar[i].BarItems);
                resultingAvailableSectionRatio.AddRange(availableSectionRatio[i]);
            }
        }

        #region Shear
        /// <summary>
        /// Feeds the rectangular ULS shear service with quantities derived from the circular
        /// section. Tensioned bar area and the bottom steel depth come from the ULS neutral axis,
        /// transversal area from the ring zones, and the average cover from the caller. Validity
        /// and the mobilization rate are derived from the service's outputs.
        /// </summary>
        private IShearResultsUls GetShearResults(CircularSection circularSection, IConcreteDesign concreteDesign, ISteelDesign steelDesign, AppliedTorsor ulsResultantTorsor, 
            NeutralAxis neutralAxis, EnumUlsSituation ulsSituation, Length averageCBottom, ICircularSteelReinforcementDescription steelReinforcement,
            List<ICircularTransversalZone> circularTransversalZone)
        {
            // Get positionned bar items status
            var reinforcementFlexuralStatus = GetReinforcementFlexuralStatus(neutralAxis, steelReinforcement.PositionedBars);
            // Longitudinal tension area: only bars on the tension side of the neutral axis count,
            // each weighted by its ratio.
            var asl = GetAsl(reinforcementFlexuralStatus, steelReinforcement.AvailableSectionRatio);
            // Depth of the tensioned bar farthest from the neutral axis, measured as radial
            // coordinate plus radius.
            var dBottom = GetBottomSteelPositionFromTop(circularSection.Diameter, reinforcementFlexuralStatus);
            // Transversal steel per metre summed over all zones.
            var asTransPractical = GetAsTransPractical(circularTransversalZone);
            // The average cover is stored as the bottom steel position of the design parameters; N
            // and Vres form the load.
            var rectangularDesignParameters = GetUlsDesignParameters(ulsResultantTorsor.Vres, ulsResultantTorsor.N, ulsSituation, asTransPractical, averageCBottom);

            // Same substitute rectangle as for crack opening: thickness D, width 0.6 D.
            var rectangularSectionGeometry = new RectangularSectionGeometry()
            { 
                Thickness = circularSection.Diameter,
                Width = circularSection.Diameter * 0.6
            };

            var shearService = new UlsShearService(asl, dBottom, rectangularDesignParameters, rectangularSectionGeometry, steelDesign, concreteDesign);
            // Must run before VRdc, VRdMax, AsTransPerMeter and AstransMin are read below.
            shearService.Calculate();

            // Strict inequality on magnitudes: a shear exactly equal to VRdMax fails.
            bool isValidShearEffort = Math.Abs(ulsResultantTorsor.Vres.Kilonewtons) < Math.Abs(shearService.VRdMax.Kilonewtons);
            // Required area is the larger of computed and minimum area; it must be strictly below
            // the provided area, so an exact match fails.
            bool isValidShearReinforcementArea = Area.FromSquareMeters(Math.Max(shearService.AsTransPerMeter.SquareMeters, shearService.AstransMin.SquareMeters)) < asTransPractical;

            // Example: 8 cm²/m required with 10 cm²/m provided gives 80 %. With no transversal
            // steel the rate is fixed at 200 % rather than dividing by zero.
            double mobilizationRateOfShearStrength = 
                asTransPractical.SquareMeters != 0 ? 
                100.0 * Area.FromSquareMeters(Math.Max(shearService.AstransMin.SquareMeters, shearService.AsTransPerMeter.SquareMeters)) / asTransPractical
                : 200;

            var resultsUls = new ShearResultsUls()
            {
                VRdc = shearService.VRdc,
                VRdMax = shearService.VRdMax,
                VEd = ulsResultantTorsor.Vres,
                IsValidShearEffort = isValidShearEffort,
                AsTransMin = shearService.AstransMin,
                AsTransNeeded = Area.FromSquareMeters(Math.Max(shearService.AsTransPerMeter.SquareMeters, shearService.AstransMin.SquareMeters)),
                AsTransAvailable = asTransPractical,
                IsValidShearReinforcementArea = isValidShearReinforcementArea,
                MobilizationRateOfShearStrength = mobilizationRateOfShearStrength,
                IsValid = isValidShearEffort && isValidShearReinforcementArea
            };

            return resultsUls;
        }

        /// <summary>
        /// Output order matches positionedBars, which lets GetAsl pair each status with the ratio
        /// at the same index.
        /// </summary>
        private List<ReinforcementFlexuralStatus> GetReinforcementFlexuralStatus(NeutralAxis neutralAxis, List<IPositionedBarType> positionedBars)
        {
            // Get positionned bar items status
            var reinforcementFlexuralStatus = new List<ReinforcementFlexuralStatus>();
            for (int i = 0; i < positionedBars.Count; i++)
            {
                var longitudinalBar = positionedBars[i];
                var point = new Point2D(longitudinalBar.X, longitudinalBar.Y);
                var distance = neutralAxis.GetDistanceFromPoint(point);
                var stressStatus = neutralAxis.GetPointStatus(point);

                var reinforcementFlexuralResult = new ReinforcementFlexuralStatus()
                {
                    PositionedBarType = longitudinalBar,
                    DistanceToNeutralAxis = distance,
                    TensionalStatus = stressStatus
                };

                reinforcementFlexuralStatus.Add(reinforcementFlexuralResult);
            }

            return reinforcementFlexuralStatus;
        }

        /// <summary>
        /// Among tensioned bars, keeps the radial coordinate of the one farthest from the neutral
        /// axis and adds the radius. Example: D = 1 m and radial coordinate 0.44 m give 0.94 m.
        /// With no tensioned bar it returns the radius alone.
        /// </summary>
        private Length GetBottomSteelPositionFromTop(Length circularSectionDiameter, List<ReinforcementFlexuralStatus> reinforcementFlexuralStatus)
        {
            double dBottom = 0;
            double currentDistance = 0;
            for (int i = 0; i < reinforcementFlexuralStatus.Count; i++)
            {
                var point = reinforcementFlexuralStatus[i];
                bool isPointInTension = point.TensionalStatus == EnumStressStatus.Traction;
                if (isPointInTension)
                {
                    // A strictly larger distance is needed to replace the current bar, so among
                    // equally distant bars the first one kept wins.
                    if (currentDistance < Math.Abs(point.DistanceToNeutralAxis.Meters))
                    {
                        currentDistance = Math.Abs(point.DistanceToNeutralAxis.Meters);
                        dBottom = point.PositionedBarType.RadialCoordinate.Meters;
                    }
                }
            }

            double rectangleHalfdiagonal = circularSectionDiameter.Meters / 2;

            return Length.FromMeters(dBottom + rectangleHalfdiagonal);
        }

        /// <summary>
        /// Sums, over every zone, the bar count × 2 × ring bar section divided by spacing, giving
        /// an area per metre of length.
        /// </summary>
        private Area GetAsTransPractical(List<ICircularTransversalZone> circularTransversalZone)
        {
            Area area = Area.Zero;
            for (int i = 0; i < circularTransversalZone.Count; i++)
            {
                var zone = circularTransversalZone[i];
                // Example: one ring of 1.13 cm² at 0.20 m spacing gives 1 × 2 × 1.13e-4 / 0.20 =
                // 1.13e-3 m² per metre. A zero spacing would divide by zero.
                var zoneArea = Area.FromSquareMeters(zone.NumberOfBars * 2 * zone.Ring.BarType.NominalSection.SquareMeters / zone.Spacing.Meters); 
                area += zoneArea;
            }

            return area;
        }

        /// <summary>
        /// Bars in traction add ratio × nominal section and all others add nothing; statuses and
        /// ratios are paired by index.
        /// </summary>
        private Area GetAsl(List<ReinforcementFlexuralStatus> reinforcementFlexuralStatus, List<double> availableSectionRatio)
        {
            var area = Area.Zero;
            for (int i = 0; i < reinforcementFlexuralStatus.Count; i++)
            {
                var status = reinforcementFlexuralStatus[i];
                var barArea = status.TensionalStatus == EnumStressStatus.Traction ? availableSectionRatio[i] * status.PositionedBarType.BarType.NominalSection : Area.Zero;
                area += barArea;
            }

            return area;
        }

        /// <summary>
        /// Only the fields the shear service is given here are set: situation, N and V, provided
        /// transversal area, and bottom position.
        /// </summary>
        private IRectangularDesignParameters GetUlsDesignParameters(Force vres, Force n, EnumUlsSituation ulsSituation, Area asTransPractical, Length cBottom)
        {
            return new RectangularDesignParameters()
            {
                UlsSituation = ulsSituation,
                LoadSection = new LoadsSection()
                {
                    Uls = new Torsor()
                    {
                        N = n,
                        V = vres
                    }
                },
                PracticalSteelSectionsSet = new SteelSectionsSet()
                {
                    AsTrans = new SteelSection()
                    {
                        Section = asTransPractical
                    }
                },
                SteelPositionModule1= new SteelPositions()
                {
                    Dbottom = cBottom
                }
            };
        }

        #endregion

        #region Shared

        /// <summary>
        /// Wraps the inputs for the ULS flexural service. A new reinforcement description is built
        /// from the same bar and ratio lists, so it matches the one given to shear.
        /// </summary>
        private CircularUlsFlexuralResults GetUlsFlexuralResults(IConcreteDesign concreteDesign, ISteelDesign steelDesign, CircularSection circularSection, 
        EnumUlsSituation ulsSituation, AppliedTorsor resultantTorsor, List<IPositionedBarType> positionedBarItems, List<double> availableSectionRatio, bool includeInversedDiagrams)
        {
            var circularUlsCalculationInputs = new CircularUlsFlexuralInput()
            {
                ConcreteDesign = concreteDesign,
                SteelDesign = steelDesign,
                CircularSection = circularSection,
                UlsSituation = ulsSituation,
                UlsResultantTorsor = resultantTorsor,
                SteelReinforcement = new CircularSteelReinforcementDescription(positionedBarItems, availableSectionRatio),
                IncludeInversedDiagrams = includeInversedDiagrams
            };

            var ulsService = new CircularUlsFlexuralService();
            return ulsService.GetCircularUlsFlexuralResults(circularUlsCalculationInputs);
        }

        /// <summary>
        /// Finds the region of the positive diagram whose end points bracket N, then linearly
        /// interpolates M between the two points strictly bracketing N. If none does, including
        /// when N sits exactly on a point, the result stays zero.
        /// </summary>
        private Torque GetAllowableBending(Force n, IInteractionDiagramUls ulsInteractionDiagram)
        {
            var positiveRegion = GetTargetRegion(n, ulsInteractionDiagram);
            // The region enum is turned back into a list index, so enum order must follow list
            // order.
            var diagram = ulsInteractionDiagram.UlsPositiveInteractionDiagram[(int)positiveRegion].Points;

            Torque result = Torque.Zero;
            for (int i = 0; i < (diagram.Count - 1); i++)
            {
                var rt = diagram[i];
                var rtSuivant = diagram[i + 1];

                // The product is positive only when N lies strictly between the two point values,
                // in either order. Example: points at −2 and 3 MN with N = 1 give (3 − 1)(1 + 2) =
                // 6 > 0.
                if ((rtSuivant.N.Meganewtons - n.Meganewtons) * (n.Meganewtons - rt.N.Meganewtons) > 0)
                {
                    // Linear interpolation of M at N between the two bracketing points; the loop
                    // stops at the first match.
                    result = Torque.FromMeganewtonMeters(DalveNo.DiagramManager.CalculationTools2D.GetInterpolatedValue(n.Meganewtons,
                        rt.N.Meganewtons, rt.M.MeganewtonMeters, rtSuivant.N.Meganewtons, rtSuivant.M.MeganewtonMeters));
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the index of the first positive-diagram region whose first and last points
        /// bracket N, end values included. If no region matches it returns Region1.
        /// </summary>
        private EnumRegion GetTargetRegion(Force n, IInteractionDiagramUls ulsInteractionDiagram)
        {
            var positiveRegion = EnumRegion.Region1;

            for (int i = 0; i < ulsInteractionDiagram.UlsPositiveInteractionDiagram.Count; i++)
            {
                var region = ulsInteractionDiagram.UlsPositiveInteractionDiagram[i];
                // Unlike the segment test, this one accepts equality, so an N equal to a region's
                // end value selects that region.
                if ((region.Points.Last().N.Meganewtons - n.Meganewtons) * (n.Meganewtons - region.Points[0].N.Meganewtons) >= 0)
                {
                    // The list index is cast straight to EnumRegion, matching the cast back to int
                    // in GetAllowableBending.
                    positiveRegion = (EnumRegion)i;
                    break;
                }
            }

            return positiveRegion;
        }

        /// <summary>
        /// The mode is a fixed table over which of N, Mx and My are zero. For example, N ≠ 0 with
        /// both moments zero gives CenteredCompression, and all three zero gives None.
        /// </summary>
        private EnumFlexionMode GetFlexionMode(Force n, Torque mx, Torque my)
        {
            // Zero tests are exact, so any non-zero value, however small, counts as present.
            if (n.Meganewtons != 0 && mx.MeganewtonMeters != 0 && my.MeganewtonMeters != 0)
            {
                return EnumFlexionMode.CompoundBiaxialFlexion;
            }
            else if (n.Meganewtons != 0 && mx.MeganewtonMeters != 0 && my.MeganewtonMeters == 0)
            {
                return EnumFlexionMode.CompoundFlexionAboutX;
            }
            else if (n.Meganewtons != 0 && mx.MeganewtonMeters == 0 && my.MeganewtonMeters != 0)
            {
                return EnumFlexionMode.CompoundFlexionAboutY;
            }
            else if (n.Meganewtons != 0 && mx.MeganewtonMeters == 0 && my.MeganewtonMeters == 0)
            {
                return EnumFlexionMode.CenteredCompression;
            }
            else if (n.Meganewtons == 0 && mx.MeganewtonMeters != 0 && my.MeganewtonMeters != 0)
            {
                return EnumFlexionMode.SimpleBiaxialFlexion;
            }
            else if (n.Meganewtons == 0 && mx.MeganewtonMeters != 0 && my.MeganewtonMeters == 0)
            {
                return EnumFlexionMode.SimpleFlexionAboutX;
            }
            else if (n.Meganewtons == 0 && mx.MeganewtonMeters == 0 && my.MeganewtonMeters != 0)
            {
                return EnumFlexionMode.SimpleFlexionAboutY;
            }
            else
            {
                return EnumFlexionMode.None;
            }
        }

        #endregion
    }
}
