/*
 * Finds the neutral-axis angle of a serviceability stress diagram by fixed-point iteration, then
 * builds the resulting diagram. Each pass passes the previous angle and compressed side to
 * SlsStressDiagramCalculator and takes the angle it returns as the next guess. It stops when two
 * successive angles differ by less than the accuracy, or when the iteration cap is reached. The
 * final line is handed to SlsStressDiagram, which computes stresses and efforts.
 */
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.Results.Circular;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class SlsAngleIterator
    {
        private int MaxIterations = ConstantValues.MaxIterations;
        private double AngleAccuracyRadians = ConstantValues.AngleAccuracyRadians;

        public SlsAngleIterator(SlsStressDiagramInput slsStressDiagramInput)
        {
            SlsStressDiagramInput = slsStressDiagramInput;
        }
        private SlsStressDiagramInput SlsStressDiagramInput { get; }
        /// <summary>
        /// Angle produced by the latest pass. The first pass of each call overwrites it before it
        /// is read, so nothing carries over between calls.
        /// </summary>
        private Angle CurrentAngle { get; set; }

       
        public SlsStressDiagram GetSlsStressDiagram(int index, bool isInversed, IAppliedTorsor resultantTorsor, Line tangentParallelAxisToNeutralAxis, Line oppositeTangentParallelAxisToNeutralAxis, Line centeredAxisParallelToNeutralAxis, double phiInitialValueRadians = 0)
        {
            SlsStressDiagramCalculator slsStressDiagramCalculator = new SlsStressDiagramCalculator(SlsStressDiagramInput);
            int indexN;
            Angle currentPhi = Angle.FromRadians(phiInitialValueRadians);
            EnumTopBottom currentConcreteCompressedSide = EnumTopBottom.Top;
            // Placeholder only; it is returned unchanged if MaxIterations is zero and the loop
            // never runs.
            SlsStressDiagramLine slsStressDiagramLine = new SlsStressDiagramLine(0, 0);
            for (indexN = 0; indexN < MaxIterations; indexN++)
            {
                // The first pass uses the caller's starting angle and assumes the top is
                // compressed; later passes reuse the angle and compressed side found by the pass
                // before.
                if (indexN > 0)
                {
                    currentPhi = CurrentAngle;
                    currentConcreteCompressedSide = slsStressDiagramLine.ConcreteCompressedSide;
                }
                //1 : Creation de l'axe neutre
                slsStressDiagramLine = slsStressDiagramCalculator.GetSlsStressDiagramLine(currentPhi, currentConcreteCompressedSide, resultantTorsor, tangentParallelAxisToNeutralAxis, oppositeTangentParallelAxisToNeutralAxis);
                CurrentAngle = slsStressDiagramLine.PhiAtNeutralAxis;

                if (System.Math.Abs(CurrentAngle.Radians - currentPhi.Radians) < AngleAccuracyRadians)
                {
                    break;
                }
            }

            // NeededIterations counts passes: a break at indexN = 2 means three passes.
            SlsStressDiagram slsStressDiagram = new SlsStressDiagram() { Index = index, IsInversed = isInversed, SlsStressDiagramLine = slsStressDiagramLine, NeededIterations = indexN + 1, ResultantTorsor = resultantTorsor };

            slsStressDiagram.CalculateStressesAndEfforts(SlsStressDiagramInput.CircularSection, SlsStressDiagramInput.SteelReinforcement, SlsStressDiagramInput.AlphaE, centeredAxisParallelToNeutralAxis);

            return slsStressDiagram;
        }

      
    }
}
