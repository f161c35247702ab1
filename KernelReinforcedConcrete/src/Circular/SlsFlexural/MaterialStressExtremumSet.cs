/*
 * Stores a material's minimum and maximum stress and derives whichever has the larger magnitude,
 * together with its absolute value. Example: minimum -12 MPa and maximum 8 MPa give Extremum -12
 * and ExtremumAbsoluteValue 12. Equal magnitudes give the maximum.
 */
using System;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class MaterialStressExtremumSet
    {
        public MaterialStressExtremumSet(Pressure minimum, Pressure maximum)
        {
            // Both bounds must be assigned before GetExtremum runs, because it compares the
            // properties rather than its arguments.
            Maximum = maximum;
            Minimum = minimum;
            Extremum = GetExtremum(Minimum, Maximum);
            ExtremumAbsoluteValue = GetExtremumAbsoluteValue(Extremum);
        }        

        public Pressure Maximum { get; }

        public Pressure Minimum { get; }

        public Pressure Extremum { get; }

        public Pressure ExtremumAbsoluteValue { get; }

        private Pressure GetExtremum(Pressure minimum, Pressure maximum)
        {
            return Math.Abs(Minimum.Megapascals) > Math.Abs(Maximum.Megapascals) ? minimum : maximum;
        }

        private Pressure GetExtremumAbsoluteValue(Pressure extremum)
        {
            return Pressure.FromMegapascals(Math.Abs(extremum.Megapascals));
        }
    }
}
