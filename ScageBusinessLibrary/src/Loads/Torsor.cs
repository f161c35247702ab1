/*
 * A serializable load torsor holding axial force, shear and positive and negative moments, plus
 * Pos/Neg bounds for N and V. The public constructor zeroes the four core values through Clear and
 * FillWith, and IsEmpty tests those same four. An untouched torsor therefore reads as empty, and
 * the interpolation helpers treat it as a gap to fill.
 */
using System;
using UnitsNet;
namespace ScageBusinessLibrary.Loads
    {
    [Serializable]
    public class Torsor : ITorsor
        {
        /// <summary>
        /// Starts all zero (UnitsNet refuses NaN).
        /// </summary>
        public Torsor() => Clear();

        /// <summary>
        /// Copies all eight values; GetClone relies on it so that the clone is a separate object.
        /// </summary>
        private Torsor( ITorsor loads )
            {
            N = loads.N;
            V = loads.V;
            MPos = loads.MPos;
            MNeg = loads.MNeg;
            VPos = loads.VPos;
            VNeg = loads.VNeg;
            NPos = loads.NPos;
            NNeg = loads.NNeg;
            }

        public Force N { get; set; }

        public Torque MPos { get; set; }

        public Torque MNeg { get; set; }

        public Force V { get; set; }

        public Force VPos { get; set; }

        public Force VNeg { get; set; }

        public Force NPos { get; set; }

        public Force NNeg { get; set; }

        /// <summary>Check if all numbers are zero, as Clear leaves them (UnitsNet refuses NaN) </summary>
        public bool IsEmpty => N.Value == 0 && MPos.Value == 0 && MNeg.Value == 0 && V.Value == 0;

        public void Clear()
            {
            FillWith( 0 );
            }

        /// <summary>
        /// Sets only N, V and both moments. The Pos/Neg bounds are left as they were, so a new
        /// Torsor keeps their struct defaults.
        /// </summary>
        public void FillWith( double v )
            {
            N = Force.FromKilonewtons( v );
            V = Force.FromKilonewtons( v );
            MPos = Torque.FromKilonewtonMeters( v );
            MNeg = Torque.FromKilonewtonMeters( v );
            }

        /// <summary>
        /// Scales all eight values, including the bounds that FillWith and IsEmpty ignore. A
        /// multiplicator of 0 makes the torsor empty.
        /// </summary>
        public void Multiply( double multiplicator )
            {
            N *= multiplicator;
            NNeg *= multiplicator;
            NPos *= multiplicator;
            V *= multiplicator;
            VPos *= multiplicator;
            VNeg *= multiplicator;
            MPos *= multiplicator;
            MNeg *= multiplicator;
            }

        public ITorsor GetClone() => new Torsor( this );
        }
    }
