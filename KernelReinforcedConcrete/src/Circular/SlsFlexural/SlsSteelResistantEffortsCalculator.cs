/*
 * Computes the steel axial force and moment for a given linear stress line. It handles discrete
 * bars and continuous ring reinforcement and runs once in the constructor. Discrete bars take the
 * homogenised line stress at their depth below the tension-side tangent, multiplied by alphaE.
 * Their moments use the lever arm to the centred axis parallel to the neutral axis. Continuous
 * reinforcement delegates to a closed-form calculator with the ring radius and the line's slope
 * and centre-referenced intercept.
 */
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Results.Circular;
using System;
using UnitsNet;
using CCPARC =KernelReinforcedConcrete.Circular.Shared;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class SlsSteelResistantEffortsCalculator
    {
        /// <summary>
        /// All inputs must be assigned before GetResistantEfforts runs, because the constructor
        /// computes ResistantEfforts from them last.
        /// </summary>
        public SlsSteelResistantEffortsCalculator(CircularSection circularSection, KernelReinforcedConcrete.Circular.UlsFlexural.NeutralAxis neutralAxis, Line centeredAxisParallelToNeutralAxis,
            SlsStressDiagramLine slsStressDiagramLine, CCPARC.ICircularSteelReinforcementDescription steelReinforcement, double alphaE, bool isInversed)
        {
            CircularSection = circularSection;
            NeutralAxis = neutralAxis;
            CenteredAxisParallelToNeutralAxis = centeredAxisParallelToNeutralAxis;
            SlsStressDiagramLine = slsStressDiagramLine;
            SteelReinforcement = steelReinforcement;
            AlphaE = alphaE;
            IsInversed = isInversed;
            ResistantEfforts = GetResistantEfforts();
        }

        private CircularSection CircularSection { get;  }

        public KernelReinforcedConcrete.Circular.UlsFlexural.NeutralAxis NeutralAxis { get; set; }

        public Line CenteredAxisParallelToNeutralAxis { get; set; }

        private SlsStressDiagramLine SlsStressDiagramLine { get;  }

        private CCPARC.ICircularSteelReinforcementDescription SteelReinforcement { get; }

        public double AlphaE { get; }

        public MaterialResistantEfforts ResistantEfforts { get; }

        public bool IsInversed { get; }

        private MaterialResistantEfforts GetResistantEfforts()
        {
            var N = Force.Zero;
            var M = Torque.Zero;
            var tangentParallelAxisToNeutralAxis = SlsStressDiagramLine.TangentParallelAxisToNeutralAxis;
            var centeredParallelAxisToNeutralAxis = CenteredAxisParallelToNeutralAxis;
            switch (SteelReinforcement.SteelReinforcementDistribution)
            {
                case CCPARC.EnumCircularSteelReinforcementDistribution.Discrete:
                    // AvailableSectionRatio is indexed in step with PositionedBars, so it needs at
                    // least one entry per bar.
                    for (var i = 0; i < SteelReinforcement.PositionedBars.Count; i++)
                    {
                        var currentBar = SteelReinforcement.PositionedBars[i];
                        // Bar depth is measured from the tangent line carried by the stress
                        // diagram line, which is the reference from which the diagram's abscissa
                        // runs.
                        var currentBarDistance = Length.FromMeters(tangentParallelAxisToNeutralAxis.GetDistanceFromPoint(currentBar.X.Meters, currentBar.Y.Meters, true));                        
                        // The stress line is homogenised to concrete, so alphaE converts it to
                        // steel stress. Example: -2 MPa on the line with alphaE 15 gives -30 MPa
                        // in the bar.
                        var barStress = Pressure.FromMegapascals(AlphaE * SlsStressDiagramLine.GetYFromX(currentBarDistance.Meters));
                        // The nominal bar section is scaled by its available ratio. Example: ratio
                        // 1 on a 20 mm bar gives about 314 mm².
                        var barArea = SteelReinforcement.AvailableSectionRatio[i] * currentBar.BarType.NominalSection;
                        var barN = barStress * barArea;                        
                        var distanceFromPointForResistantBendingCalculation = GetDistanceFromPointForResistantBendingCalculation(currentBar.X.Meters, currentBar.Y.Meters, centeredParallelAxisToNeutralAxis);
                        // Each bar's moment is its force times its lever arm from the centred
                        // parallel axis, not from the tangent.
                        var barM = barN * distanceFromPointForResistantBendingCalculation;
                        N += barN;
                        M += barM;
                    }
                    break;
                case CCPARC.EnumCircularSteelReinforcementDistribution.Continuous:
                    var continuousReinforcementResistantEffortsCalculator = new CCPARC.CircularContinuousSteelReinforcementEffortsSlsCalculator();
                    // Radius of the steel ring: the section radius reduced by the steel's distance
                    // from the edge.
                    var R1 = CircularSection.Radius - SteelReinforcement.ContinuousSteelPositionFromSectionEdge;
                    var linearDensity = SteelReinforcement.ContinuousSteelLinearDensity;
                    // The half-circle bounds 0 and π are passed with the centre-referenced line
                    // coefficients, and the integration over the ring is done by the
                    // continuous-steel calculator.
                    var phi1 = Angle.FromRadians(0.0);
                    var phi2 = Angle.FromRadians(Math.PI);
                    var a =  SlsStressDiagramLine.Slope;
                    var b =  SlsStressDiagramLine.OrdinateAtOriginFromCenter;   
                    N = continuousReinforcementResistantEffortsCalculator.NsTriangularStressBlock(R1,linearDensity,AlphaE,a,b,phi1,phi2);
                    M = continuousReinforcementResistantEffortsCalculator.MsTriangularStressBlock(R1, linearDensity, AlphaE, a, b, phi1, phi2);
                    break;
            }            
            return new MaterialResistantEfforts{N = N,M = M};
        }

        private Length GetDistanceFromPointForResistantBendingCalculation(double barX, double barY, Line parallelCenteredNeutralAxis)
        {
            var barDistanceFromPointOnAxis = Length.FromMeters(parallelCenteredNeutralAxis.GetDistanceFromPoint(barX, barY, false));
            return barDistanceFromPointOnAxis;
        }

    }
}
