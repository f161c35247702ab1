/*
 * One applied load case on a circular section: axial force, two moments, optional shears, a
 * flexion mode and the IsInversed and IsReverse flags. The full constructors also store
 * RatioMyOnMx once. Mres, Vres and PointLoad are worked out on every read, so they follow later
 * changes to the loads while RatioMyOnMx does not.
 */
using System;
using UnitsNet;
namespace ScageBusinessLibrary.Results.Circular
    {
    public class AppliedTorsor : IAppliedTorsor
        {
        /// <summary>
        /// Parameterless instances start with zero loads (UnitsNet refuses NaN); Vx, Vy and FlexionMode
        /// keep their defaults.
        /// </summary>
        public AppliedTorsor()
            {
            N = Force.FromKilonewtons( 0 );
            Mx = Torque.FromKilonewtonMeters( 0 );
            My = Torque.FromKilonewtonMeters( 0 );
            }

        public AppliedTorsor( Force n , Torque mx , Torque my , Force vx , Force vy , EnumFlexionMode flexionMode , bool isInversed = false , bool isOpposite = false )
            {
            N = n;
            Mx = mx;
            My = my;
            FlexionMode = flexionMode;
            // My over Mx; for example, My 30 and Mx 40 kN·m give 0.75.
            RatioMyOnMx = GetMomentsRatio( my , mx );
            IsInversed = isInversed;
            // The isOpposite parameter feeds IsReverse; the other constructor names the same
            // parameter isReverse.
            IsReverse = isOpposite;
            Vx = vx;
            Vy = vy;
            }

        private double GetMomentsRatio( Torque m1 , Torque m2 )
            {
            // Only an exact zero (in any unit) is caught; a tiny nonzero m2 still gives a very large ratio.
            if ( m2.NewtonMeters == 0 )
                return 0;
            return m1 / m2;
            }

        /// <summary>
        /// Same as the constructor above but with both shears set to zero.
        /// </summary>
        public AppliedTorsor( Force n , Torque mx , Torque my , EnumFlexionMode flexionMode , bool isInversed = false , bool isReverse = false )
            {
            N = n;
            Mx = mx;
            My = my;
            FlexionMode = flexionMode;
            RatioMyOnMx = GetMomentsRatio( my , mx );
            IsInversed = isInversed;
            IsReverse = isReverse;
            Vx = Force.FromMeganewtons( 0 );
            Vy = Force.FromMeganewtons( 0 );
            }

        public bool IsReverse { get; set; }

        public Force N { get; set; }

        public Torque Mx { get; set; }

        public Torque My { get; set; }

        public Torque Mres => GetResultantBending();

        public EnumFlexionMode FlexionMode { get; }

        /// <summary>
        /// Not recomputed when Mx or My change later; the parameterless constructor leaves it at 0.
        /// </summary>
        public double RatioMyOnMx { get; set; }

        /// <summary>
        /// Magnitude of (Mx, My) with the signs lost; for example, 30 and 40 kN·m give 50 kN·m.
        /// </summary>
        private Torque GetResultantBending()
            {
            return Torque.FromKilonewtonMeters(
                Math.Sqrt(
                    Math.Pow(
                        Mx.KilonewtonMeters , 2 ) + Math.Pow(
                        My.KilonewtonMeters , 2 ) ) );
            }

        public bool IsInversed { get; set; }

        public Torque MresWithSign { get; set; }

        public Force Vx { get; set; }

        public Force Vy { get; set; }

        public Force Vres => GetResultantShearForce();

        /// <summary>
        /// Magnitude of (Vx, Vy); for example, 3 and 4 kN give 5 kN.
        /// </summary>
        private Force GetResultantShearForce()
            {
            return Force.FromKilonewtons(
                Math.Sqrt(
                    Math.Pow(
                        Vx.Kilonewtons , 2 ) + Math.Pow(
                        Vy.Kilonewtons , 2 ) ) );
            }

        public Point2D PointLoad => GetPointLoad();

        /// <summary>
        /// Eccentricity of N, with x = My / N and y = -Mx / N, since torque over force is a length.
        /// For example, N 1000 kN, My 200 kN·m and Mx 100 kN·m give x 0.2 m and y -0.1 m. An N of
        /// exactly zero returns the origin instead.
        /// </summary>
        private Point2D GetPointLoad()
            {
            (Length x, Length y) pointCoordinates;

            if ( N.Value != 0 )
                {
                pointCoordinates.x = My / N;
                pointCoordinates.y = -Mx / N;
                }
            else
                {
                pointCoordinates.x = Length.Zero;
                pointCoordinates.y = Length.Zero;
                }

            return new Point2D( pointCoordinates.x , pointCoordinates.y );
            }
        }
    }
