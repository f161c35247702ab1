/*
 * Computes the concrete compression block of a circular section at ULS for a given strain diagram,
 * as an axial force and a moment about the centre. Points on the circle are polar: a level
 * measured from the centre and an angle from the top, with angle = acos(level/radius), so 0 is the
 * top fibre and π the bottom. Point1 is the top, Point2 the lower edge of the constant-stress
 * block at fcd, and Point3 the lower edge of the parabolic block. Each block's force and moment
 * are closed-form integrals over its angle range, and the parabolic stress is a quadratic in
 * cos(angle) whose coefficients K1..K3 come from the strain diagram.
 */
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using System;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class UlsStressConcreteService
    {
        /// <summary>
        /// Fcd is taken once for the given ULS situation, and every diagram this instance computes
        /// uses it.
        /// </summary>
        public UlsStressConcreteService(IConcreteDesign concreteDesign, CircularSection circularSection, EnumUlsSituation ulsSituation)
        {
            ConcreteDesign = concreteDesign;
            CircularSection = circularSection;
            ConcreteFcd = concreteDesign.GetFcd(ulsSituation);
        }

        private IConcreteDesign ConcreteDesign { get; }
        private CircularSection CircularSection { get; }
        private EnumUlsSituation UlsSituation { get; }
        private Pressure ConcreteFcd { get; }

        /// <summary>
        /// Order matters: the block flags decide how Point2 and Point3 are found, the points give
        /// the angle limits, and K1..K3 fix the parabolic stress; Nc and Mc are the sums of the
        /// rectangular and parabolic parts. K1..K3 use the top concrete strain even when a
        /// rectangular block sits above the parabola.
        /// </summary>
        public ConcreteStressDiagram GetConcreteStressDiagram(StrainDiagram strainDiagram)
        {
            bool isThereRectangularStressBlock = GetIsThereRectangularStressBlock(strainDiagram);
            bool isThereParabolicStressBlock = GetIsThereParabolicStressBlock(strainDiagram);

            PolarPoint point1 = GetPoint1();
            PolarPoint point2 = GetPoint2(strainDiagram, isThereRectangularStressBlock);
            PolarPoint point3 = GetPoint3(strainDiagram, isThereRectangularStressBlock);

            // Vertical extent of the parabolic block; it is zero in Region1, where both points are
            // at the top.
            Length parabolicBlockCompressedHeight = point2.Level - point3.Level;

            double strainTopOfParabolicBlock = strainDiagram.StrainTopConcrete;
            double K1 = GetK1(strainDiagram.CompressedHeight, CircularSection.Radius, strainTopOfParabolicBlock);
            double K2 = GetK2(strainDiagram.CompressedHeight, CircularSection.Radius, strainTopOfParabolicBlock);
            double K3 = GetK3(strainDiagram.CompressedHeight, CircularSection.Radius, strainTopOfParabolicBlock);

            Force Nc1 = GetNc1(isThereRectangularStressBlock, point2.Angle, ConcreteFcd);
            Torque Mc1 = GetMc1(isThereRectangularStressBlock, point2.Angle, ConcreteFcd);

            Force Nc2 = GetNc2(isThereParabolicStressBlock, point2.Angle, point3.Angle, ConcreteFcd, K1, K2, K3);
            Torque Mc2 = GetMc2(isThereParabolicStressBlock, point2.Angle, point3.Angle, ConcreteFcd, K1, K2, K3);

            Force Nc = Nc1 + Nc2;
            Torque Mc = Mc1 + Mc2;

            return new ConcreteStressDiagram
            {
                Index = strainDiagram.Index,
                IsInversed = strainDiagram.IsInversed,
                IsThereRectangularStressBlock = isThereRectangularStressBlock,
                IsThereParabolicStressBlock = isThereParabolicStressBlock,
                ParabolicBlockCompressedHeight = parabolicBlockCompressedHeight,
                StrainTopOfParabolicBlock = strainTopOfParabolicBlock,
                K1 = K1,
                K2 = K2,
                K3 = K3,
                Point1 = point1,
                Point2 = point2,
                Point3 = point3,
                Nc1 = Nc1,
                Mc1 = Mc1,
                Nc2 = Nc2,
                Mc2 = Mc2,
                Nc = Nc,
                Mc = Mc
            };
        }

        #region private section

        /// <summary>
        /// Nc1 is fcd times the area of the circular segment above Point2, because 2R²(a/2 −
        /// sin2a/4) is that segment's area for half-angle a. Example: R = 0.5 m, fcd = 20 MPa and
        /// Point2 at the centre (a = π/2) give an area of πR²/2 ≈ 0.3927 m² and Nc1 ≈ 7.854 MN.
        /// </summary>
        private Force GetNc1(bool isThereRectangularStressBlock, Angle point2Angle, Pressure concreteFcd)
        {
            Force Nc1 = Force.Zero;
            if (isThereRectangularStressBlock) Nc1 = 2 * concreteFcd * Area.FromSquareMeters(Math.Pow(CircularSection.Radius.Meters, 2)) * (Nc1Primitive(point2Angle) - Nc1Primitive(Angle.Zero));

            return Nc1;
        }
        /// <summary>
        /// Antiderivative of sin²(a); its value at Angle.Zero, subtracted in GetNc1, is zero.
        /// </summary>
        private double Nc1Primitive(Angle angle) => angle.Radians / 2 - Math.Sin(2 * angle.Radians) / 4;

        /// <summary>
        /// Moment about the centre of the uniform block: the segment's first moment,
        /// (2/3)R³sin³(a), times fcd in MPa, which gives MN·m. For R = 0.5 m, fcd = 20 MPa and a =
        /// π/2 this is (2/3)·0.125·20 ≈ 1.667 MN·m.
        /// </summary>
        private Torque GetMc1(bool isThereRectangularStressBlock, Angle point2Angle, Pressure concreteFcd)
        {
            Torque Mc1 = Torque.Zero;
            if (isThereRectangularStressBlock) Mc1 = Torque.FromMeganewtonMeters(2d / 3 * concreteFcd.Megapascals * Math.Pow(CircularSection.Radius.Meters, 3) * Math.Pow(Math.Sin(point2Angle.Radians), 3));
            return Mc1;
        }

        /// <summary>
        /// Integrates fcd·(K1 + K2·cos a + K3·cos²a) over strips of width 2R·sin a and height R·sin
        /// a da, from Point2's angle to Point3's angle. Point3 lies lower, so its angle is the
        /// upper limit; when the two angles coincide the result is zero.
        /// </summary>
        private Force GetNc2(bool isThereParabolicStressBlock, Angle point2Angle, Angle point3Angle, Pressure concreteFcd, double K1, double K2, double K3)
        {
            Force Nc2 = Force.Zero;
            if (isThereParabolicStressBlock) Nc2 = Force.FromMeganewtons(2 * concreteFcd.Megapascals * Math.Pow(CircularSection.Radius.Meters, 2) * (Nc2Primitive(point3Angle, K1, K2, K3) - Nc2Primitive(point2Angle, K1, K2, K3)));
            return Nc2;
        }
        /// <summary>
        /// Sum of the antiderivatives of sin²a, sin²a·cos a and sin²a·cos²a, weighted by K1, K2 and
        /// K3.
        /// </summary>
        private double Nc2Primitive(Angle angle, double K1, double K2, double K3)
        {
            double VK1 = (angle.Radians / 2 - Math.Sin(2 * angle.Radians) / 4) * K1;
            double VK2 = Math.Pow(Math.Sin(angle.Radians), 3) / 3 * K2;
            double VK3 = (angle.Radians / 8 - Math.Sin(4 * angle.Radians) / 32) * K3;

            return VK1 + VK2 + VK3;
        }

        /// <summary>
        /// Same integral as GetNc2 with the extra lever arm R·cos a, so each term gains one power
        /// of cos and R is cubed.
        /// </summary>
        private Torque GetMc2(bool isThereParabolicStressBlock, Angle point2Angle, Angle point3Angle, Pressure concreteFcd, double k1, double k2, double k3)
        {
            Torque Mc2 = Torque.Zero;
            if (isThereParabolicStressBlock) Mc2 = Torque.FromMeganewtonMeters(2 * concreteFcd.Megapascals * Math.Pow(CircularSection.Radius.Meters, 3) * (Mc2Primitive(point3Angle, k1, k2, k3) - Mc2Primitive(point2Angle, k1, k2, k3)));
            return Mc2;
        }
        /// <summary>
        /// Antiderivatives of sin²a·cos a, sin²a·cos²a and sin²a·cos³a; the last uses sin²a·cos³a =
        /// (sin²a − sin⁴a)·cos a.
        /// </summary>
        private double Mc2Primitive(Angle angle, double k1, double k2, double k3)
        {
            double VK1 = Math.Pow(Math.Sin(angle.Radians), 3) / 3 * k1;
            double VK2 = (angle.Radians / 8 - Math.Sin(4 * angle.Radians) / 32) * k2;
            double VK3 = (Math.Pow(Math.Sin(angle.Radians), 3) / 3 - Math.Pow(Math.Sin(angle.Radians), 5) / 5) * k3;
            return VK1 + VK2 + VK3;
        }

        /// <summary>
        /// Let t = radius/compressedHeight and e0 = 1000·top strain. The strain in thousandths at
        /// angle a is then e = e0·(t·cos a − (t − 1)), which is zero at the level radius −
        /// compressedHeight. The stress ratio e − e²/4 expands to K1 + K2·cos a + K3·cos²a, and K1
        /// is the constant term. A zero compressed height returns 0 to avoid dividing by zero,
        /// which makes the parabolic force and moment zero.
        /// </summary>
        private double GetK1(Length compressedHeight, Length radius, double strainOnTopOfParabolicBlock)
        {
            double k1 = 0;
            if (compressedHeight.Meters != 0)
            {
                double VK11 = -Math.Pow(radius / compressedHeight - 1, 2) * Math.Pow(1000 * strainOnTopOfParabolicBlock, 2) / 4;
                double VK12 = -(radius / compressedHeight - 1) * 1000 * strainOnTopOfParabolicBlock;
                k1 = VK11 + VK12;
            }
            return k1;
        }

        /// <summary>
        /// Coefficient of cos a. Example: compressedHeight = radius (t = 1) and top strain 0.002
        /// (e0 = 2) give K1 = 0, K2 = 2 and K3 = −1, so the ratio is 1 at the top and 0 at the
        /// centre.
        /// </summary>
        private double GetK2(Length compressedHeight, Length radius, double strainOnTopOfParabolicBlock)
        {
            double k2 = 0;
            if (compressedHeight.Meters != 0)
            {
                double VK21 = radius / compressedHeight * (radius / compressedHeight - 1) * Math.Pow(1000 * strainOnTopOfParabolicBlock, 2) / 2;
                double VK22 = radius / compressedHeight * 1000 * strainOnTopOfParabolicBlock;
                k2 = VK21 + VK22;
            }
            return k2;
        }

        /// <summary>
        /// Coefficient of cos²a, equal to −t²·e0²/4, with the same zero-height guard.
        /// </summary>
        private double GetK3(Length compressedHeight, Length radius, double strainOnTopOfParabolicBlock)
        {
            return compressedHeight.Meters == 0 ? 0 : -Math.Pow(radius.Meters, 2) / Math.Pow(compressedHeight.Meters, 2) * Math.Pow(1000 * strainOnTopOfParabolicBlock, 2) / 4;
        }
        /// <summary>
        /// A constant-stress block exists only once the top concrete strain reaches EpsilonC2.
        /// </summary>
        private bool GetIsThereRectangularStressBlock(StrainDiagram strainDiagram) => strainDiagram.StrainTopConcrete >= ConcreteDesign.EpsilonC2;

        /// <summary>
        /// Every strain diagram is treated as having a parabolic block.
        /// </summary>
        private bool GetIsThereParabolicStressBlock(StrainDiagram strainDiagram) => true;

        /// <summary>
        /// Top of the section: level = radius, angle 0.
        /// </summary>
        private PolarPoint GetPoint1() => new PolarPoint
        {
            Level = CircularSection.Radius,
            Angle = GetAngleFromCosinus(1),
        };

        /// <summary>
        /// In Region1, and in Region2 without a rectangular block, Point2 stays at the top, so the
        /// rectangular integrals span zero angle. In Regions 2–4 with a rectangular block, its
        /// level comes from GetZValueRegions234. Any other region uses the diagram's PivotCLevel.
        /// </summary>
        private PolarPoint GetPoint2(StrainDiagram strainDiagram, bool isThereRectangularStressBlock)
        {
            Length level;
            double cosinusOfAngle;

            if (strainDiagram.Region == EnumRegion.Region1)
            {
                level = CircularSection.Radius;
                cosinusOfAngle = 1d;
            }
            else if (strainDiagram.Region == EnumRegion.Region2 && !isThereRectangularStressBlock)
            {
                level = CircularSection.Radius;
                cosinusOfAngle = 1;
            }
            else if (strainDiagram.Region == EnumRegion.Region2 || strainDiagram.Region == EnumRegion.Region3 || strainDiagram.Region == EnumRegion.Region4)
            {
                level = GetZValueRegions234(strainDiagram);
                cosinusOfAngle = level / CircularSection.Radius;
            }
            else
            {
                level = strainDiagram.PivotCLevel;
                cosinusOfAngle = level / CircularSection.Radius;
            }

            return new PolarPoint
            {
                Level = level,
                Angle = GetAngleFromCosinus(cosinusOfAngle),
            };
        }
        /// <summary>
        /// Adds the difference between the levels of strain EpsilonC2 and of zero strain to the
        /// neutral-axis level radius − compressedHeight. Example: radius 0.5 m, compressed height
        /// 0.4 m and a difference of 0.2 m give a level of 0.3 m, cos 0.6 and an angle of about
        /// 0.927 rad.
        /// </summary>
        private Length GetZValueRegions234(StrainDiagram strainDiagram)
        {
            Length compressedHeightOfRectangularBlock = strainDiagram.GetLevelOfStrain(ConcreteDesign.EpsilonC2);
            Length levelOfStrainNull = strainDiagram.GetLevelOfStrain(0);
            Length parabolicBlockHeight = compressedHeightOfRectangularBlock - levelOfStrainNull;

            return CircularSection.Radius - (strainDiagram.CompressedHeight - parabolicBlockHeight);
        }
        /// <summary>
        /// Region1 keeps Point3 at the top, so the parabolic integrals also vanish. Regions 2–4
        /// place it at the neutral-axis level radius − compressedHeight, and other regions take it
        /// down to the bottom of the section.
        /// </summary>
        private PolarPoint GetPoint3(StrainDiagram strainDiagram, bool isThereRectangularBlock)
        {
            Length level;
            double cosinusOfAngle;

            if (strainDiagram.Region == EnumRegion.Region1)
            {
                level = CircularSection.Radius;
                cosinusOfAngle = 1;
            }
            else if (strainDiagram.Region == EnumRegion.Region2 && !isThereRectangularBlock)
            {
                level = CircularSection.Radius - strainDiagram.CompressedHeight;
                cosinusOfAngle = level / CircularSection.Radius;
            }
            else if (strainDiagram.Region == EnumRegion.Region2 || strainDiagram.Region == EnumRegion.Region3 || strainDiagram.Region == EnumRegion.Region4)
            {
                level = CircularSection.Radius - strainDiagram.CompressedHeight;
                cosinusOfAngle = level / CircularSection.Radius;
            }
            else
            {
                //In this case strain at bottom steel is a compression. In order to avoid problems, the point 3 is just set -Radious = NA.
                level = -CircularSection.Radius;
                cosinusOfAngle = -1;
            }

            return new PolarPoint
            {
                Level = level,
                Angle = GetAngleFromCosinus(cosinusOfAngle),
            };
        }

        /// <summary>
        /// Converts a cosine to an angle from the top. Positive infinity maps to 0 and negative
        /// infinity to π. Values just outside [−1, 1] are clamped so Math.Acos does not return NaN;
        /// for example, 1.0000001 gives 0.
        /// </summary>
        private Angle GetAngleFromCosinus(double cosinusOfAngle)
        {
            //Cuando se desea calcular tensiones a partir de deformaciones nulas se obtiene este cņ
            if (cosinusOfAngle == double.PositiveInfinity) return Angle.Zero;
            else if (cosinusOfAngle == double.NegativeInfinity) return Angle.FromRadians(Math.PI);

            if (cosinusOfAngle > 1) return Angle.FromRadians(Math.Acos(1));
            else if (cosinusOfAngle < -1) return Angle.FromRadians(Math.Acos(-1));
            else return Angle.FromRadians(Math.Acos(cosinusOfAngle));
        }

        #endregion
    }
}
