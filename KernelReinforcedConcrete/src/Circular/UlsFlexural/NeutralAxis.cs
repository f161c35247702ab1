/*
 * Builds the neutral axis of the circular section from the applied resultant torsor as a line A·x
 * + B·y + C = 0, and classifies points by the side they lie on. The constructor picks one of eight
 * coefficient sets from which of N, Mx and My are zero, then negates all three coefficients when N
 * is negative. GetDistanceFromPoint gives the signed distance to the line. GetPointStatus compares
 * the signs of the load point and a target point to call the target compressed or in traction.
 */
using System;
using UnitsNet;
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.Results.Circular;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class NeutralAxis
    {
        internal CircularSection CircularSection { get; }
        internal IAppliedTorsor ResultantTorsor { get; }
        public EnumLineType LineType { get; internal set; }
        /// <summary>
        /// Coefficients of the line A·x + B·y + C = 0 with x and y in metres; all three are NaN
        /// when the torsor carries no load.
        /// </summary>
        public double A { get; internal set; }
        public double B { get; internal set; }
        public double C { get; internal set; }
        /// <summary>
        /// My/Mx for the inclined cases, 0 for horizontal, positive infinity for vertical; centered
        /// compression and no load also set 0.
        /// </summary>
        public double Slope { get; internal set; }
        /// <summary>
        /// Signed distance, so points on opposite sides of the line get opposite signs. Example: A
        /// = 0, B = 2, C = 1 and a point at y = 0.5 m give (0 + 1 + 1) / 2 = 1 m.
        /// </summary>
        public Length GetDistanceFromPoint(Point2D point)
        {
            // Zero N, Mx and My leave the coefficients as NaN: no point lies at a distance from a
            // line that does not exist, and zero is returned (a UnitsNet quantity holds no NaN).
            if (double.IsNaN(A) || double.IsNaN(B))
            {
                return Length.Zero;
            }

            // Zero A and B (centered compression) divide C by zero: the infinite distance is held
            // as the largest length of its sign (a UnitsNet quantity holds no infinity).
            return Length.FromMeters(Math.Clamp((A * point.X.Meters + B * point.Y.Meters + C) / Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2)), -double.MaxValue, double.MaxValue));
        }
        /// <summary>
        /// For N ≥ 0 the side of the line holding the load point is compressed; for N &lt; 0 the
        /// two labels swap, so that side is in traction.
        /// </summary>
        public EnumStressStatus GetPointStatus(Point2D targetPoint)
        {
            EnumStressStatus compressionStatus;
            EnumStressStatus tractionStatus;

            if (ResultantTorsor.N.Meganewtons >= 0)
            {
                compressionStatus = EnumStressStatus.Compression;
                tractionStatus = EnumStressStatus.Traction;
            }
            else
            {
                compressionStatus = EnumStressStatus.Traction;
                tractionStatus = EnumStressStatus.Compression;
            }

            // Both distances are measured to the same line, so only their signs matter below.
            Length distanceResultant = GetDistanceFromPoint(ResultantTorsor.PointLoad);
            Length distanceTargetPoint = GetDistanceFromPoint(targetPoint);

            // With no load at all both distances are zero, so every point gets tractionStatus,
            // which is Traction because N = 0 takes the first branch above.
            if (distanceResultant.Meters == 0) // Se Nd está no ponto central
            {
                if (distanceTargetPoint.Meters > 0) // Então se o ponto analisado está à direta da linha neutra
                {
                    return compressionStatus; // O ponto analisado estará comprimido
                }
                else // Caso contrário o ponto analisado estará à esquerda da linha neutra.
                {
                    return tractionStatus; // O ponto analisado estará tracionado
                }
            }

            // A target on the line gives a zero product and falls through to the traction label.
            if (distanceResultant.Meters * distanceTargetPoint.Meters > 0) // Se ambos forem positivos ou negativos
            {
                return compressionStatus; // O ponto analisado estará comprimido
            }

            return tractionStatus;
        }
        /// <summary>
        /// The eight branches cover every zero/non-zero combination of N, Mx and My, so exactly one
        /// sets the coefficients. The tests compare with zero exactly, so even a tiny moment counts
        /// as non-zero.
        /// </summary>
        public NeutralAxis(IAppliedTorsor resultantTorsor, CircularSection circularSection)
        {
            CircularSection = circularSection;
            ResultantTorsor = resultantTorsor;
            GetNeutralAxisLineTypeFromFlexionMode(resultantTorsor.FlexionMode);

            if (resultantTorsor.N.Meganewtons != 0 && resultantTorsor.Mx.MeganewtonMeters != 0 && resultantTorsor.My.MeganewtonMeters != 0)
            {
                // Caso 2.4.1.4
                GetResultsForInclinedNeutralAxis();
            }
            else if (resultantTorsor.N.Meganewtons != 0 && resultantTorsor.Mx.MeganewtonMeters != 0 && resultantTorsor.My.MeganewtonMeters==0)
            {
                // Caso 2.4.1.6
                GetResultsForHorizontalNeutralAxis();
               
            }
            else if (resultantTorsor.N.Meganewtons != 0 && resultantTorsor.Mx.MeganewtonMeters == 0 && resultantTorsor.My.MeganewtonMeters !=0)
            {
                // Caso 2.4.1.5
                GetResultsForVerticalNeutralAxis();
            }
            else if (resultantTorsor.N.Meganewtons != 0 && resultantTorsor.Mx.MeganewtonMeters == 0 && resultantTorsor.My.MeganewtonMeters == 0)
            {
                // Caso 2.4.1.1
                GetResultsForCenteredCompressionNeutralAxis();
                
            }
            else if (resultantTorsor.N.Meganewtons == 0 && resultantTorsor.Mx.MeganewtonMeters != 0 && resultantTorsor.My.MeganewtonMeters != 0)
            {
                // Caso 2.4.1.3
                GetResultsForCenteredInclinedNeutralAxis();
                
            }
            else if (resultantTorsor.N.Meganewtons == 0 && resultantTorsor.Mx.MeganewtonMeters != 0 && resultantTorsor.My.MeganewtonMeters == 0)
            {
                // Caso 2.4.1.2.6
                GetResultsForCenteredHorizontalNeutralAxis();
            }
            else if (resultantTorsor.N.Meganewtons == 0 && resultantTorsor.Mx.MeganewtonMeters == 0 && resultantTorsor.My.MeganewtonMeters != 0)
            {
                // Caso 2.4.1.2.5
                GetResultsForCenteredVerticalNeutralAxis();

            }
            else if (resultantTorsor.N.Meganewtons == 0 && resultantTorsor.Mx.MeganewtonMeters == 0 && resultantTorsor.My.MeganewtonMeters == 0) 
            {
                GetResultsForNoneNeutralAxis();
            }


            // Negating A, B and C keeps the same line but flips the sign of every distance; NaN
            // coefficients stay NaN.
            if (ResultantTorsor.N.Meganewtons < 0)
            {
                A *= -1;
                B *= -1;
                C *= -1;
            }
        }
        /// <summary>
        /// Maps each flexion mode to the line type of the matching case; any value not listed gives
        /// None.
        /// </summary>
        private EnumLineType GetNeutralAxisLineTypeFromFlexionMode(EnumFlexionMode flexionMode)
        {
            switch (flexionMode)
            {
                case EnumFlexionMode.CompoundBiaxialFlexion:
                    return EnumLineType.Inclined;
                case EnumFlexionMode.CompoundFlexionAboutX:
                    return EnumLineType.Horizontal;
                case EnumFlexionMode.CompoundFlexionAboutY:
                    return EnumLineType.Vertical;
                case EnumFlexionMode.None:
                    return EnumLineType.None;
                case EnumFlexionMode.SimpleBiaxialFlexion:
                    return EnumLineType.InclinedCentered;
                case EnumFlexionMode.SimpleFlexionAboutX:
                    return EnumLineType.HorizontalCentered;
                case EnumFlexionMode.SimpleFlexionAboutY:
                    return EnumLineType.VerticalCentered;
                default:
                    return EnumLineType.None;
            }
        }
        /// <summary>
        /// Line xP·x/i² + yP·y/i² + 1 = 0 from load point P and gyration radius i. The load point
        /// gives (xP² + yP²)/i² + 1 &gt; 0, the same sign as the centre, so the axis lies beyond
        /// the centre from P. Example: i = 0.1 m and P at (0, 0.05 m) give B = 5, so the axis is y
        /// = −0.2 m.
        /// </summary>
        private void GetResultsForInclinedNeutralAxis()
        {
            LineType = EnumLineType.Inclined;
            A = ResultantTorsor.PointLoad.X.Meters / Math.Pow(CircularSection.GirationRadius.Meters, 2);
            B = ResultantTorsor.PointLoad.Y.Meters / Math.Pow(CircularSection.GirationRadius.Meters, 2);
            C = 1;
            Slope = ResultantTorsor.My / ResultantTorsor.Mx;
        }
        /// <summary>
        /// A is 0 whatever the load's x, leaving the horizontal line y = −i²/yP.
        /// </summary>
        private void GetResultsForHorizontalNeutralAxis()
        {
            LineType = EnumLineType.Horizontal;
            A = 0;
            B = ResultantTorsor.PointLoad.Y.Meters / Math.Pow(CircularSection.GirationRadius.Meters, 2);
            C = 1;
            Slope = 0;
        }
        /// <summary>
        /// Vertical line x = −i²/xP; Slope holds positive infinity as a double.
        /// </summary>
        private void GetResultsForVerticalNeutralAxis()
        {
            LineType = EnumLineType.Vertical;
            A = ResultantTorsor.PointLoad.X.Meters / Math.Pow(CircularSection.GirationRadius.Meters, 2);
            B = 0;
            C = 1;
            Slope = double.PositiveInfinity;
        }
        private void GetResultsForCenteredCompressionNeutralAxis()
        {
            // A and B are both zero, so every distance is the largest length of C's sign. Every
            // point then has the same status as the load.
            LineType = EnumLineType.None;
            A = 0;
            B = 0;
            C = 1;
            Slope = 0;
        }
        /// <summary>
        /// C = 0 puts the line through the section centre. Dividing A and B by the inertia changes
        /// neither the line nor any distance, because GetDistanceFromPoint divides by the length of
        /// (A, B).
        /// </summary>
        private void GetResultsForCenteredInclinedNeutralAxis()
        {
            LineType = EnumLineType.InclinedCentered;
            A = ResultantTorsor.My.MeganewtonMeters / CircularSection.Inertia.MetersToTheFourth;
            B = -ResultantTorsor.Mx.MeganewtonMeters / CircularSection.Inertia.MetersToTheFourth;
            C = 0;
            Slope = ResultantTorsor.My / ResultantTorsor.Mx;
        }
        /// <summary>
        /// The line −Mx·y/I = 0 is the x axis; the sign of Mx only decides which side has positive
        /// distances, y &lt; 0 when Mx &gt; 0.
        /// </summary>
        private void GetResultsForCenteredHorizontalNeutralAxis()
        {
            LineType = EnumLineType.HorizontalCentered;
            A = 0;
            B = -ResultantTorsor.Mx.MeganewtonMeters / CircularSection.Inertia.MetersToTheFourth; ;
            C = 0;
            Slope = 0;
        }
        /// <summary>
        /// The line is the y axis, with positive distances on the side of x whose sign matches My.
        /// </summary>
        private void GetResultsForCenteredVerticalNeutralAxis()
        {
            LineType = EnumLineType.VerticalCentered;
            A = ResultantTorsor.My.MeganewtonMeters / CircularSection.Inertia.MetersToTheFourth;
            B = 0;
            C = 0;
            Slope = double.PositiveInfinity;
        }
        private void GetResultsForNoneNeutralAxis()
        {
            LineType = EnumLineType.None;
            A = double.NaN;
            B = double.NaN;
            C = double.NaN;
            // A torsor with no load has no axis: its tangent lines are taken horizontal, as a UnitsNet length holds no NaN.
            Slope = 0;
        }
    }
}
