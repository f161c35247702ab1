using UnitsNet;
namespace ScageBusinessLibrary.Loads
    {
    /// <summary>
    /// Circular load set: N, moments about x and y split into positive and negative bounds, and
    /// shears.
    /// </summary>
    public class CircularTorsor : ICircularTorsor
        {
        /// <summary>
        /// New torsors are all zero (UnitsNet refuses NaN).
        /// </summary>
        public CircularTorsor() => Clear();

        /// <summary>
        /// Copy constructor used by GetClone; UnitsNet quantities are value types, so the copy
        /// shares nothing.
        /// </summary>
        private CircularTorsor( ICircularTorsor load )
            {
            N = load.N;
            NPos = load.NPos;
            NNeg = load.NNeg;
            MxPos = load.MxPos;
            MxNeg = load.MxNeg;
            MyPos = load.MyPos;
            MyNeg = load.MyNeg;

            Vx = load.Vx;
            VxPos = load.VxPos;
            VxNeg = load.VxNeg;
            Vy = load.Vy;
            VyPos = load.VyPos;
            VyNeg = load.VyNeg;
            }

        /// <summary>Load N is in [kN]</summary>
        public Force N { get; set; }

        /// <summary>Load N is in [kN]</summary>
        public Force NPos { get; set; }

        /// <summary>Load N is in [kN]</summary>
        public Force NNeg { get; set; }

        /// <summary>
        /// Picks a moment sign quadrant from the bounds: a strictly nonzero pair is checked first,
        /// then the cases where one axis is zero.
        /// </summary>
        public EnumCombinationMxMy CombinationMxMy
            {
            get
                {
                if ( MxPos.MeganewtonMeters > 0 &&
                     MyPos.MeganewtonMeters > 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyPos;
                    }
                if ( MxPos.MeganewtonMeters > 0 &&
                     MyNeg.MeganewtonMeters < 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyNeg;
                    }

                if ( MxNeg.MeganewtonMeters < 0 &&
                     MyPos.MeganewtonMeters > 0 )
                    {
                    return EnumCombinationMxMy.MxNegMyPos;
                    }

                if ( MxNeg.MeganewtonMeters < 0 &&
                     MyNeg.MeganewtonMeters < 0 )
                    {
                    return EnumCombinationMxMy.MxNegMyNeg;
                    }

                // With one axis at zero the branches below mostly map to a MxPos quadrant; MyNeg
                // at zero with MxPos > 0 gives MxPosMyPos, and MyNeg at zero with MxNeg < 0 gives
                // MxNegMyPos.
                if ( MxPos.MeganewtonMeters == 0 && MyPos.MeganewtonMeters > 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyPos;
                    }
                else if ( MxPos.MeganewtonMeters == 0 && MyNeg.MeganewtonMeters < 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyNeg;
                    }
                else if ( MxNeg.MeganewtonMeters == 0 && MyPos.MeganewtonMeters > 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyPos;
                    }
                else if ( MxNeg.MeganewtonMeters == 0 && MyNeg.MeganewtonMeters < 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyNeg;
                    }
                else if ( MxPos.MeganewtonMeters > 0 && MyPos.MeganewtonMeters == 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyPos;
                    }
                else if ( MxPos.MeganewtonMeters > 0 && MyNeg.MeganewtonMeters == 0 )
                    {
                    return EnumCombinationMxMy.MxPosMyPos;
                    }
                else if ( MxNeg.MeganewtonMeters < 0 && MyPos.MeganewtonMeters == 0 )
                    {
                    return EnumCombinationMxMy.MxNegMyPos;
                    }
                else if ( MxNeg.MeganewtonMeters < 0 && MyNeg.MeganewtonMeters == 0 )
                    {
                    return EnumCombinationMxMy.MxNegMyPos;
                    }

                // All zero or NaN bounds fall through to MxPosMyPos, since NaN comparisons are
                // false.
                return EnumCombinationMxMy.MxPosMyPos;
                }
            }

        /// <summary>Load M is in [kN*m]</summary>
        public Torque MxPos { get; set; }

        /// <summary>Load M is in [kN*m]</summary>
        public Torque MxNeg { get; set; }

        /// <summary>Load M is in [kN*m]</summary>
        public Torque MyPos { get; set; }

        /// <summary>Load M is in [kN*m]</summary>
        public Torque MyNeg { get; set; }

        /// <summary>
        /// Adds the positive and negative bounds on each axis before taking the magnitude. Example:
        /// MxPos 30, MxNeg -10, MyPos 15, MyNeg 0 give sqrt(20² + 15²) = 25 kN·m. Any NaN bound
        /// makes the result NaN.
        /// </summary>
        public Torque Mres => Torque.FromKilonewtonMeters(
            System.Math.Sqrt( System.Math.Pow( ( MxPos + MxNeg ).KilonewtonMeters , 2 ) + System.Math.Pow( ( MyPos + MyNeg ).KilonewtonMeters , 2 ) ) );

        /// <summary>Load V is in [kN]</summary>
        public Force Vx { get; set; }

        /// <summary>Load V is in [kN]</summary>
        public Force VxPos { get; set; }

        /// <summary>Load V is in [kN]</summary>
        public Force VxNeg { get; set; }

        /// <summary>Load V is in [kN]</summary>
        public Force Vy { get; set; }

        /// <summary>Load V is in [kN]</summary>
        public Force VyPos { get; set; }

        /// <summary>Load V is in [kN]</summary>
        public Force VyNeg { get; set; }

        /// <summary>
        /// Empty means every core value is zero, as Clear leaves it (UnitsNet refuses NaN); the Pos/Neg
        /// bounds of N, Vx and Vy are not checked, and one non-zero value makes the torsor non-empty.
        /// </summary>
        public bool IsEmpty => N.Value == 0 && Vx.Value == 0 && Vy.Value == 0 && MxPos.Value == 0
                               && MxNeg.Value == 0 && MyPos.Value == 0 && MyNeg.Value == 0;

        public void Clear()
            {
            FillWith( 0 );
            }

        /// <summary>
        /// Sets only N, Vx, Vy and the four moment bounds; NPos, NNeg and the shear bounds keep
        /// their previous values.
        /// </summary>
        public void FillWith( double v )
            {
            N = Force.FromKilonewtons( v );
            Vx = Force.FromKilonewtons( v );
            Vy = Force.FromKilonewtons( v );
            MxPos = Torque.FromKilonewtonMeters( v );
            MxNeg = Torque.FromKilonewtonMeters( v );
            MyPos = Torque.FromKilonewtonMeters( v );
            MyNeg = Torque.FromKilonewtonMeters( v );
            }

        public ICircularTorsor GetClone() => new CircularTorsor( this );
        }
    }
