/*
 * Computes serviceability (SLS) stress results for a circular reinforced-concrete section. One
 * path builds the stress diagram under an applied torsor, and optionally the limit stress diagram,
 * by handing tangent and centred lines derived from the neutral axis to iterator classes. The
 * other path builds an N–M interaction diagram without iteration by sweeping the stress-line slope
 * about a steel pivot and then a concrete pivot. Every path reads the same SlsStressDiagramInput,
 * built once in the constructor. GetTangentParallelAxisToNeutralAxis supplies the reference line
 * from which both paths measure depths.
 */
using KernelReinforcedConcrete.Circular.Shared;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using KernelReinforcedConcrete.Circular.UlsFlexural;
using UnitsNet;
using ScageBusinessLibrary.Results;
using Line = ScageBusinessLibrary.Results.Circular.Line;
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.CircularCage;
using DalveNo.DiagramManager;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    /// <summary>
    /// The only state is the input record built at construction, so one instance can serve several
    /// torsors and diagram requests.
    /// </summary>
    public class CircularSlsFlexuralService
    {
        /// <summary>
        /// Packs the section, reinforcement, homogenisation ratio, SLS situation, allowed stresses
        /// and the mean-compression flag into one input object. That object is passed unchanged to
        /// every iterator and calculator this class creates.
        /// </summary>
        public CircularSlsFlexuralService(CircularSection circularSection, ICircularSteelReinforcementDescription steelReinforcement, double alphaE, EnumSlsSituation slsSituation,
            Pressure concreteSlsMaxStressAllowed, Pressure concreteSlsMeanStressAllowed, Pressure steelSlsStressAllowed, Pressure steelSlsFullOnTensionStressAllowed, bool ensureMeanCompressionStressConcrete)
        {
            SlsStressDiagramInput = new SlsStressDiagramInput
            {
                SlsSituation = slsSituation,
                AlphaE = alphaE,
                SteelReinforcement = steelReinforcement,
                CircularSection = circularSection,
                ConcreteSlsMaxStressAllowed = concreteSlsMaxStressAllowed,
                SteelSlsMaxStressAllowed = steelSlsStressAllowed,
                ConcreteSlsMeanStressAllowed = concreteSlsMeanStressAllowed,
                SteelSlsFullOnTensionStressAllowed = steelSlsFullOnTensionStressAllowed,
                EnsureMeanCompressionStressConcrete = ensureMeanCompressionStressConcrete
            };
        }

        /// <summary>
        /// Set only in the constructor, so every diagram from one instance uses the same material
        /// limits and geometry.
        /// </summary>
        private SlsStressDiagramInput SlsStressDiagramInput { get; }

        /// <summary>
        /// Builds the neutral axis from the applied torsor, derives the tension-side tangent, the
        /// compression-side tangent and the centred parallel line, then runs the angle iterator
        /// with a zero start angle and a zero ordinate at origin. The limit diagram is computed
        /// only on request; otherwise SlsStressLimitDiagram stays null.
        /// </summary>
        public CircularSlsFlexuralSingleDiagramResults GetSlsStressDiagram(AppliedTorsor userSlsResultantTorsor, bool calculateLimitStressDiagram)
        {
            var iterator = new SlsAngleIterator(SlsStressDiagramInput);
            var neutralAxis = new KernelReinforcedConcrete.Circular.UlsFlexural.NeutralAxis(userSlsResultantTorsor, SlsStressDiagramInput.CircularSection);    
            // Regular selects the tangent point on the tension side of the neutral axis, and
            // Opposite selects the point on the compressed side (see
            // GetTangentParallelAxisToNeutralAxis).
            var tangentParallelAxisToNeutralAxis = GetTangentParallelAxisToNeutralAxis(SlsStressDiagramInput.CircularSection.Radius, neutralAxis, EnumTangentLineType.Regular);
            var oppositeTangentParallelAxisToNeutralAxis = GetTangentParallelAxisToNeutralAxis(SlsStressDiagramInput.CircularSection.Radius, neutralAxis, EnumTangentLineType.Opposite);
            var centeredAxisParallelToNeutralAxis = GetCenteredAxisParallelToNeutralAxis(neutralAxis);
            var ordinateAtOrigin = 0d;
            var slsStressDiagram = iterator.GetSlsStressDiagram(0, false, userSlsResultantTorsor, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis, ordinateAtOrigin);           
            var results = new CircularSlsFlexuralSingleDiagramResults
            {
                SlsStressDiagram = slsStressDiagram,

            };

            // The limit diagram keeps the applied axial force and starts from zero torque and a
            // zero angle, so only the bending part is searched.
            if (calculateLimitStressDiagram)
            {
                var bendingIterator = new SlsBendingIterator(SlsStressDiagramInput);
                var slsStressDiagramLimit = bendingIterator.GetSlsLimitStressDiagram(0, userSlsResultantTorsor, userSlsResultantTorsor.N,
                    Torque.Zero, Angle.Zero,
                    tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis, centeredAxisParallelToNeutralAxis);
                results.SlsStressLimitDiagram = calculateLimitStressDiagram ? slsStressDiagramLimit : null;
            }
            return results;
        }

        /// <summary>
        /// Builds the positive branch along the given tangent line and, on request, a negative
        /// branch along the opposite tangent of the neutral axis of slsResultantTorsor. That torsor
        /// is read only when includeNegativeInteractionDiagram is true. When the negative branch is
        /// not requested, its segment holds an empty list.
        /// </summary>
        public IInteractionDiagramSls GetInteractionDiagramResultsWithoutIteration(IAppliedTorsor slsResultantTorsor = null, Line tangentParallelAxisToNeutralAxis = null,
                                                                                   bool includeNegativeInteractionDiagram = false)
        {
            var calculator = new SlsStressDiagramCalculator(SlsStressDiagramInput);
            // The slope of the stress diagram at pivot AB bounds the slope sweep in both halves of
            // the interaction diagram.
            var slsStressDiagramPivotAB = calculator.GetSlsStressDiagramAtPivotABContinuousSteel(tangentParallelAxisToNeutralAxis);
            // Each sweep takes this many slope steps, so a plain diagram has 2n + 1 points: n + 1
            // points about the steel pivot and n points about the concrete pivot.
            var numberOfNValuesPerSegment = ConstantValues.HalfOfNumberOfValuesContinuousReinforcementDistribution;
            var mAB = SpecificWeight.FromMeganewtonsPerCubicMeter(slsStressDiagramPivotAB.Slope);
            var rs = calculator.GetReinforcementAverageRadiusPosition();
            // Pure-tension bound: every bar at the allowed full-tension steel stress, with no
            // concrete contribution.
            var nMin = -SlsStressDiagramInput.SteelSlsFullOnTensionStressAllowed * SlsStressDiagramInput.SteelReinforcement.SteelTotalArea;
            // Pure-compression bound on the homogenised area. Example: mean stress 10 MPa,
            // concrete area 0.5 m², alphaE 15 and steel area 0.01 m² give 10 × (0.5 + 0.15) = 6.5
            // MN.
            var nMax = SlsStressDiagramInput.ConcreteSlsMeanStressAllowed * (
                SlsStressDiagramInput.CircularSection.Area + SlsStressDiagramInput.AlphaE * SlsStressDiagramInput.SteelReinforcement.SteelTotalArea);

            var positiveIntDiagram =
                GetSlsInteractionDiagram(SlsStressDiagramInput.SlsSituation, calculator, slsStressDiagramPivotAB, mAB, rs, numberOfNValuesPerSegment, tangentParallelAxisToNeutralAxis, nMin, nMax, SlsStressDiagramInput.EnsureMeanCompressionStressConcrete);
            var negativeIntDiagram = new List<IResistantResultantTorsor>();

            if (includeNegativeInteractionDiagram)
            {
                // The negative branch is computed along the compression-side tangent of the
                // torsor's neutral axis, and its moments are negated so the branch plots on the
                // negative-M side.
                var neutralAxis = new KernelReinforcedConcrete.Circular.UlsFlexural.NeutralAxis(slsResultantTorsor, SlsStressDiagramInput.CircularSection);
                var currentTangentLine = GetTangentParallelAxisToNeutralAxis(SlsStressDiagramInput.CircularSection.Radius, neutralAxis, EnumTangentLineType.Opposite);
                negativeIntDiagram = GetSlsInteractionDiagram(SlsStressDiagramInput.SlsSituation, calculator, slsStressDiagramPivotAB, mAB, rs, numberOfNValuesPerSegment, currentTangentLine, nMin, nMax, SlsStressDiagramInput.EnsureMeanCompressionStressConcrete);
                foreach (var point in negativeIntDiagram)
                {
                    point.M *= -1;
                }
            }

            var diagram = new InteractionDiagramSls
            {
                SlsPositiveInteractionDiagram = new InteractionDiagramSegment { Points = positiveIntDiagram },
                SlsNegativeInteractionDiagram = new InteractionDiagramSegment { Points = negativeIntDiagram } 
            };
            return diagram;
        }

      

        /// <summary>
        /// Sweeps the stress-line slope from 0 to mAB about the steel pivot, then back from just
        /// below mAB to 0 about the concrete pivot. This traces the diagram from the tension end to
        /// the compression end. In the Frequent situation the start is clipped at nMin. In the
        /// Permanent situation with the mean-compression flag, the end is clipped at nMax.
        /// </summary>
        private List<IResistantResultantTorsor> GetSlsInteractionDiagram(EnumSlsSituation slsSituation,
            SlsStressDiagramCalculator slsStressDiagramCalculator, SlsStressDiagramHomogenized slsStressDiagramPivotAB, SpecificWeight mAB,
            Length rs, int numberOfNValuesPerSegment, Line tangentParallelAxisToNeutralAxis, Force nMin, Force nMax, bool ensureMeanCompressionStressConcrete)
        {
            var resistantResultantTorsors = new List<IResistantResultantTorsor>();
            // Pure-tension anchor (nMin, 0). It is inserted only when Frequent points below nMin
            // were skipped.
            var currentPoint = new ResistantResultantTorsor { N = nMin, M = Torque.Zero };
            // Holds the last point skipped below nMin, so the crossing of nMin can be
            // interpolated.
            IResistantResultantTorsor previousPoint = null;
            for (var i = 0; i < numberOfNValuesPerSegment + 1; i++)
            {
                var currentFraction = i * 1.0 / numberOfNValuesPerSegment;
                var currentSlope = currentFraction * mAB;
                // Steel pivot: at level -rs, the homogenised stress that puts the steel exactly at
                // its allowed stress. Example: 400 MPa with alphaE 15 gives -26.67 MPa.
                var currentPivot = GetCurrentPivot(-rs, -(SlsStressDiagramInput.SteelSlsMaxStressAllowed / SlsStressDiagramInput.AlphaE));
                var currentStressAtCenter = GetStressAtCenter(currentPivot, currentSlope);
                var slsStressDiagramPivot = slsStressDiagramCalculator.GetSlsStressDiagramForContinuousSteel(currentSlope, currentStressAtCenter, tangentParallelAxisToNeutralAxis);
                var currentResistantTorsor = new ResistantResultantTorsor
                {
                    N = slsStressDiagramPivot.ResistantResultantTorsor.N,
                    M = slsStressDiagramPivot.ResistantResultantTorsor.M
                };

                // In the Frequent situation, points below nMin are dropped. Only the latest is
                // kept for interpolation.
                if (slsSituation == EnumSlsSituation.Frequent && currentResistantTorsor.N < nMin)
                {
                    previousPoint = currentResistantTorsor;
                }
                else
                {
                    // At the first point at or above nMin, the list starts with (nMin, 0) and the
                    // interpolated crossing at nMin. These are added only if some point was
                    // skipped first.
                    if (slsSituation == EnumSlsSituation.Frequent && !resistantResultantTorsors.Any() && previousPoint != null)
                    {
                        resistantResultantTorsors.Add(currentPoint);
                        var interpolatedResistantResultantTorsor = GetInterpolatedResistantResultantTorsor(nMin, previousPoint, currentResistantTorsor);
                        resistantResultantTorsors.Add(interpolatedResistantResultantTorsor);
                    }
                    resistantResultantTorsors.Add(currentResistantTorsor);
                }

            }

            // Starts at n - 1, so the full slope mAB is used only once, in the first sweep. At i =
            // 0 the slope is zero and the whole section sits at the allowed concrete stress.
            for (var i = numberOfNValuesPerSegment - 1; i >= 0; i--)
            {
                var currentFraction = i * 1.0 / numberOfNValuesPerSegment;
                var currentSlope = currentFraction * mAB;
                // Concrete pivot: the top fibre, at level +Radius, at the maximum allowed concrete
                // stress.
                var currentPivot = GetCurrentPivot(SlsStressDiagramInput.CircularSection.Radius, SlsStressDiagramInput.ConcreteSlsMaxStressAllowed);
                var currentStressAtCenter = GetStressAtCenter(currentPivot, currentSlope);
                var slsStressDiagramPivot = slsStressDiagramCalculator.GetSlsStressDiagramForContinuousSteel(currentSlope, currentStressAtCenter, tangentParallelAxisToNeutralAxis);
                var currentResistantTorsor = new ResistantResultantTorsor
                {
                    N = slsStressDiagramPivot.ResistantResultantTorsor.N,
                    M = slsStressDiagramPivot.ResistantResultantTorsor.M
                };
                // When N first exceeds nMax, the diagram ends at the interpolated crossing and
                // then at (nMax, 0). The list cannot be empty here, because the first sweep adds
                // every point outside the Frequent situation.
                if (slsSituation == EnumSlsSituation.Permanent && ensureMeanCompressionStressConcrete && nMax < currentResistantTorsor.N)
                {
                    previousPoint = resistantResultantTorsors[resistantResultantTorsors.Count - 1];
                    var interpolatedResistantResultantTorsor = GetInterpolatedResistantResultantTorsor(nMax, previousPoint, currentResistantTorsor);                 
                    resistantResultantTorsors.Add(interpolatedResistantResultantTorsor);
                    var pointNValue = new ResistantResultantTorsor
                    {
                        N = nMax,
                        M = Torque.Zero

                    };
                    resistantResultantTorsors.Add(pointNValue);
                    break;
                }

                resistantResultantTorsors.Add(currentResistantTorsor);

            }
            return resistantResultantTorsors;

        }


        /// <summary>
        /// Estimates M at targetN from the two surrounding (N, M) points, working in MN and MN·m,
        /// and returns the point with N set exactly to targetN.
        /// </summary>
        private IResistantResultantTorsor GetInterpolatedResistantResultantTorsor(Force targetN, IResistantResultantTorsor previousResistantResultantTorsor,
                                        ResistantResultantTorsor currentResistantTorsor)
        {
            var interpolatedValue = CalculationTools2D.GetInterpolatedValue(targetN.Meganewtons, previousResistantResultantTorsor.N.Meganewtons, previousResistantResultantTorsor.M.MeganewtonMeters,
                                                  currentResistantTorsor.N.Meganewtons, currentResistantTorsor.M.MeganewtonMeters);
            var point = new ResistantResultantTorsor
            {
                N = targetN,
                M = Torque.FromMeganewtonMeters(interpolatedValue)
            };
            return point;
        }

        /// <summary>
        /// Extends the linear stress line from the pivot to level 0: σ(0) = σp + slope × (0 − zp).
        /// Example: pivot -26.67 MPa at -0.4 m with slope 50 MN/m³ gives -26.67 + 20 = -6.67 MPa.
        /// </summary>
        private Pressure GetStressAtCenter(StressPoint currentPivot, SpecificWeight currentSlope)
        {
            return Pressure.FromMegapascals(currentPivot.Stress.Megapascals + currentSlope.MeganewtonsPerCubicMeter * (0 - currentPivot.Level.Meters));
        }

        private StressPoint GetCurrentPivot(Length level, Pressure stress)
        {
            var pivot = new StressPoint
            {
                Level = level,
                Stress = stress
            };
            return pivot;
        }

        /// <summary>
        /// Keeps the neutral-axis coefficients A and B and sets the constant to zero. The result is
        /// the parallel line through the section centre, used as the lever-arm reference for
        /// moments.
        /// </summary>
        private Line GetCenteredAxisParallelToNeutralAxis(KernelReinforcedConcrete.Circular.UlsFlexural.NeutralAxis neutralAxis)
        {
            var centeredAxisParallelToNeutralAxis = new Line(neutralAxis.A, neutralAxis.B, 0);
            return centeredAxisParallelToNeutralAxis;
        }

        private Line GetOppositeCenteredAxisParallelToNeutralAxis(KernelReinforcedConcrete.Circular.UlsFlexural.NeutralAxis neutralAxis)
        {
            var centeredAxisParallelToNeutralAxis = new Line(-neutralAxis.A, -neutralAxis.B, 0);
            return centeredAxisParallelToNeutralAxis;
        }

        private AppliedTorsor GetOppositeSlsResultantTorsor(AppliedTorsor slsResultantTorsor)
        {
            var slsMaximalResultantTorsor = new AppliedTorsor(slsResultantTorsor.N, -slsResultantTorsor.Mx, -slsResultantTorsor.My, slsResultantTorsor.FlexionMode, false, true);
            return slsMaximalResultantTorsor;
        }

      

        private IInteractionDiagramSls GetSlsInteractionDiagram(List<SlsStressDiagram> slsPositiveStressDiagrams, List<SlsStressDiagram> slsNegativeStressDiagrams)
        {
            var interactionDiagrams = new InteractionDiagramSls();
            for (var i = 0; i < slsPositiveStressDiagrams.Count; i++)
            {
                var currentStressDiagram = slsPositiveStressDiagrams[i];
                var totalResistantTorsor = new ResistantResultantTorsor
                {
                    N = currentStressDiagram.TotalResistantEfforts.N,
                    M = currentStressDiagram.TotalResistantEfforts.M
                };
                var resistantTorsorOnlyConcrete = new ResistantResultantTorsor
                {
                    N = currentStressDiagram.ConcreteResistantEfforts.N,
                    M = currentStressDiagram.ConcreteResistantEfforts.M
                };
                interactionDiagrams.SlsPositiveInteractionDiagram.Points.Add(totalResistantTorsor);
                interactionDiagrams.SlsPositiveInteractionDiagramOnlyConcrete.Points.Add(resistantTorsorOnlyConcrete);
            }
            for (var i = 0; i < slsNegativeStressDiagrams.Count; i++)
            {
                var currentStressDiagram = slsNegativeStressDiagrams[i];
                var totalResistantTorsor = new ResistantResultantTorsor
                {
                    N = currentStressDiagram.TotalResistantEfforts.N,
                    M = -currentStressDiagram.TotalResistantEfforts.M
                };
                var resistantTorsorOnlyConcrete = new ResistantResultantTorsor
                {
                    N = currentStressDiagram.ConcreteResistantEfforts.N,
                    M = -currentStressDiagram.ConcreteResistantEfforts.M
                };
                interactionDiagrams.SlsNegativeInteractionDiagram.Points.Add(totalResistantTorsor);
                interactionDiagrams.SlsNegativeInteractionDiagramOnlyConcrete.Points.Add(resistantTorsorOnlyConcrete);
            }
            return interactionDiagrams;
        }

        /// <summary>
        /// Finds the two points where tangents parallel to the neutral axis touch the circle, picks
        /// one by stress side, and returns the tangent line through it. Regular selects the point
        /// deepest on the tension side, and Opposite selects the point deepest on the compressed
        /// side.
        /// </summary>
        private Line GetTangentParallelAxisToNeutralAxis(Length radius, KernelReinforcedConcrete.Circular.UlsFlexural.NeutralAxis neutralAxis, EnumTangentLineType tangentLineType)
        {
            // The points (−s·y, y) with y = ±r/√(1+s²) lie on the circle, since x² + y² = y²(1+s²)
            // = r². The radius to them is perpendicular to slope s. Example: r = 1 and s = 1 give
            // (0.707, -0.707) and (-0.707, 0.707).
            var positiveY = Length.FromMeters(Math.Sqrt(Math.Pow(radius.Meters, 2) / (1 + Math.Pow(neutralAxis.Slope, 2))));
            var negativeY = -positiveY;
            // For a vertical neutral axis (infinite slope), y collapses to 0, so the touch points
            // are taken as (−R, 0) and (R, 0).
            var negativeX = !double.IsInfinity(neutralAxis.Slope) ? -neutralAxis.Slope * negativeY : -SlsStressDiagramInput.CircularSection.Radius;
            var positiveX = !double.IsInfinity(neutralAxis.Slope) ? -neutralAxis.Slope * positiveY : SlsStressDiagramInput.CircularSection.Radius;
            var negativePoint = new Point2D(negativeX, negativeY);
            var positivePoint = new Point2D(positiveX, positiveY);
            var negativeStressStatus = neutralAxis.GetPointStatus(negativePoint);
            var positiveStressStatus = neutralAxis.GetPointStatus(positivePoint);
            Point2D tangentLinePoint;
            // When the axis separates the two points, Regular selects the tensioned one and
            // Opposite selects the other.
            if (negativeStressStatus != positiveStressStatus)
            {
                if (tangentLineType == EnumTangentLineType.Regular)
                {
                    tangentLinePoint = negativeStressStatus == EnumStressStatus.Traction ? negativePoint : positivePoint;
                }
                else
                {
                    tangentLinePoint = negativeStressStatus == EnumStressStatus.Traction ? positivePoint : negativePoint;
                }
            }
            else
            {
                var negativePointDistance = neutralAxis.GetDistanceFromPoint(negativePoint);
                var positivePointDistance = neutralAxis.GetDistanceFromPoint(positivePoint);

                // When both points are in tension, Regular selects the one farther from the axis,
                // and a tie goes to the negative point.
                if (negativeStressStatus == EnumStressStatus.Traction)
                {
                    if (tangentLineType == EnumTangentLineType.Regular)
                    {
                        tangentLinePoint = negativePointDistance >= positivePointDistance ? negativePoint : positivePoint;
                    }
                    else
                    {
                        tangentLinePoint = negativePointDistance >= positivePointDistance ? positivePoint : negativePoint;
                    }
                  
                }
                else
                {
                    // When neither point is in tension, Regular selects the one nearer the axis,
                    // which is the side closer to tension, and a tie goes to the negative point.
                    if (tangentLineType == EnumTangentLineType.Regular)
                    {
                        tangentLinePoint = negativePointDistance > positivePointDistance ? positivePoint : negativePoint;
                    }
                    else
                    {
                        tangentLinePoint = negativePointDistance > positivePointDistance ? negativePoint : positivePoint;
                    }      

                }
            }

            if (!double.IsInfinity(neutralAxis.Slope))
            {
                // Intercept of y = s·x + k through the touch point. Example: s = 1 at (-0.707,
                // 0.707) gives k = 1.414 = r·√(1+s²).
                var tangentLineConstantK = tangentLinePoint.Y - neutralAxis.Slope * tangentLinePoint.X;
                var tangentLine = new Line(neutralAxis.Slope, tangentLineConstantK.Meters)
                {
                    PointOnCircle = tangentLinePoint
                };
                return tangentLine;
            }
            else
            {
                // A vertical tangent is written as 1·x + 0·y − x0 = 0.
                double a = 1;
                double b = 0;
                double c = -tangentLinePoint.X.Meters;
                var tangentLine = new Line(a, b, c)
                {
                    PointOnCircle = tangentLinePoint
                };
                return tangentLine;
            }
        }
    }
}
