/*
 * Solves one equilibrium pass for a linear stress diagram σ(z) = b + k·z, with z measured up from
 * the bottom fibre. From the previous b and k it fixes the compressed zone x1..x2, where concrete
 * counts only where stress is positive. It adds that rectangle's area and moments to the steel
 * terms and solves the 2×2 system for new b and k.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Shared;
using System;
using UnitsNet;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural
{
    public class RectangularCompoundBendingSlsEquilibriumService : IRectangularCompoundBendingSlsEquilibriumService
    {
    public Length CompressedHeight { get; private set; }
        private Area _sa;
        private readonly double _ma, _ia;
        private readonly IRectangularSectionGeometry _rectangularSection;
        private readonly Pressure _concreteBottomStress;
        private readonly double _slopeStressDiagram;
        private readonly Force _axialLoad;
        private readonly Torque _bendingMoment;

        public RectangularCompoundBendingSlsEquilibriumService(Area sa, double ma, double ia,
            IRectangularSectionGeometry rectangularSection, Pressure concreteBottomStress, double slopeStressDiagram, Force n, Torque m)
        {
            _sa = sa;
            _ma = ma;
            _ia = ia;
            _rectangularSection = rectangularSection;
            _concreteBottomStress = concreteBottomStress;
            _slopeStressDiagram = slopeStressDiagram;
            _axialLoad = n;
            _bendingMoment = m;
        }

        public ICompoundBendingSlsEquilibriumResults GetSlsEquilibrium()
        {

            // By default the whole thickness counts as compressed concrete.
            Length x1 = Length.Zero;
            Length x2 = _rectangularSection.Thickness;
            if (Math.Abs(_slopeStressDiagram) < Constants.ToleranceDouble)
            {
                if (_concreteBottomStress.Megapascals < 0)
                {
                    // A flat diagram with negative stress leaves no compressed concrete, so the
                    // zone height becomes zero.
                    x2 = Length.Zero;
                }
            }
            else if (_slopeStressDiagram > 0)
            {
                // With k > 0 stress rises upward, so the zone runs from the zero crossing up to
                // the top.
                x1 = GetXValue();
            }
            else
            {
                // With k < 0 the zone runs from the bottom up to the zero crossing.
                x2 = GetXValue();
            }

            CompressedHeight = x2 - x1;
            // Area, first moment and second moment of the compressed rectangle are all taken about
            // the bottom fibre, matching the steel terms.
            Area sb = Sb(_rectangularSection.Width, CompressedHeight);
            double mb = Mb(_rectangularSection.Width, x1, x2);
            double ib = Ib(_rectangularSection.Width, x1, x2);

            Area sr = _sa + sb;
            double mr = _ma + mb;
            double ir = ib + _ia;

            var aux = ir * sr.SquareMeters - Math.Pow(mr, 2);

            // Closed-form solution (linear stress diagram):
            // | sr  mr | |b|   | N |
            // | mr  ir | |k| = | M |
            // Determinant: D = sr*ir - mr^2
            // b = (ir*N - mr*M)/D
            var concreteBottomStress = Pressure.FromMegapascals((ir * _axialLoad.Meganewtons - mr * _bendingMoment.MeganewtonMeters) / aux);
            // k = (sr·M − mr·N)/D, the second unknown of the system above, in MPa/m.
            var diagramSlope = (-mr * _axialLoad.Meganewtons + sr.SquareMeters * _bendingMoment.MeganewtonMeters) / aux;
            return new CompoundBendingSlsEquilibriumResults(concreteBottomStress, diagramSlope, x1, x2, sr.SquareMeters, mr, ir);
        }

        private Area Sb(Length width, Length height)
        {
            return width * height;
        }

        private double Mb(Length width, Length x1, Length x2)
        {
            return width.Meters / 2 * (Math.Pow(x2.Meters, 2) - Math.Pow(x1.Meters, 2));
        }

        private double Ib(Length width, Length x1, Length x2)
        {
            return width.Meters / 3 * (Math.Pow(x2.Meters, 3) - Math.Pow(x1.Meters, 3));
        }

        private Length GetXValue()
        {
            // The zero crossing −b/k is clamped to [0, h]. For example, b = -2 and k = 10 with h =
            // 0.3 give 0.2 m, while b = 5 and k = 10 give -0.5, which is clamped to 0.
            return Length.FromMeters(Math.Max(0, Math.Min(-_concreteBottomStress.Megapascals / _slopeStressDiagram, _rectangularSection.Thickness.Meters)));
        }
    }
}
