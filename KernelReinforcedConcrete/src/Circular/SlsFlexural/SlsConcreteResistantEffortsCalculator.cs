/*
 * Integrates a linear concrete stress over the compressed circular segment of the section to get
 * the concrete axial force and moment. The work happens in the constructor. It fixes the
 * integration angles from the compressed side and the sign of N, moves the stress line's origin to
 * the section centre, and then evaluates closed-form primitives. A strip at angle φ lies at level
 * z = R·cos φ and has width 2R·sin φ, so σ = a·z + b integrates to the sine and cosine terms
 * below.
 */
using ScageBusinessLibrary.Results.Circular;
using System;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    public class SlsConcreteResistantEffortsCalculator
    {
        public SlsConcreteResistantEffortsCalculator(CircularSection circularSection, SlsStressDiagramLine slsStressDiagramLine)
        {
            CircularSection = circularSection;
            SlsStressDiagramLine = slsStressDiagramLine;
            // The integration starts at the top (angle 0), or at the bottom (angle π) when N is
            // negative and the compressed side is Bottom. In that case the end angle is mirrored
            // to π − φ.
            Point1 = new PointOnCircularSection { Z = Radius, Angle = (slsStressDiagramLine.AppliedTorsor.N.Meganewtons < 0) && (slsStressDiagramLine.ConcreteCompressedSide == EnumTopBottom.Bottom) ? Angle.FromRadians(Math.PI) : Angle.Zero };
            var angle = (slsStressDiagramLine.AppliedTorsor.N.Meganewtons < 0) && (slsStressDiagramLine.ConcreteCompressedSide == EnumTopBottom.Bottom) ? Angle.FromRadians(Math.PI) - slsStressDiagramLine.PhiAtNeutralAxis : slsStressDiagramLine.PhiAtNeutralAxis;
            Point3 = new PointOnCircularSection { Z = Radius * Math.Cos(angle.Radians), Angle = angle };
            // When both angles coincide there is no compressed height, so N and M stay zero.
            IsThereCompressedHeigth = Point1.Angle.Radians != Point3.Angle.Radians;
            Slope = SlsStressDiagramLine.Slope;
            // The new intercept is the stress the original line gives at abscissa R. Example:
            // slope 20 MN/m³, intercept -5 MPa and R = 0.5 m give 5 MPa.
            OrdinateAtOrigin = SlsStressDiagramLine.Slope * Radius.Meters + SlsStressDiagramLine.OrdinateAtOrigin;
            SlsStressDiagramLineCentered = new Line(Slope, OrdinateAtOrigin);
            ResistantEfforts = new MaterialResistantEfforts { N = GetNc(SlsStressDiagramLineCentered), M = GetMc(SlsStressDiagramLineCentered) };

            // For an inversed torsor, only the moment sign is flipped; N is unchanged.
            if (SlsStressDiagramLine.AppliedTorsor.IsInversed)
            {
                ResistantEfforts.M *= -1;
            }

        }

        private CircularSection CircularSection { get; }

        private SlsStressDiagramLine SlsStressDiagramLine { get; }

        private Length Radius => CircularSection.Radius;

        private double Slope { get;  }

        private double OrdinateAtOrigin { get;  }

        private Line SlsStressDiagramLineCentered { get; }

        public MaterialResistantEfforts ResistantEfforts { get; }

        private PointOnCircularSection Point1 { get; }

        private PointOnCircularSection Point3 { get; }

        private bool IsThereCompressedHeigth { get; }

        /// <summary>
        /// N = 2aR³[sin³φ/3] + bR²[φ − sinφ·cosφ], evaluated between the start and end angles.
        /// Example: from 0 to π with a = 0, the result is b·πR², the full disk at uniform stress.
        /// </summary>
        public Force GetNc(Line slsStressDiagramLineCentered)
        {
            var NcTcontainer = Force.Zero;
            if (IsThereCompressedHeigth)
            {
                var NcT1 = 2 * slsStressDiagramLineCentered.Slope * Math.Pow(Radius.Meters, 3) * (NcPrimitive1(Point3.Angle) - NcPrimitive1(Point1.Angle));
                var NcT2 = slsStressDiagramLineCentered.OrdinateAtOrigin * Math.Pow(Radius.Meters, 2) * (NcPrimitive2(Point3.Angle) - NcPrimitive2(Point1.Angle));
                NcTcontainer = Force.FromMeganewtons(NcT1 + NcT2);

            }

            return NcTcontainer;
        }

        private double NcPrimitive1(Angle angle)
        {
            return Math.Pow(Math.Sin(angle.Radians), 3) / 3;
        }
        private double NcPrimitive2(Angle angle)
        {
            return angle.Radians - Math.Sin(angle.Radians) * Math.Cos(angle.Radians);
        }

        /// <summary>
        /// M = 2aR⁴[φ/8 − sin4φ/32] + 2bR³[sin³φ/3], taken about the centre. Example: from 0 to π
        /// with a = 0, the result is 0, since uniform stress over the full disk has no lever arm.
        /// </summary>
        public Torque GetMc(Line slsStressDiagramLineCentered)
        {
            var MctContainer = Torque.Zero;
            if (IsThereCompressedHeigth)
            {
                var McT1 = 2 * slsStressDiagramLineCentered.Slope * Math.Pow(Radius.Meters, 4) * (McPrimitive1(Point3.Angle) - McPrimitive1(Point1.Angle));
                var McT2 = 2 * slsStressDiagramLineCentered.OrdinateAtOrigin * Math.Pow(Radius.Meters, 3) * (McPrimitive2(Point3.Angle) - McPrimitive2(Point1.Angle));
                MctContainer = Torque.FromMeganewtonMeters(McT1 + McT2);
            }          
            
            return MctContainer;
        }
        private double McPrimitive1(Angle angle)
        {
            return (angle.Radians / 8) - Math.Sin(4 * angle.Radians) / 32;
        }
        private double McPrimitive2(Angle angle)
        {
            return Math.Pow(Math.Sin(angle.Radians), 3) / 3;
        }

    }
}
