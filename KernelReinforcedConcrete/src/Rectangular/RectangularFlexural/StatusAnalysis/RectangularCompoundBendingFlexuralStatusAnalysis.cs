/*
 * Classifies one face of a rectangular section under combined axial load and bending as fully on
 * tension, fully compressed, partially compressed, simple axial or needing no reinforcement.
 * GetCompoundBendingStatus computes one-side results for both faces and copies the requested
 * face's moments, eccentricities and axial load into properties. GetStatusOnOneSide then picks a
 * status through GetSideStatus. The private tests read those properties, so they are only
 * meaningful after that copy step, and the SLS path also writes Mser and MserLim. An axial load
 * above zero counts as compression and one below zero as tension.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using System.Linq;
using UnitsNet;
using static ScageBusinessLibrary.Loads.EnumBendingSign;
using static ScageBusinessLibrary.Shared.EnumSlsUls;
using static ScageBusinessLibrary.Wall.EnumCompoundBendingStatus;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis
{
	public class RectangularCompoundBendingFlexuralStatusAnalysis
	{
        private readonly IRectangularDesignParameters DesignParameters;
        private readonly IRectangularSectionGeometry RectangularSection;
        public IConcreteDesign ConcreteDesignUls { get; }
        public IConcreteDesign ConcreteDesignSls { get; }
        public RectangularCompoundBendingFlexuralStatusAnalysis(IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSectionGeometry, IConcreteDesign concreteDesignUls, IConcreteDesign concreteDesignSls)
        {
            DesignParameters = designParameters;
            RectangularSection = rectangularSectionGeometry;
            ConcreteDesignUls = concreteDesignUls;
            ConcreteDesignSls = concreteDesignSls;
        }

        /// <summary>
        /// Both faces are always computed, because the final status of one face depends on whether
        /// the opposite face carries moment.
        /// </summary>
        public EnumCompoundBendingStatus GetCompoundBendingStatus(EnumBendingSign bendingSign, EnumSlsUls combination)
        {
            // Set first because GetSideStatus reads this property when the centroid moment is
            // zero.
            AxialLoad = GetAxialLoad(combination);

            var analysisPos = new RectangularCompoundBendingStatusAnalysisOnOneSide(Positive, combination, DesignParameters, RectangularSection);
            var resultsPos = analysisPos.GetResults();
            var analysisNeg = new RectangularCompoundBendingStatusAnalysisOnOneSide(Negative, combination, DesignParameters, RectangularSection);
            var resultsNeg = analysisNeg.GetResults();
            var currentResults = bendingSign == Positive ? resultsPos : resultsNeg;
            // These copies must come before GetStatusOnOneSide: IsFullyOnTension and
            // IsEccentricityFromCentreOfGravityInsideSteelSections read
            // EccentricityFromCentreOfGravity, and IsFullyCompressedSls reads
            // BendingFromTensionSteel.
            BendingFromCentreOfGravity = currentResults.BendingFromCentreOfGravity;
            BendingFromTensionSteel = currentResults.BendingFromTensionSteel;
            EccentricityFromCentreOfGravity = currentResults.EccentricityFromCentreOfGravity;
            EccentricityFromTensionSteel = currentResults.EccentricityFromTensionSteel;
            return GetStatusOnOneSide(bendingSign, combination, resultsPos, resultsNeg);
        }

        /// <summary>
        /// If this face only comes out as SectionIsAdequate while the opposite face carries moment,
        /// the result is ReinforcementNoNeeded. Any other status, or an opposite face with zero
        /// moment, is returned as it is.
        /// </summary>
        private EnumCompoundBendingStatus GetStatusOnOneSide(EnumBendingSign bendingSign, EnumSlsUls combination, IRectangularCompoundBendingStatusAnalysisResults positiveSide, IRectangularCompoundBendingStatusAnalysisResults negativeSide)
        {
            // Only the requested face is evaluated; the other status stays at the enum default and
            // is never returned.
            var positiveStatus = bendingSign == Positive ? GetSideStatus(bendingSign, positiveSide, combination) : default(EnumCompoundBendingStatus);
            var negativeStatus = bendingSign != Positive ? GetSideStatus(bendingSign, negativeSide, combination) : default(EnumCompoundBendingStatus);
            if (bendingSign == Positive)
            {
                // Example: the positive face has zero moment and N 0.3 MN, so it comes out
                // SimpleCompressed; a negative-face moment of -0.05 MN·m then turns the result
                // into ReinforcementNoNeeded.
                if (!new[] { EnumCompoundBendingStatus.SimpleTension, SimpleCompressed }.Contains(positiveStatus) || negativeSide.BendingFromCentreOfGravity.MeganewtonMeters == 0)
                {
                    return positiveStatus;
                }
                else
                {
                    return ReinforcementNoNeeded;
                }
            }
            else
            {
                if (!new[] { EnumCompoundBendingStatus.SimpleTension, SimpleCompressed }.Contains(negativeStatus) || positiveSide.BendingFromCentreOfGravity.MeganewtonMeters == 0)
                {
                    return negativeStatus;
                }
                else
                {
                    return ReinforcementNoNeeded;
                }
            }
		}

        /// <summary>
        /// With zero moment about the centroid the status comes from the axial load alone:
        /// compression gives SimpleCompressed, tension gives SimpleTension,
        /// and none gives ReinforcementNoNeeded.
        /// </summary>
        private EnumCompoundBendingStatus GetSideStatus(EnumBendingSign bendingSign, IRectangularCompoundBendingStatusAnalysisResults side, EnumSlsUls combination)
        {
            EnumCompoundBendingStatus status;
            // The tests run in a fixed order and the first match wins: fully on tension, then
            // fully compressed, then partially compressed, with the ULS or SLS variant chosen by
            // the combination.
            if (side.BendingFromCentreOfGravity.MeganewtonMeters != 0)
            {
                if (IsFullyOnTension(combination))
                {
                    status = EnumCompoundBendingStatus.FullyOnTension;
                }
                else if (combination == Uls ? IsFullyCompressedUls(bendingSign, side) : IsFullyCompressedSls(bendingSign))
                {
                    status = bendingSign == Positive ? FullyCompressedOnTop : FullyCompressedOnBottom;
                }
                else if (combination == Uls ? IsPartiallyCompressedUls(bendingSign, side) : IsPartiallyOnTensionSls(bendingSign, side))
                {
                    status = bendingSign == Positive ? PartiallyCompressedOnTop : PartiallyCompressedOnBottom;
                }
                else
                {
                    status = PartiallyCompressedOnTop;
                }
            }
            else
            {
                // Example: with zero moment, N = 0.3 MN gives SimpleCompressed and N = -0.3 MN
                // gives SimpleTension.
                status = AxialLoad.Meganewtons != 0 ? (AxialLoad.Meganewtons > 0 ? SimpleCompressed : EnumCompoundBendingStatus.SimpleTension) : ReinforcementNoNeeded;
            }
            return status;
        }

        private bool IsReinforcementNeededForUls(Force N, Torque bendingFromCentreOfGravity, Length B, Length d, Length Ht, IConcreteDesign concrete)
        {
            var fcu = concrete.GetFcu(DesignParameters.UlsSituation);
            return N <= 0.81 * B * Ht * fcu && Math.Abs(bendingFromCentreOfGravity.MeganewtonMeters) < N.Meganewtons * d.Meters * (1 - 0.514 * N.Meganewtons / B.Meters / d.Meters / fcu.Megapascals)
                    || N > 0.81 * B * Ht * fcu && Math.Abs(bendingFromCentreOfGravity.MeganewtonMeters) < 0.35714285714285715 - N / B / Ht / fcu * (0.8571428571428571 - d / Ht);
        }

        /// <summary>
        /// Zc is the thickness less the tension-side cover (Dbottom for positive bending), and d is
        /// the opposite cover. MCu is negated for negative bending so both faces compare the same
        /// way. With b 1 m, Ht 0.20 m, both covers 0.03 m and fcu 14.2 MPa, the limit is (0.337 −
        /// 0.1215) × 1 × 0.04 × 14.2 ≈ 0.122 MN·m. N 1.0 MN and MCu 0.05 MN·m give 0.14 − 0.05 =
        /// 0.09, which is within the limit.
        /// </summary>
        private bool IsPartiallyCompressedUls(EnumBendingSign bendingSign, IRectangularCompoundBendingStatusAnalysisResults side)
        {
            var b = RectangularSection.Width.Meters;
            var Ht = RectangularSection.Thickness.Meters;
            var D = bendingSign == Positive ? DesignParameters.SteelPositionModule1.Dbottom.Meters : DesignParameters.SteelPositionModule1.Dtop.Meters;
            var d = bendingSign == Positive ? DesignParameters.SteelPositionModule1.Dtop.Meters : DesignParameters.SteelPositionModule1.Dbottom.Meters;
            var Zc = Ht - D;
            var N = side.AxialLoad.Meganewtons;
            var MCu = bendingSign == Positive ? side.BendingFromTensionSteel.MeganewtonMeters : -side.BendingFromTensionSteel.MeganewtonMeters;
            var fcu = ConcreteDesignUls.GetFcu(DesignParameters.UlsSituation).Megapascals;
            // Uses the same expression as IsFullyCompressedUls with <= in place of >, so for equal
            // inputs the two tests are exact opposites.
            return (Zc - d) * N - MCu <= (0.337 - 0.81 * d / Ht) * b * Math.Pow(Ht, 2) * fcu;
        }

        private bool IsPartiallyOnTensionSls(EnumBendingSign bendingSign, IRectangularCompoundBendingStatusAnalysisResults side)
        {
            // A zero or compressive axial load compares the steel moment with MserLim and stores
            // both values. A tensile load counts as partially on tension only when the centroid
            // eccentricity lies outside the band between the two steel layers.
            if (side.AxialLoad.Meganewtons>=0)
            {
                Mser = side.BendingFromTensionSteel;
                MserLim = GetMserLim(bendingSign);
                return Math.Abs(Mser.MeganewtonMeters) <= MserLim.MeganewtonMeters;
            }

            return !IsEccentricityFromCentreOfGravityInsideSteelSections();
        }

        private bool IsEccentricityFromCentreOfGravityInsideSteelSections()
        {
            Length h0 = RectangularSection.Thickness;
            Length Dbottom = DesignParameters.SteelPositionModule1.Dbottom;
            // The band runs from -h/2 + Dbottom, inclusive, to h/2 - Dtop, exclusive; with h 0.30
            // m and both covers 0.05 m it is [-0.10, 0.10) m.
            Length bottomPositionLimit = -h0 / 2 + Dbottom;
            Length Dtop = DesignParameters.SteelPositionModule1.Dtop;
            Length topPositionLimit = h0 / 2 - Dtop;
            return bottomPositionLimit <= EccentricityFromCentreOfGravity && EccentricityFromCentreOfGravity < topPositionLimit;
        }

        private bool IsFullyCompressedSls(EnumBendingSign bendingSign)
        {
            Length b = RectangularSection.Width;
            Length h0 = RectangularSection.Thickness;
            Length steelPosition = bendingSign == Positive ? DesignParameters.SteelPositionModule1.Dbottom : DesignParameters.SteelPositionModule1.Dtop;
            // Distance from the opposite face to the steel on the tension side for this sign.
            Length steelPositionOpposite = h0 - steelPosition;
            // Computes 0.5·h0/d'·(1 − h0/(3d'))·b·d'²·σ in MN·m, from metres and MPa, where d' is
            // the distance above.
            var Msercstrmax = Torque.FromMeganewtonMeters(0.5 * h0.Meters / steelPositionOpposite.Meters * (1 - h0.Meters / 3 / steelPositionOpposite.Meters) * b.Meters * Math.Pow(steelPositionOpposite.Meters, 2) * ConcreteDesignSls.SlsSigmaMaxAllowed.Megapascals);
            // Reads the BendingFromTensionSteel property rather than a side argument, so it relies
            // on GetCompoundBendingStatus having copied the requested face's values.
            return Math.Abs(BendingFromTensionSteel.MeganewtonMeters) > Msercstrmax.MeganewtonMeters;
        }

        private bool IsFullyCompressedUls(EnumBendingSign bendingSign, IRectangularCompoundBendingStatusAnalysisResults side)
        {
            var b = RectangularSection.Width.Meters;
            var Ht = RectangularSection.Thickness.Meters;
            var D = bendingSign == Positive ? DesignParameters.SteelPositionModule1.Dbottom.Meters : DesignParameters.SteelPositionModule1.Dtop.Meters;
            var d = bendingSign == Positive ? DesignParameters.SteelPositionModule1.Dtop.Meters : DesignParameters.SteelPositionModule1.Dbottom.Meters;
            var Zc = Ht - D;
            var N = side.AxialLoad.Meganewtons;
            var MCu = bendingSign == Positive ? side.BendingFromTensionSteel.MeganewtonMeters : -side.BendingFromTensionSteel.MeganewtonMeters;
            var fcu = ConcreteDesignUls.GetFcu(DesignParameters.UlsSituation).Megapascals;
            return (Zc - d) * N - MCu > (0.337 - 0.81 * d / Ht) * b * Math.Pow(Ht, 2) * fcu;
        }

        /// <summary>
        /// Requires tension with the eccentricity inside the same steel band as
        /// IsEccentricityFromCentreOfGravityInsideSteelSections; GetSideStatus checks it first for
        /// both combinations.
        /// </summary>
        private bool IsFullyOnTension(EnumSlsUls combination)
        {
            Force axialLoad = GetAxialLoad(combination);
            Length h0 = RectangularSection.Thickness;
            Length Dbottom = DesignParameters.SteelPositionModule1.Dbottom;
            Length bottomPositionLimit = -h0 / 2 + Dbottom;
            Length Dtop = DesignParameters.SteelPositionModule1.Dtop;
            Length topPositionLimit = h0 / 2 - Dtop;
            return axialLoad.Meganewtons <0 && bottomPositionLimit <= EccentricityFromCentreOfGravity && EccentricityFromCentreOfGravity < topPositionLimit;
        }

        private Torque GetMserLim(EnumBendingSign bendingSign)
        {
            Length h0 = RectangularSection.Thickness;
            Length steelPosition = bendingSign == Positive ? DesignParameters.SteelPositionModule1.Dbottom : DesignParameters.SteelPositionModule1.Dtop;
            Length steelPositionOpposite = h0 - steelPosition;
            // Computes b·d'²·σ/3; with b 1 m, h0 0.30 m, cover 0.05 m and σ 15 MPa this is 1 ×
            // 0.0625 × 15 / 3 = 0.3125 MN·m.
            return Torque.FromMeganewtonMeters((1.0/3) * RectangularSection.Width.Meters * Math.Pow(steelPositionOpposite.Meters, 2) * ConcreteDesignSls.SlsSigmaMaxAllowed.Megapascals);
        }

		public double MuCu { get; internal set; }
		public double MuBC { get; internal set; }
		/// <summary>
		/// Written only by IsPartiallyOnTensionSls when the axial load is zero or compressive,
		/// together with MserLim.
		/// </summary>
		public Torque Mser { get; internal set; }

        public Torque MserLim { get; internal set; }

        /// <summary>
        /// Copied from the requested face by GetCompoundBendingStatus.
        /// </summary>
        public Length EccentricityFromCentreOfGravity { get; internal set; }
        public Length EccentricityFromTensionSteel { get; internal set; }
        public Force AxialLoad { get; internal set; }

        /// <summary>
        /// IsFullyOnTension also calls this directly, so that test does not depend on the AxialLoad
        /// property.
        /// </summary>
        private Force GetAxialLoad(EnumSlsUls combination)
        {
            return combination == Uls ? DesignParameters.LoadSection.Uls.N : DesignParameters.LoadSection.Sls.N;
        }

        public Torque BendingFromCentreOfGravity { get; internal set; }
        public Torque BendingFromTensionSteel { get; internal set; }
    }
}
