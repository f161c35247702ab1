/*
 * Computes linear serviceability stress diagrams for a circular reinforced-concrete section, with
 * steel turned into equivalent concrete by multiplying its areas and moments by AlphaE. The
 * compressed concrete is a circular segment of half-angle phi, and U, W and T are the homogenised
 * area and its first and second moments about a tangent to the circle parallel to the neutral
 * axis. GetSlsStressDiagramLine starts from an applied load and solves equilibrium for the slope
 * and ordinate of the stress line. The two continuous-steel methods work the other way: they fix a
 * stress line and integrate it into the resisting N and M. The only state is the input object,
 * read through the private properties.
 */
using KernelReinforcedConcrete.Circular.Shared;
using KernelReinforcedConcrete.Circular.UlsFlexural;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural
{
    /// <summary>
    /// Each diagram method reads section, AlphaE and reinforcement through the properties below, so
    /// repeated calls on one instance start from the same input.
    /// </summary>
    public class SlsStressDiagramCalculator
    {
        /// <summary>
        /// The input is only stored here; a null or incomplete input first fails when a diagram
        /// method reads one of the properties.
        /// </summary>
        public SlsStressDiagramCalculator(SlsStressDiagramInput slsStressSingleDiagramInput)
        {
            this.SlsStressDiagramInput = slsStressSingleDiagramInput;
        }
        private SlsStressDiagramInput SlsStressDiagramInput { get; }
        #region InputProperties
        private CircularSection CircularSection => SlsStressDiagramInput.CircularSection;
        /// <summary>
        /// Modular ratio: it multiplies every steel area, first moment and inertia, and divides the
        /// steel stress where the two materials share one stress line.
        /// </summary>
        private double AlphaE => SlsStressDiagramInput.AlphaE;
        private Length Radius => CircularSection.Radius;
        private ICircularSteelReinforcementDescription SteelReinforcement => SlsStressDiagramInput.SteelReinforcement;
        #endregion
        #region MethodesToGetASlsStressDiagram
        /// <summary>
        /// Builds U, W and T for the trial segment of half-angle phiAtNeutralAxis on
        /// concreteCompressedSide, with moments taken about the tangent chosen as compressed. It
        /// then hands them to GetSlsStressDiagramStraightLine. The PhiAtNeutralAxis it returns is
        /// recomputed from the solved stress line and need not equal the trial value.
        /// </summary>
        public SlsStressDiagramLine GetSlsStressDiagramLine(Angle phiAtNeutralAxis, EnumTopBottom concreteCompressedSide, IAppliedTorsor resultantTorsor, ScageBusinessLibrary.Results.Circular.Line tangentParallelAxisToNeutralAxis, ScageBusinessLibrary.Results.Circular.Line oppositeTangentParallelAxisToNeutralAxis)
        {
            // Built from the load and the section and only passed through to the result's
            // InitialNeutralAxis.
            NeutralAxis initialNeutralAxis = new NeutralAxis(resultantTorsor, CircularSection);
            // An inversed torsor makes the opposite tangent the reference for every steel and
            // concrete moment; the tangent not chosen supplies the point used for the intersection
            // angles in the final call.
            ScageBusinessLibrary.Results.Circular.Line compressedTangent = resultantTorsor.IsInversed ? oppositeTangentParallelAxisToNeutralAxis : tangentParallelAxisToNeutralAxis;
            Area sectionConcrete = GetSectionConcrete(Radius, phiAtNeutralAxis);
            Area sectionSteelHomogenized = GetSectionSteelHomogenized(AlphaE, SteelReinforcement);
            Area sectionHomogenized = GetSectionHomogenized(sectionConcrete, sectionSteelHomogenized);
            // The centroid offset is positive for a top segment and negated for a bottom one, so
            // the lever arm below is measured from the bottom level in both cases.
            Length sectionConcreteCenterOfGravity = GetSectionConcreteCenterOfGravity(Radius, phiAtNeutralAxis, sectionConcrete, concreteCompressedSide);
            Length sectionConcreteLeverArmFromBottomLevel = GetSectionConcreteLeverArmFromBottomLevel(Radius, sectionConcreteCenterOfGravity);
            Volume staticMomentConcrete = GetStaticMomentConcrete(sectionConcrete, sectionConcreteLeverArmFromBottomLevel);
            Volume staticMomentSteel = GetStaticMomentSteel(SteelReinforcement, AlphaE, compressedTangent);
            Volume staticMoment = GetStaticMoment(staticMomentConcrete, staticMomentSteel);
            Length positionOfHomogenisedSectionCenterFromBottomLevel = GetPositionOfHomogenisedSectionCenterFromBottomLevel(staticMoment, sectionHomogenized);
            AreaMomentOfInertia inertiaConcrete = GetInertiaConcrete(phiAtNeutralAxis, Radius, sectionConcrete, sectionConcreteCenterOfGravity, compressedTangent);
            AreaMomentOfInertia inertiaSteel = GetInertiaReinforcement(SteelReinforcement, AlphaE, compressedTangent);
            AreaMomentOfInertia inertiaHomogenized = GetInertiaHomogenised(inertiaConcrete, inertiaSteel, sectionHomogenized, positionOfHomogenisedSectionCenterFromBottomLevel);

            // Only these three sums feed the equilibrium solve: homogenised area, first moment and
            // second moment about the compressed tangent.
            Area U = GetU(sectionConcrete, sectionSteelHomogenized);
            Volume W = GetW(staticMomentConcrete, staticMomentSteel);
            AreaMomentOfInertia T = GetT(inertiaConcrete, inertiaSteel);

            return GetSlsStressDiagramStraightLine(resultantTorsor, initialNeutralAxis, compressedTangent, resultantTorsor.IsInversed ? tangentParallelAxisToNeutralAxis.PointOnCircle : oppositeTangentParallelAxisToNeutralAxis.PointOnCircle, U, W, T);
        }

        /// <summary>
        /// Solves equilibrium for a stress line σ(x) = m·x + p, with x measured from the tangent: N
        /// = p·U + m·W and Mt = p·W + m·T, where Mt is the moment about the tangent. Cramer's rule
        /// with det = U·T − W² gives m = (Mt·U − N·W)/det and p = (N·T − Mt·W)/det, in MN and
        /// metres. Example: U = 1, W = 2, T = 5, N = 1, Mt = 3 gives det = 1, m = 1 and p = −1;
        /// substituting back gives N = 1 and Mt = 3.
        /// </summary>
        private SlsStressDiagramLine GetSlsStressDiagramStraightLine(IAppliedTorsor resultantTorsor, NeutralAxis initialNeutralAxis, ScageBusinessLibrary.Results.Circular.Line tangentParallelAxisToNeutralAxis, Point2D topTangentPoint, Area U, Volume W, AreaMomentOfInertia T)
        {
            Length distanceFromTangentParallelToCenter = Length.FromMeters(tangentParallelAxisToNeutralAxis.GetDistanceFromPoint(0, 0, true));
            Length r = Radius;
            // Carries the resultant moment from the centre to the tangent, Mt = Mres + N·d, where
            // d is the centre's distance from the tangent computed just above.
            Torque rTangentialReductionPoint = resultantTorsor.Mres + resultantTorsor.N * distanceFromTangentParallelToCenter;
            // A zero determinant, for example when U, W and T are all zero, leaves m, p and the
            // centre stress at zero instead of dividing by zero.
            double unitOfForce = (U.SquareMeters * T.MetersToTheFourth) - Math.Pow(W.CubicMeters, 2);
            double m;
            if (unitOfForce == 0) m = 0;
            else m = (((rTangentialReductionPoint.MeganewtonMeters * U.SquareMeters) - (resultantTorsor.N.Meganewtons * (W.CubicMeters))) / (unitOfForce));
            double p = unitOfForce == 0 ? 0 : (resultantTorsor.N.Meganewtons * T.MetersToTheFourth - rTangentialReductionPoint.MeganewtonMeters * W.CubicMeters) / (unitOfForce);
            // Stress at the centre is p + m·R, because the centre lies one radius from the
            // tangent. With m = 1, p = −1 and R = 0.5 m it is −0.5 MPa.
            Pressure initialSigmaAtCenter = unitOfForce != 0 ? Pressure.FromMegapascals((resultantTorsor.N.Meganewtons * T.MetersToTheFourth - rTangentialReductionPoint.MeganewtonMeters * W.CubicMeters + ((rTangentialReductionPoint.MeganewtonMeters * U.SquareMeters) - (resultantTorsor.N.Meganewtons * (W.CubicMeters))) * Radius.Meters) / (unitOfForce)) : Pressure.Zero;

            SlsStressDiagramLine linearSlsStressDiagram = new SlsStressDiagramLine(m, p);
            // The cases below test Slope directly; this Top/Bottom label is only stored on the
            // result.
            EnumTopBottom concreteCompressedSide = m >= 0 ? EnumTopBottom.Top : EnumTopBottom.Bottom;
            // Abscissa where the diagram crosses zero stress, measured from the tangent; the null
            // stress level is this value minus r, so it is relative to the centre.
            // A flat diagram never crosses zero: its infinite abscissa is held as the largest length
            // (a UnitsNet quantity holds no infinity).
            Length initialXOriginFromCenter = Length.FromMeters(Math.Clamp(linearSlsStressDiagram.GetXFromY(0), -double.MaxValue, double.MaxValue));
            Length nullStressLevel = initialXOriginFromCenter - r;
            Angle phiAtComputedNeutralAxis = Angle.Zero;
            Length compressedHeight = Length.Zero;
            // The compressed height never exceeds the diameter.
            Length maxCompressedSection = 2 * r;
            // With a non-negative slope, the positive (compressive) stresses lie beyond the zero
            // crossing x0, so the height is 2r − x0. A crossing before the tangent puts the whole
            // circle in compression. A crossing beyond 2r matches neither case and leaves phi and
            // the height at zero.
            if (linearSlsStressDiagram.Slope >= 0)
            {
                if (initialXOriginFromCenter.Meters < 0)
                {
                    phiAtComputedNeutralAxis = Angle.FromRadians(Math.PI);
                    compressedHeight = maxCompressedSection;
                }
                else if (0 <= initialXOriginFromCenter.Meters && initialXOriginFromCenter <= maxCompressedSection)
                {
                    // Inside this range the null level lies between −r and r, so Acos is defined.
                    // Example: r = 1 m, x0 = 0.5 m gives a null level of −0.5 m, phi = acos(−0.5)
                    // = 2π/3 and a height of 1.5 m.
                    phiAtComputedNeutralAxis = Angle.FromRadians(Math.Acos(nullStressLevel / r));
                    compressedHeight = r - nullStressLevel;
                }
            }
            else
            {
                // With a negative slope, the compression lies between the tangent and x0, so the
                // height is x0 itself and phi is measured from the opposite end.
                if (initialXOriginFromCenter.Meters < 0)
                {
                    // A crossing before the tangent leaves no compression, so the null level is
                    // put at the far edge r.
                    nullStressLevel = r;
                    phiAtComputedNeutralAxis = Angle.Zero;
                    compressedHeight = Length.Zero;
                }
                else if (0 <= initialXOriginFromCenter.Meters && initialXOriginFromCenter <= maxCompressedSection)
                {
                    phiAtComputedNeutralAxis = Angle.FromRadians(Math.Acos(nullStressLevel / r));
                    // Example: r = 1 m, x0 = 0.5 m gives acos(−0.5) = 2π/3, so phi = π/3 and the
                    // height is 0.5 m.
                    phiAtComputedNeutralAxis = Angle.FromRadians(Math.PI) - phiAtComputedNeutralAxis; //Because compressed part of concrete is opposite top tangentPoint
                    compressedHeight = nullStressLevel - (-r);
                }
                else
                {
                    // A crossing beyond the diameter leaves the whole section in compression.
                    phiAtComputedNeutralAxis = Angle.FromRadians(Math.PI);
                    compressedHeight = maxCompressedSection;
                }
            }
            linearSlsStressDiagram.NullStressLevel = nullStressLevel;
            linearSlsStressDiagram.PhiAtNeutralAxis = phiAtComputedNeutralAxis;
            linearSlsStressDiagram.CompressedHeigth = compressedHeight;
            linearSlsStressDiagram.InitialNeutralAxis = initialNeutralAxis;
            // The intersection points are placed symmetrically at ±phi around the polar angle of
            // the tangent point facing the tangent chosen as the compressed one.
            linearSlsStressDiagram.IntersectionPointsWithCircle = GetIntersectionPointsWithCircle(CircularSection, phiAtComputedNeutralAxis, topTangentPoint);
            linearSlsStressDiagram.AppliedTorsor = resultantTorsor;
            linearSlsStressDiagram.TangentParallelAxisToNeutralAxis = tangentParallelAxisToNeutralAxis;
            linearSlsStressDiagram.ConcreteCompressedSide = concreteCompressedSide;
            linearSlsStressDiagram.OrdinateAtOriginFromCenter = initialSigmaAtCenter;
            return linearSlsStressDiagram;
        }

        /// <summary>
        /// Fixes the stress line by two points: concrete at its maximum allowed stress on the top
        /// fibre, and steel at its maximum allowed stress at the mean reinforcement radius below
        /// the centre. It then integrates that line into the resisting N and M. Continuous steel
        /// uses the horizontal bottom tangent y = −R. Discrete steel uses the caller's tangent, so
        /// that tangent must be supplied.
        /// </summary>
        public SlsStressDiagramHomogenized GetSlsStressDiagramAtPivotABContinuousSteel(ScageBusinessLibrary.Results.Circular.Line tangentParallelAxisToNeutralAxis = null)
        {

            ScageBusinessLibrary.Results.Circular.Line tangentAxis = this.SteelReinforcement.SteelReinforcementDistribution == EnumCircularSteelReinforcementDistribution.Discrete ? tangentParallelAxisToNeutralAxis : new ScageBusinessLibrary.Results.Circular.Line(0, -this.Radius.Meters); //Case where computed by rotationPointSingle
            Length radialPositionOfReinforcement = GetReinforcementAverageRadiusPosition();
            Pressure concreteMaxStress = SlsStressDiagramInput.ConcreteSlsMaxStressAllowed;
            Pressure steelMaxStress = SlsStressDiagramInput.SteelSlsMaxStressAllowed;

            // Similar triangles from the top fibre down to the steel depth R + rs, with the steel
            // stress scaled by 1/AlphaE: y = (R + rs)·σc/(σc + σs/αE). Example: R = 0.5 m, rs =
            // 0.4 m, σc = 15 MPa, σs = 300 MPa, αE = 15 gives σs/αE = 20 and y = 0.9·15/35 ≈ 0.386
            // m.
            Length compressedHeight = (Radius + radialPositionOfReinforcement) * concreteMaxStress.Megapascals / (concreteMaxStress.Megapascals + steelMaxStress.Megapascals / AlphaE);
            // The null level sits at R − y from the centre; in the example phi = acos(0.114/0.5) ≈
            // 1.34 rad.
            Angle phiAtNeutralAxis = Angle.FromRadians(Math.Acos((Radius - compressedHeight) / Radius));

            Area sectionConcrete = GetSectionConcrete(Radius, phiAtNeutralAxis);
            Area sectionSteelHomogenized = GetSectionSteelHomogenized(AlphaE, SteelReinforcement);

            // Here the compressed segment is always at the top, matching the bottom tangent used
            // for the moments.
            EnumTopBottom concreteCompressedSide = EnumTopBottom.Top;
            Length sectionConcreteCenterOfGravity = GetSectionConcreteCenterOfGravity(Radius, phiAtNeutralAxis, sectionConcrete, concreteCompressedSide);
            Length sectionConcreteLeverArmFromBottomLevel = GetSectionConcreteLeverArmFromBottomLevel(Radius, sectionConcreteCenterOfGravity);
            Volume staticMomentConcrete = GetStaticMomentConcrete(sectionConcrete, sectionConcreteLeverArmFromBottomLevel);
            Volume staticMomentSteel = GetStaticMomentSteel(SteelReinforcement, AlphaE, tangentAxis);
            UnitsNet.AreaMomentOfInertia inertiaConcrete = GetInertiaConcrete(phiAtNeutralAxis, Radius, sectionConcrete, sectionConcreteCenterOfGravity, tangentAxis);
            AreaMomentOfInertia inertiaSteel = GetInertiaReinforcement(SteelReinforcement, AlphaE, tangentAxis);

            Area U = GetU(sectionConcrete, sectionSteelHomogenized);
            Volume W = GetW(staticMomentConcrete, staticMomentSteel);
            AreaMomentOfInertia T = GetT(inertiaConcrete, inertiaSteel);

            // Stress gradient between the two fibres; in the example 35/0.9 ≈ 38.9 MPa/m.
            SpecificWeight slope = (concreteMaxStress + steelMaxStress / AlphaE) / (Radius + radialPositionOfReinforcement);
            // Stress at the centre, linearly interpolated between the two fibres; it equals σc −
            // slope·R, so 15 − 19.4 ≈ −4.44 MPa in the example.
            Pressure sigmaG = (1 - (Radius.Meters / (Radius.Meters + radialPositionOfReinforcement.Meters))) * concreteMaxStress - (steelMaxStress / AlphaE) * (Radius.Meters / (Radius.Meters + radialPositionOfReinforcement.Meters));
            // Integrates σ(x) = σG + slope·(x − R) over the homogenised section, with x measured
            // from the bottom tangent: N = σG·U + slope·(W − U·R).
            Force N = Force.FromMeganewtons(sigmaG.Megapascals * U.SquareMeters + slope.MeganewtonsPerCubicMeter * (W.CubicMeters - U.SquareMeters * this.Radius.Meters)); //Homogenisation was the opposite in order to get a D profile , so reinforcemnt has to be minimum on half circle
            // The first term reduces to σG·W + slope·(T − R·W), the moment about the tangent.
            // Subtracting N·R carries it back to the centre, the reverse of the move in
            // GetSlsStressDiagramStraightLine. U must be non-zero.
            Torque M = Torque.FromMeganewtonMeters((N.Meganewtons * W.CubicMeters + slope.MeganewtonsPerCubicMeter * (U.SquareMeters * T.MetersToTheFourth - Math.Pow(W.CubicMeters, 2))) / U.SquareMeters - N.Meganewtons * Radius.Meters);

            return new SlsStressDiagramHomogenized(slope.MeganewtonsPerCubicMeter, sigmaG.Megapascals)
            {
                PhiAtNeutralAxis = phiAtNeutralAxis,
                CompressedHeigth = compressedHeight,
                NullStressLevel = Radius - compressedHeight,
                OrdinateAtOriginFromCenter = sigmaG,
                ResistantResultantTorsor = new ScageBusinessLibrary.Loads.ResistantResultantTorsor { N = N, M = M }
            };
        }
        /// <summary>
        /// For discrete bars, this is the mean of the radial coordinates weighted by nominal bar
        /// section and divided by SteelTotalArea. Example: bars at 0.4 m with 3 cm² and at 0.3 m
        /// with 1 cm², with a total of 4 cm², give 0.375 m. A zero total area gives a NaN result.
        /// </summary>
        public Length GetReinforcementAverageRadiusPosition()
        {
            Length radialPositionOfReinforcement = Length.Zero;
            if (this.SteelReinforcement.SteelReinforcementDistribution == EnumCircularSteelReinforcementDistribution.Discrete)
            {
                double sum = 0;
                for (int i = 0; i < SteelReinforcement.PositionedBars.Count; i++)
                {
                    ScageBusinessLibrary.CircularCage.IPositionedBarType positionedBar = SteelReinforcement.PositionedBars[i];
                    sum += positionedBar.RadialCoordinate.Meters * positionedBar.BarType.NominalSection.SquareMeters;
                }
                double totSteelArea = SteelReinforcement.SteelTotalArea.SquareMeters;
                radialPositionOfReinforcement = Length.FromMeters(sum / totSteelArea); // Negative , is a pressed reinforcement in a sagging case (compressed slot)
            }
            else
            {
                radialPositionOfReinforcement = SteelReinforcement.ContinuousSteelPositionFromCenter; // If all reinforcement on top or bottom ( for exemple,  bottom tension reinforcement is active, top one is passive
            }
            return radialPositionOfReinforcement;
        }
        /// <summary>
        /// Same integration as the pivot method, but the line is given by its slope and centre
        /// stress. The compressed height is derived from that line's stresses at the top fibre and
        /// at the steel level.
        /// </summary>
        public SlsStressDiagramHomogenized GetSlsStressDiagramForContinuousSteel(SpecificWeight slope, Pressure stressAtCenter, ScageBusinessLibrary.Results.Circular.Line tangentParallelAxisToNeutralAxis = null)
        {
            ScageBusinessLibrary.Results.Circular.Line tangentAxis = this.SteelReinforcement.SteelReinforcementDistribution == EnumCircularSteelReinforcementDistribution.Discrete ? tangentParallelAxisToNeutralAxis : new ScageBusinessLibrary.Results.Circular.Line(0, -this.Radius.Meters); //Case where computed by rotationPointSingle
            Length radialPositionOfReinforcement = GetReinforcementAverageRadiusPosition();
            // The top fibre is R above the centre and the steel level rs below it. With the pivot
            // example's slope of 38.9 MPa/m and centre stress of −4.44 MPa these give 15 and −20
            // MPa, and so the same 0.386 m height.
            Pressure topConcreteStress = stressAtCenter + Radius * slope;
            Pressure bottomConcreteStress = stressAtCenter - radialPositionOfReinforcement * slope;
            Length compressedHeight = GetCompressedHeight(Radius, radialPositionOfReinforcement, topConcreteStress, bottomConcreteStress, AlphaE);


            Angle phiAtNeutralAxis = Angle.FromRadians(Math.Acos((Radius - compressedHeight) / Radius));
            Area sectionConcrete = GetSectionConcrete(Radius, phiAtNeutralAxis);
            Area sectionSteelHomogenized = GetSectionSteelHomogenized(AlphaE, SteelReinforcement);

            EnumTopBottom concreteCompressedSide = EnumTopBottom.Top;
            Length sectionConcreteCenterOfGravity = GetSectionConcreteCenterOfGravity(Radius, phiAtNeutralAxis, sectionConcrete, concreteCompressedSide);
            Length sectionConcreteLeverArmFromBottomLevel = GetSectionConcreteLeverArmFromBottomLevel(Radius, sectionConcreteCenterOfGravity);
            Volume staticMomentConcrete = GetStaticMomentConcrete(sectionConcrete, sectionConcreteLeverArmFromBottomLevel);
            Volume staticMomentSteel = GetStaticMomentSteel(SteelReinforcement, AlphaE, tangentAxis);
            UnitsNet.AreaMomentOfInertia inertiaConcrete = GetInertiaConcrete(phiAtNeutralAxis, Radius, sectionConcrete, sectionConcreteCenterOfGravity, tangentAxis);
            AreaMomentOfInertia inertiaSteel = GetInertiaReinforcement(SteelReinforcement, AlphaE, tangentAxis);

            Area U = GetU(sectionConcrete, sectionSteelHomogenized);
            Volume W = GetW(staticMomentConcrete, staticMomentSteel);
            AreaMomentOfInertia T = GetT(inertiaConcrete, inertiaSteel);

            Force N = Force.FromMeganewtons(stressAtCenter.Megapascals * U.SquareMeters + slope.MeganewtonsPerCubicMeter * (W.CubicMeters - U.SquareMeters * this.Radius.Meters)); //Homogenisation was the opposite in order to get a D profile , so reinforcemnt has to be minimum on half circle
            Torque M = Torque.FromMeganewtonMeters((N.Meganewtons * W.CubicMeters + slope.MeganewtonsPerCubicMeter * (U.SquareMeters * T.MetersToTheFourth - Math.Pow(W.CubicMeters, 2))) / U.SquareMeters - N.Meganewtons * Radius.Meters);

            return new SlsStressDiagramHomogenized(slope.MeganewtonsPerCubicMeter, stressAtCenter.Megapascals)
            {
                PhiAtNeutralAxis = phiAtNeutralAxis,
                CompressedHeigth = compressedHeight,
                NullStressLevel = Radius - compressedHeight,
                OrdinateAtOriginFromCenter = stressAtCenter,
                ResistantResultantTorsor = new ScageBusinessLibrary.Loads.ResistantResultantTorsor { N = N, M = M }
            };
        }
        #endregion
        #region Methodes
        /// <summary>
        /// Similar triangles between the top stress sigmaC and the stress sigmaS at depth radius +
        /// rs; sigmaS is already on the concrete scale, so alphaE is not applied here. A negative
        /// top stress means no compression and gives zero; otherwise the result is capped at the
        /// diameter.
        /// </summary>
        private Length GetCompressedHeight(Length radius, Length rs, UnitsNet.Pressure sigmaC, UnitsNet.Pressure sigmaS, double AlphaE)
        {
            if (sigmaC.Megapascals < 0)
            {
                return UnitsNet.Length.Zero;
            }
            else
            {
                return Length.FromMeters(Math.Min(2 * radius.Meters, ((radius.Meters + rs.Meters) * sigmaC.Megapascals / (sigmaC.Megapascals - sigmaS.Megapascals))));
            }
        }
        /// <summary>
        /// Puts both points on the circle at polar angle θ ∓ phi, where θ is the polar angle of
        /// topTangentPoint from Atan2, measured from the origin. Example: tangent point (0, r) and
        /// phi = π/3 give angles π/6 and 5π/6, i.e. points (0.866r, 0.5r) and (−0.866r, 0.5r).
        /// </summary>
        private List<Point2D> GetIntersectionPointsWithCircle(CircularSection circularSection, Angle phiAtNeutralAxisFromTopCompressedSection, Point2D topTangentPoint)
        {
            //double X1 , Y1 for first point of circle intersection with neutral axis, X2 and Y2 for second point
            Angle angletopTangentPoint = Angle.FromRadians(Math.Atan2(topTangentPoint.Y.Meters, topTangentPoint.X.Meters));
            Angle angle1 = angletopTangentPoint - phiAtNeutralAxisFromTopCompressedSection;
            Length X1 = circularSection.Radius * Math.Cos(angle1.Radians);
            Length Y1 = circularSection.Radius * Math.Sin(angle1.Radians);
            Point2D intersectionPoint1 = new Point2D(X1, Y1);
            Angle angle2 = angletopTangentPoint + phiAtNeutralAxisFromTopCompressedSection;
            Length X2 = circularSection.Radius * Math.Cos(angle2.Radians);
            Length Y2 = circularSection.Radius * Math.Sin(angle2.Radians);
            Point2D intersectionPoint2 = new Point2D(X2, Y2);
            List<Point2D> points = new List<Point2D> { intersectionPoint1, intersectionPoint2 };
            return points;
        }
        /// <summary>
        /// Area of a circular segment of half-angle phi: r²(phi − sin phi·cos phi). phi = 0 gives
        /// 0, π/2 gives the half disc πr²/2, and π gives the full disc.
        /// </summary>
        private Area GetSectionConcrete(Length radius, Angle phi)
        {
            Area sectionCircularCriticalSection = Area.FromSquareMeters(phi.Radians * Math.Pow(radius.Meters, 2));
            Area matheArea = Area.FromSquareMeters(-Math.Pow(radius.Meters, 2) * Math.Cos(phi.Radians) * Math.Sin(phi.Radians));
            return sectionCircularCriticalSection + matheArea;
        }
        /// <summary>
        /// Uses the whole SteelTotalArea, whatever the position of each bar.
        /// </summary>
        private Area GetSectionSteelHomogenized(double alphaE, ICircularSteelReinforcementDescription steelReinforcement)
        {
            return alphaE * steelReinforcement.SteelTotalArea;
        }
        private Area GetSectionHomogenized(Area sectionConcrete, Area sectionReinforcement)
        {
            return sectionConcrete + sectionReinforcement;
        }
        /// <summary>
        /// Distance from the centre to the segment centroid: 2r³sin³phi/(3A). phi = π/2 gives
        /// 4r/(3π), the half-disc value; phi = π gives 0. Zero area returns zero instead of
        /// dividing by zero.
        /// </summary>
        private Length GetSectionConcreteCenterOfGravity(Length radius, Angle phi, Area sectionConcrete, EnumTopBottom concreteCompressedSide)
        {
            Length sectionConcreteCenterOfGravity;
            double num = (2 * Math.Pow(radius.Meters, 3) * Math.Pow(Math.Sin(phi.Radians), 3));
            double den = 3 * sectionConcrete.SquareMeters;
            if (den != 0) sectionConcreteCenterOfGravity = Length.FromMeters(num / den);
            else sectionConcreteCenterOfGravity = Length.Zero;
            if (concreteCompressedSide == EnumTopBottom.Bottom) sectionConcreteCenterOfGravity *= -1;
            return sectionConcreteCenterOfGravity;
        }
        /// <summary>
        /// Converts the offset from the centre into a height above the bottom fibre, which lies at
        /// −radius.
        /// </summary>
        private Length GetSectionConcreteLeverArmFromBottomLevel(Length radius, Length sectionConcreteCenterOfGravity)
        {
            return sectionConcreteCenterOfGravity + radius;
        }
        private Volume GetStaticMomentConcrete(Area sectionConcrete, Length sectionConcreteLeverArmFromBottomLevel)
        {
            return sectionConcrete * sectionConcreteLeverArmFromBottomLevel;
        }
        /// <summary>
        /// First moment of the homogenised steel about the tangent. Each discrete bar adds αE ·
        /// AvailableSectionRatio[i] · nominal section · its distance from the tangent.
        /// AvailableSectionRatio is indexed in step with PositionedBars, so it needs an entry for
        /// every bar. Continuous steel is lumped at the centre's distance. Any other distribution
        /// returns zero.
        /// </summary>
        private Volume GetStaticMomentSteel(ICircularSteelReinforcementDescription steelReinforcement, double alphaE, ScageBusinessLibrary.Results.Circular.Line tangentParallelAxisToNeutralAxis)
        {
            Volume staticMomentReinforcement = Volume.Zero;
            double distanceFromTangentParallelToCenter;
            double sectionNominal;
            ScageBusinessLibrary.Results.Circular.Line tangent = tangentParallelAxisToNeutralAxis;
            switch (steelReinforcement.SteelReinforcementDistribution)
            {
                case EnumCircularSteelReinforcementDistribution.Discrete:
                    for (int i = 0; i < steelReinforcement.PositionedBars.Count; i++)
                    {
                        ScageBusinessLibrary.CircularCage.IPositionedBarType positionedBar = steelReinforcement.PositionedBars[i];
                        distanceFromTangentParallelToCenter = tangent.GetDistanceFromPoint(positionedBar.X.Meters, positionedBar.Y.Meters, true);
                        sectionNominal = steelReinforcement.AvailableSectionRatio[i];
                        staticMomentReinforcement += Volume.FromCubicMeters(alphaE * sectionNominal * positionedBar.BarType.NominalSection.SquareMeters * distanceFromTangentParallelToCenter);
                    }
                    break;
                case EnumCircularSteelReinforcementDistribution.Continuous:
                    distanceFromTangentParallelToCenter = tangent.GetDistanceFromPoint(0, 0, true);
                    staticMomentReinforcement = Volume.FromCubicMeters(alphaE * steelReinforcement.SteelTotalArea.SquareMeters * distanceFromTangentParallelToCenter);
                    break;
            }
            return staticMomentReinforcement;
        }
        private Volume GetStaticMoment(Volume staticMomentConcrete, Volume staticMomentReinforcement)
        {
            return staticMomentConcrete + staticMomentReinforcement;
        }
        private Length GetPositionOfHomogenisedSectionCenterFromBottomLevel(Volume staticMoment, Area sectionHomogenized)
        {
            // An empty section (no compressed concrete and no available steel, as at the cage top)
            // has no centre: zero instead of 0/0.
            return sectionHomogenized.SquareMeters == 0 ? Length.Zero : staticMoment / sectionHomogenized;
        }
        /// <summary>
        /// The first term is the segment's inertia about the diameter parallel to the chord,
        /// r⁴(4phi − sin 4phi)/16; phi = π gives πr⁴/4 for the full disc. The parallel-axis rule
        /// then removes A·g² to reach the segment centroid and adds A·(g + d)², where d is the
        /// centre's distance from the tangent.
        /// </summary>
        private AreaMomentOfInertia GetInertiaConcrete(Angle phi, Length radius, Area sectionConcrete, Length sectionConcreteCenterOfGravity,
                                                                         ScageBusinessLibrary.Results.Circular.Line tangentParallelAxisToNeutralAxis)
        {
            AreaMomentOfInertia inertiaPartialOfCriticalSection = AreaMomentOfInertia.FromMetersToTheFourth(Math.Pow(radius.Meters, 4) * ((4 * phi.Radians - Math.Sin(4 * phi.Radians)) / 16));
            AreaMomentOfInertia inertiaConcreteBarycenter = AreaMomentOfInertia.FromMetersToTheFourth(-sectionConcrete.SquareMeters * Math.Pow(sectionConcreteCenterOfGravity.Meters, 2));
            AreaMomentOfInertia inertiaTotalNeutralAxis = inertiaPartialOfCriticalSection + inertiaConcreteBarycenter;
            Length distanceFromTangentParallelToCenter = Length.FromMeters(tangentParallelAxisToNeutralAxis.GetDistanceFromPoint(0, 0, true));
            AreaMomentOfInertia inertiaAttachedToTaginaleParallele = AreaMomentOfInertia.FromMetersToTheFourth(sectionConcrete.SquareMeters * Math.Pow((sectionConcreteCenterOfGravity.Meters + distanceFromTangentParallelToCenter.Meters), 2));
            return inertiaTotalNeutralAxis + inertiaAttachedToTaginaleParallele;
        }
        /// <summary>
        /// Each discrete bar adds αE · ratio · nominal section · distance². Continuous steel adds
        /// π·αE·density·rs³ plus a parallel-axis term αE·As·R², where R is the centre's distance
        /// from the y = −R tangent used for continuous steel.
        /// </summary>
        private AreaMomentOfInertia GetInertiaReinforcement(ICircularSteelReinforcementDescription steelReinforcement, double alphaE, ScageBusinessLibrary.Results.Circular.Line tangentParallelAxisToNeutralAxis)
        {
            AreaMomentOfInertia inertiaReinforcement = AreaMomentOfInertia.Zero;
            ScageBusinessLibrary.Results.Circular.Line tangent = tangentParallelAxisToNeutralAxis;
            switch (steelReinforcement.SteelReinforcementDistribution)
            {
                case EnumCircularSteelReinforcementDistribution.Discrete:
                    for (int i = 0; i < steelReinforcement.PositionedBars.Count; i++)
                    {
                        ScageBusinessLibrary.CircularCage.IPositionedBarType positionedbar = steelReinforcement.PositionedBars[i];
                        double dist = tangent.GetDistanceFromPoint(positionedbar.X.Meters, positionedbar.Y.Meters, true);
                        double rapport = steelReinforcement.AvailableSectionRatio[i];
                        inertiaReinforcement += AreaMomentOfInertia.FromMetersToTheFourth(alphaE * rapport * positionedbar.BarType.NominalSection.SquareMeters * Math.Pow(dist, 2));
                    }
                    break;
                case EnumCircularSteelReinforcementDistribution.Continuous:
                    inertiaReinforcement = AreaMomentOfInertia.FromMetersToTheFourth(Math.PI * alphaE * steelReinforcement.ContinuousSteelLinearDensity.SquareMeters * Math.Pow(steelReinforcement.ContinuousSteelPositionFromCenter.Meters, 3) + alphaE * steelReinforcement.SteelTotalArea.SquareMeters * Math.Pow(this.Radius.Meters, 2)); // ( we can use a steiner rule by assimilating each bar to a discret bar or we do the following
                    break;
            }
            return inertiaReinforcement;
        }
        /// <summary>
        /// Parallel-axis transfer from the bottom reference to the homogenised centroid: Ic + Is −
        /// Ah·yG².
        /// </summary>
        private AreaMomentOfInertia GetInertiaHomogenised(AreaMomentOfInertia inertiaConcrete, AreaMomentOfInertia inertiaReinforcement, Area sectionHomogenized,
                                                                          Length positionOfHomogenisedSectionCenterFromBottomLevel)
        {
            return AreaMomentOfInertia.FromMetersToTheFourth(inertiaConcrete.MetersToTheFourth + inertiaReinforcement.MetersToTheFourth - sectionHomogenized.SquareMeters * Math.Pow(positionOfHomogenisedSectionCenterFromBottomLevel.Meters, 2));
        }
        /// <summary>
        /// U, W and T are the plain sums fed to the equilibrium solves; U has the same value as
        /// GetSectionHomogenized.
        /// </summary>
        private Area GetU(Area sectionConcrete, Area sectionReinforcement)
        {
            return sectionConcrete + sectionReinforcement;
        }
        private Volume GetW(Volume staticMomentConcrete, Volume staticMomentReinforcement)
        {
            return staticMomentConcrete + staticMomentReinforcement;
        }
        private AreaMomentOfInertia GetT(AreaMomentOfInertia inertiaConcrete, AreaMomentOfInertia inertiaReinforcement)
        {
            return inertiaConcrete + inertiaReinforcement;
        }
        #endregion
    }
    /// <summary>
    /// Stress line with slope in MPa/m and ordinate in MPa, returned by the two methods that fix
    /// the line and integrate the resisting N and M.
    /// </summary>
    public class SlsStressDiagramHomogenized : ScageBusinessLibrary.Results.Circular.Line
    {
        public SlsStressDiagramHomogenized(double slope, double ordinateAtOrigin) : base(slope, ordinateAtOrigin) { }
        public Length NullStressLevel { get; set; }
        public Angle PhiAtNeutralAxis { get; set; }
        public Length CompressedHeigth { get; set; }
        public IResistantResultantTorsor ResistantResultantTorsor { get; set; }
        public Pressure OrdinateAtOriginFromCenter { get; set; }
    }
    /// <summary>
    /// Stress line returned by GetSlsStressDiagramLine; the internal setters are only assignable
    /// inside this assembly.
    /// </summary>
    public class SlsStressDiagramLine : ScageBusinessLibrary.Results.Circular.Line
    {

        public SlsStressDiagramLine(double slope, double ordinateAtOrigin) : base(slope, ordinateAtOrigin) { }
        public EnumTopBottom ConcreteCompressedSide { get; set; }
        public Length NullStressLevel { get; set; }
        public Angle PhiAtNeutralAxis { get; set; }
        public Length CompressedHeigth { get; set; }
        public NeutralAxis InitialNeutralAxis { get; internal set; }
        public List<Point2D> IntersectionPointsWithCircle { get; set; }
        public ScageBusinessLibrary.Results.Circular.Line TangentParallelAxisToNeutralAxis { get; internal set; }
        public IAppliedTorsor AppliedTorsor { get; internal set; }
        public Pressure OrdinateAtOriginFromCenter { get; set; }
    }
    /// <summary>
    /// Of these settings, the calculator reads CircularSection, AlphaE, SteelReinforcement,
    /// ConcreteSlsMaxStressAllowed and SteelSlsMaxStressAllowed.
    /// </summary>
    public class SlsStressDiagramInput
    {
        public CircularSection CircularSection { get; set; }
        public double AlphaE { get; set; }
        public EnumSlsSituation SlsSituation { get; set; }
        public ICircularSteelReinforcementDescription SteelReinforcement { get; set; }
        public Pressure ConcreteSlsMaxStressAllowed { get; set; }
        public Pressure ConcreteSlsMeanStressAllowed { get; set; }
        public Pressure SteelSlsMaxStressAllowed { get; set; }
        public Pressure SteelSlsFullOnTensionStressAllowed { get; set; }
        public bool EnsureMeanCompressionStressConcrete { get; internal set; }
    }
    /// <summary>
    /// Plain holder for concrete and steel top/bottom stresses and the stress at the section
    /// centre.
    /// </summary>
    public class MaterialStressSet
    {
        public MaterialStressTopBottomSet Concrete { get; set; }
        public MaterialStressTopBottomSet Steel { get; set; }
        public Pressure StressCenterOfSection { get; set; }
    }
}
