/*
 * Holds one serviceability stress diagram and derives its results from its linear stress line.
 * Once the diagram line is set, CalculateStressesAndEfforts copies the neutral axis and reads
 * concrete and steel stresses at the extreme fibres and bars. It takes their minimum and maximum,
 * then asks the concrete and steel calculators for resisting axial force and moment, whose sums
 * give the totals. Positions along the line are lengths in metres from the tangent axis parallel
 * to the neutral axis, and the line yields stresses in megapascals.
 */
using KernelReinforcedConcrete.Circular.Shared;
using KernelReinforcedConcrete.Circular.UlsFlexural;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Results.Circular;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class SlsStressDiagram
    {
        public int Index { get; set; }
        public bool IsInversed { get; set; }
        /// <summary>
        /// Line from which every derived stress and effort is read; it must be set before
        /// CalculateStressesAndEfforts is called.
        /// </summary>
        public SlsStressDiagramLine SlsStressDiagramLine { get; set; }
        public int NeededIterations { get; set; }
        public NeutralAxis NeutralAxis { get; set; }
        public MaterialStressSet MaterialStressSet { get; set; }
        public MaterialExtremumStress MaterialExtremumStress { get; set; }
        public MaterialResistantEfforts ConcreteResistantEfforts { get; set; }
        public MaterialResistantEfforts SteelResistantEfforts { get; set; }
        public MaterialResistantEfforts TotalResistantEfforts { get; set; }
        public IAppliedTorsor ResultantTorsor { get; set; }

        /// <summary>
        /// Every step reads SlsStressDiagramLine, so it must already be set. The order matters
        /// because the extremes need the stress set and the totals need both material efforts.
        /// </summary>
        public void CalculateStressesAndEfforts(CircularSection circularSection, ICircularSteelReinforcementDescription steelReinforcement, double alphaE, Line centeredAxisParallelToNeutralAxis)
        {
            //Structural mechanic calculations part
            NeutralAxis = SlsStressDiagramLine.InitialNeutralAxis;
            MaterialStressSet = GetStressMaterialSet(SlsStressDiagramLine, circularSection, steelReinforcement, alphaE);
            MaterialExtremumStress = GetMaterialStressMinMaxSet(MaterialStressSet);

            ConcreteResistantEfforts = GetConcreteResistantEfforts(SlsStressDiagramLine, circularSection);
            SteelResistantEfforts = GetSteelResistantEfforts(SlsStressDiagramLine, NeutralAxis, centeredAxisParallelToNeutralAxis, circularSection, steelReinforcement, alphaE, IsInversed);
            TotalResistantEfforts = GetTotalResistantEfforts(ConcreteResistantEfforts, SteelResistantEfforts);
        }

        /// <summary>
        /// Adds the two materials term by term, e.g. a concrete N of -1.2 MN and a steel N of 0.3
        /// MN give N = -0.9 MN.
        /// </summary>
        private MaterialResistantEfforts GetTotalResistantEfforts(MaterialResistantEfforts concreteResistantEfforts, MaterialResistantEfforts steelResistantEfforts)
        {
            return new MaterialResistantEfforts()
            {
                N = concreteResistantEfforts.N + steelResistantEfforts.N,
                M = concreteResistantEfforts.M + steelResistantEfforts.M
            };
        }

        /// <summary>
        /// Unlike concrete, steel efforts also need the neutral axis, the centred axis parallel to
        /// it, alphaE and the inversed flag.
        /// </summary>
        private MaterialResistantEfforts GetSteelResistantEfforts(SlsStressDiagramLine slsStressDiagramLine, NeutralAxis neutralAxis, Line centeredAxisParallelToNeutralAxis, CircularSection circularSection, ICircularSteelReinforcementDescription steelReinforcement, double alphaE, bool isInversed)
        {
            SlsSteelResistantEffortsCalculator slsSteelResistantEffortsCalculator = new SlsSteelResistantEffortsCalculator(circularSection, neutralAxis, centeredAxisParallelToNeutralAxis, slsStressDiagramLine, steelReinforcement, alphaE, isInversed);
            return slsSteelResistantEffortsCalculator.ResistantEfforts;
        }

        private MaterialResistantEfforts GetConcreteResistantEfforts(SlsStressDiagramLine slsStressDiagramLine, CircularSection circularSection)
        {
            SlsConcreteResistantEffortsCalculator slsConcreteResistantEffortsCalculator = new SlsConcreteResistantEffortsCalculator(circularSection, slsStressDiagramLine);
            return slsConcreteResistantEffortsCalculator.ResistantEfforts;
        }
        
        /// <summary>
        /// Top is not assumed to be the larger stress, so each material's pair is sorted: top 8 MPa
        /// and bottom -3 MPa give min -3 and max 8.
        /// </summary>
        private MaterialExtremumStress GetMaterialStressMinMaxSet(MaterialStressSet materialStressSet)
        {
            var maxStressMinAndMaxConcrete = Pressure.FromMegapascals(System.Math.Max(materialStressSet.Concrete.Top.Megapascals, materialStressSet.Concrete.Bottom.Megapascals));
            var minStressMinAndMaxConcrete = Pressure.FromMegapascals(System.Math.Min(materialStressSet.Concrete.Top.Megapascals, materialStressSet.Concrete.Bottom.Megapascals));
            MaterialStressExtremumSet concreteMaterialStressExtremumSet = new MaterialStressExtremumSet(minStressMinAndMaxConcrete, maxStressMinAndMaxConcrete);

            var maxStressMinAndMaxSteel = Pressure.FromMegapascals(System.Math.Max(materialStressSet.Steel.Top.Megapascals, materialStressSet.Steel.Bottom.Megapascals));
            var minStressMinAndMaxSteel = Pressure.FromMegapascals(System.Math.Min(materialStressSet.Steel.Top.Megapascals, materialStressSet.Steel.Bottom.Megapascals));
            MaterialStressExtremumSet steelMaterialStressExtremumSet = new MaterialStressExtremumSet(minStressMinAndMaxSteel, maxStressMinAndMaxSteel);

            MaterialExtremumStress materialExtremumStress = new MaterialExtremumStress() { Concrete = concreteMaterialStressExtremumSet, Steel = steelMaterialStressExtremumSet };

            return materialExtremumStress;
        }
        
        private MaterialStressSet GetStressMaterialSet(SlsStressDiagramLine diagramLine, CircularSection circularSection, ICircularSteelReinforcementDescription steelReinforcement, double alphaE)
        {
            MaterialStressSet materialStressSet = new MaterialStressSet();
            materialStressSet.Concrete = GetConcreteTopAndBottomStresses(circularSection, diagramLine);
            materialStressSet.Steel = GetSteelTopAndBottomStresses(circularSection.Radius, alphaE, diagramLine, steelReinforcement);
            // Average of the concrete top and bottom stresses. On a linear line this equals the
            // stress one radius from the tangent, at the centre; e.g. 10 and -2 MPa give 4 MPa.
            materialStressSet.StressCenterOfSection = (materialStressSet.Concrete.Top + materialStressSet.Concrete.Bottom) / 2;
            return materialStressSet;
        }
        private MaterialStressTopBottomSet GetConcreteTopAndBottomStresses(CircularSection circularSection, SlsStressDiagramLine diagramLine)
        {
            // The top fibre lies one diameter from the tangent axis and the bottom fibre lies on
            // it.
            return new MaterialStressTopBottomSet()
            {
                Top = GetStressFromDiagramLine(diagramLine, circularSection.Diameter),
                Bottom = GetStressFromDiagramLine(diagramLine, Length.Zero),
            };
        }
        /// <summary>
        /// Steel stresses are the concrete-line values at the outermost steel positions, multiplied
        /// by alphaE.
        /// </summary>
        private MaterialStressTopBottomSet GetSteelTopAndBottomStresses(Length circularSectionRadius, double alphaE, SlsStressDiagramLine diagramLine, ICircularSteelReinforcementDescription steelReinforcement)
        {
            // The starting values are the extreme lengths (a UnitsNet quantity holds no infinity) so
            // that the first bar always replaces them. With an empty bar list they are passed on as
            // they are.
            Length maxPosition = Length.FromMeters(-double.MaxValue);
            Length minPosition = Length.FromMeters(double.MaxValue);
            var steelReinforcementDistribution = steelReinforcement.SteelReinforcementDistribution;
            switch (steelReinforcementDistribution)
            {
                case EnumCircularSteelReinforcementDistribution.Discrete:
                    for (int i = 0; i < steelReinforcement.PositionedBars.Count; i++)
                    {
                        IPositionedBarType positionedBar = steelReinforcement.PositionedBars[i];
                        // Each bar's distance from the tangent axis; the largest and smallest over
                        // all bars become the top and bottom steel positions.
                        Length currentBarDistance = Length.FromMeters(diagramLine.TangentParallelAxisToNeutralAxis.GetDistanceFromPoint(positionedBar.X.Meters, positionedBar.Y.Meters, true));
                        maxPosition = Length.FromMeters(System.Math.Max(maxPosition.Meters, currentBarDistance.Meters));
                        minPosition = Length.FromMeters(System.Math.Min(minPosition.Meters, currentBarDistance.Meters));
                    }
                    break;
                case EnumCircularSteelReinforcementDistribution.Continuous:
                    // A continuous ring at distance c from the centre spans R + c to R - c from
                    // the tangent, e.g. R = 0.5 m and c = 0.42 m give 0.92 m and 0.08 m.
                    maxPosition = steelReinforcement.ContinuousSteelPositionFromCenter + circularSectionRadius;
                    minPosition = (-1 * steelReinforcement.ContinuousSteelPositionFromCenter) + circularSectionRadius;
                    break;
                // Any other distribution also leaves the extreme starting values in place.
                default:
                    break;
            }
           
            return new MaterialStressTopBottomSet()
            {
                Top = alphaE*GetStressFromDiagramLine(diagramLine, maxPosition),
                Bottom = alphaE * GetStressFromDiagramLine(diagramLine, minPosition),
            };
        }
        /// <summary>
        /// Evaluates the stress line at a position given in metres and reads the result as
        /// megapascals.
        /// </summary>
        private Pressure GetStressFromDiagramLine(SlsStressDiagramLine diagramLine, Length positionFromBottomSection)
        {
            return Pressure.FromMegapascals(diagramLine.GetYFromX(positionFromBottomSection.Meters));
        }
    }

}
