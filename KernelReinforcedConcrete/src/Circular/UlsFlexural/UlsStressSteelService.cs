/*
 * Computes the steel reinforcement's axial force and moment for one ULS strain diagram of a
 * circular section. GetSteelContribution handles discrete bars by summing them one at a time from
 * their signed distance to the neutral axis. It handles a continuous steel ring by splitting it
 * into angle zones at the points where its strain reaches ±EpsilonE. The stress for a given strain
 * comes from the steel design, and the results are returned as Ns and Ms.
 */
using KernelReinforcedConcrete.Circular.Shared;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class UlsStressSteelService
    {
        public UlsStressSteelService(CircularSection circularSection, ISteelDesign steelDesign)
        {
            CircularSection = circularSection;
            SteelDesign = steelDesign;
        }

        private CircularSection CircularSection { get; }
        private ISteelDesign SteelDesign { get; }

        public SteelContributionResults GetSteelContribution(StrainDiagram strainDiagram, NeutralAxis neutralAxis, ICircularSteelReinforcementDescription circularSteelReinforcementDescription)
        {
            SteelContributionResults steelContributionResults;

            // Any distribution other than Discrete is handled as continuous reinforcement.
            if (circularSteelReinforcementDescription.SteelReinforcementDistribution == EnumCircularSteelReinforcementDistribution.Discrete)
            {
                steelContributionResults = GetDiscretSteelContribution(strainDiagram,
                    neutralAxis,
                    circularSteelReinforcementDescription.PositionedBars,
                    circularSteelReinforcementDescription.AvailableSectionRatio);
            }
            else //continuous
            {
                steelContributionResults = GetContinuousSteelContribution(strainDiagram,
                    circularSteelReinforcementDescription.ContinuousSteelLinearDensity,
                    circularSteelReinforcementDescription.ContinuousSteelPositionFromCenter);
            }

            return steelContributionResults;
        }

        /// <summary>
        /// positionedBarItems and availableSectionRatio are read by the same index, so the ratio
        /// list must have at least as many entries as there are bars. The neutral axis becomes a
        /// line from its A and B coefficients with constant 0, and each bar's signed distance to it
        /// is the level used for both strain and lever arm.
        /// </summary>
        private SteelContributionResults GetDiscretSteelContribution(StrainDiagram strainDiagram, NeutralAxis neutralAxis, List<IPositionedBarType> positionedBarItems, List<double> availableSectionRatio)
        {
            Line neutralCamberLine = new Line(neutralAxis.A, neutralAxis.B, 0);

            Force Ns = Force.Zero;
            Torque Ms = Torque.Zero;
            for (int i = 0; i < positionedBarItems.Count; i++)
            {
                IPositionedBarType positionedBarItem = positionedBarItems[i];

                //Distances are positives at right of neutral axes, and negatives in the contrary
                Length xBarItem = positionedBarItem.X;
                Length yBarItem = positionedBarItem.Y;
                Length levelPositiveAtRightOfNeutralAxis = Length.FromMeters(neutralCamberLine.GetDistanceFromPoint(xBarItem.Meters, yBarItem.Meters, absoluteValue: false));

                //Invert neutral axis in order to calc the correct value of strain and change signals
                if (strainDiagram.IsInversed) levelPositiveAtRightOfNeutralAxis *= -1;

                //Strain
                double strain = strainDiagram.GetStrainAtLevel(levelPositiveAtRightOfNeutralAxis);
                bool strainHasChangedSignal = strain < 0;

                //Force
                Pressure stress = SteelDesign.Sigma(Math.Abs(strain));
                // The ratio scales the bar's nominal area; for example, 0.5 of a 314 mm² bar
                // counts as 157 mm².
                Area area = availableSectionRatio[i] * positionedBarItem.BarType.NominalSection;
                Force f = stress * area;
                if (strainHasChangedSignal) f *= -1;
                // Signed force times signed distance to the neutral axis gives this bar's moment.
                Torque M = f * levelPositiveAtRightOfNeutralAxis;

                //Acumm
                Ns += f;
                Ms += M;
            }

            return new SteelContributionResults
            {
                Ns = Ns,
                Ms = Ms,
            };
        }

        /// <summary>
        /// The ring of steel at steelPositionRadius is split by angle from the top. From 0 to Phi2
        /// (strain EpsilonE) the stress is +Fyd, from Phi2 to Phi3 (strain −EpsilonE) it follows
        /// the strain diagram, and from Phi3 to π it is −Fyd. A zone narrower than 0.0001 rad is
        /// skipped, so when a strain limit is clamped to the top or bottom of the ring, the
        /// matching zone drops out.
        /// </summary>
        private SteelContributionResults GetContinuousSteelContribution(StrainDiagram strainDiagram, Area steelLinearDensity, Length steelPositionRadius)
        {
            PolarPoint initialAngle = new PolarPoint
            {
                Level = CircularSection.Radius,
                Angle = Angle.Zero
            };
            PolarPoint intermediateAngle = GetPhi2(strainDiagram, steelPositionRadius);
            PolarPoint intermediateAngle2 = GetPhi3(strainDiagram, steelPositionRadius);
            PolarPoint finalAngle = new PolarPoint
            {
                Level = -CircularSection.Radius,
                Angle = Angle.FromRadians(Math.PI)
            };

            CircularContinuousSteelReinforcementEffortsUlsCalculator circularContinuousSteelReinforcementEffortsUlsCalculator = new CircularContinuousSteelReinforcementEffortsUlsCalculator(SteelDesign);
            Force Ns = Force.Zero;
            Torque Ms = Torque.Zero;

            if (!IsTheSamePolarPoint(initialAngle, intermediateAngle))
            {
                Ns += circularContinuousSteelReinforcementEffortsUlsCalculator.NsRectangularStressBlock(steelPositionRadius, steelLinearDensity, SteelDesign.Fyd, initialAngle.Angle, intermediateAngle.Angle);
                Ms += circularContinuousSteelReinforcementEffortsUlsCalculator.MsRectangularStressBlock(steelPositionRadius, steelLinearDensity, SteelDesign.Fyd, initialAngle.Angle, intermediateAngle.Angle);
            }

            if (!IsTheSamePolarPoint(intermediateAngle, intermediateAngle2))
            {
                Ns += circularContinuousSteelReinforcementEffortsUlsCalculator.NsTriangularStressBlock(steelPositionRadius, steelLinearDensity, strainDiagram, intermediateAngle.Angle, intermediateAngle2.Angle);
                Ms += circularContinuousSteelReinforcementEffortsUlsCalculator.MsTriangularStressBlock(strainDiagram, steelPositionRadius, steelLinearDensity, intermediateAngle.Angle, intermediateAngle2.Angle);
            }

            if (!IsTheSamePolarPoint(intermediateAngle2, finalAngle))
            {
                Ns += circularContinuousSteelReinforcementEffortsUlsCalculator.NsRectangularStressBlock(steelPositionRadius, steelLinearDensity, -SteelDesign.Fyd, intermediateAngle2.Angle, finalAngle.Angle);
                Ms += circularContinuousSteelReinforcementEffortsUlsCalculator.MsRectangularStressBlock(steelPositionRadius, steelLinearDensity, -SteelDesign.Fyd, intermediateAngle2.Angle, finalAngle.Angle);
            }

            return new SteelContributionResults
            {
                Ns = Ns,
                Ms = Ms,
            };
        }

        /// <summary>
        /// Compares angles only, within 0.0001 rad; levels are ignored.
        /// </summary>
        private bool IsTheSamePolarPoint(PolarPoint phi1, PolarPoint phi2) => Math.Abs(phi1.Angle.Radians - phi2.Angle.Radians) < 0.0001;

        private PolarPoint GetPhi2(StrainDiagram strainDiagram, Length steelPositionRadius)
        {
            double targetStrain = SteelDesign.EpsilonE;
            return GetAngleFromEpsilon(strainDiagram, targetStrain, steelPositionRadius);
        }

        private PolarPoint GetPhi3(StrainDiagram strainDiagram, Length steelPositionRadius)
        {
            double targetStrain = -SteelDesign.EpsilonE;
            return GetAngleFromEpsilon(strainDiagram, targetStrain, steelPositionRadius);
        }

        /// <summary>
        /// Finds the level on the strain diagram where the target strain occurs and turns it into
        /// an angle on the steel ring. If that level comes back as double.MaxValue metres, it is
        /// replaced by the bottom of the ring when the target is negative and OrdinateAtOrigin is
        /// positive, and by the top otherwise. Other levels are clamped to [−r, r] so the cosine
        /// stays valid.
        /// </summary>
        private PolarPoint GetAngleFromEpsilon(StrainDiagram strainDiagram, double targetStrain, Length steelPositionRadius)
        {
            Length level = strainDiagram.GetLevelOfStrain(targetStrain);

            if (level.Meters == double.MaxValue)
            {
                level = (targetStrain < 0 && strainDiagram.OrdinateAtOrigin > 0) ? -steelPositionRadius : steelPositionRadius;
            }
            else if (steelPositionRadius < level)
            {
                level = steelPositionRadius;
            }
            if (level < -steelPositionRadius) level = -steelPositionRadius;

            return new PolarPoint
            {
                Level = level,
                Angle = GetAngle(level, steelPositionRadius)
            };
        }

        /// <summary>
        /// Angle from the top of the ring; for example, a level of 0.2 m on a 0.4 m radius gives
        /// acos(0.5) = π/3.
        /// </summary>
        private Angle GetAngle(Length level, Length radius) => Angle.FromRadians(Math.Acos(level / radius));
    }
}
