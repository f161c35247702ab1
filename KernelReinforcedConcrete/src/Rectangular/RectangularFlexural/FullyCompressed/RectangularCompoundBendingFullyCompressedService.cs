/*
 * Designs the reinforcement of a rectangular section that is fully compressed under axial load and
 * bending, for one bending sign per call. For SLS, GetResults hands the stored status to
 * RectangularSlsDesignService. For ULS, it first fills the shared fields M1, Fcu, Xi, MuCu, AlphaR
 * and MuR, then picks a zone from the sign of Xi. Xi at or above zero goes to the zone 4 solution,
 * which derives a compressed depth from Xi. A negative Xi goes to the zone 5 solution, which uses
 * a uniform 2E-3 strain. GetCompletFlexuralResults then maps the zone result onto top and bottom
 * steel for the sign.
 */
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Shared;
using UnitsNet;
using System;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared;
using ScageBusinessLibrary.Results.Design.Sls;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using ScageBusinessLibrary.Results.Design.Uls;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.FullyCompressed
{
    /// <summary>
    /// Each ULS run of GetResults keeps its working values in private properties and overwrites the
    /// previous ones, so two calls running at once on one instance would mix their values.
    /// </summary>
    internal class RectangularCompoundBendingFullyCompressedService
    {
        /// <summary>
        /// Only stores the inputs without checking them; nothing is computed until GetResults runs.
        /// </summary>
        public RectangularCompoundBendingFullyCompressedService(IRectangularDesignParameters designParametersInitial,
            IDesignMaterials designMaterials,
            IRectangularCompoundBendingFlexuralStatus compoundBendingFlexuralStatus,
            IRectangularSectionGeometry rectangularSection,
            EnumCalculationSide calculationSide,
            IDictionary<Enum, IPartialFactorSet> partialFactorsGetter,
            bool muLuGraphicsRequested)
        {
            _designParameters = designParametersInitial;
            _designMaterials = designMaterials;
            _compoundBendingFlexuralStatus = compoundBendingFlexuralStatus;
            _rectangularSection = rectangularSection;
            _calculationSide = calculationSide;
            _partialFactorsGetter = partialFactorsGetter;
            _muLuGraphicsRequested = muLuGraphicsRequested;
        }

        /// <summary>
        /// Fills only the Sls part or only the Uls part of the returned SectionResults, depending
        /// on combination; any other combination value returns it empty. The geometry is built for
        /// the given bending sign, so every steel position below is the one for that sign.
        /// </summary>
        public ISectionResults GetResults(EnumBendingSign bendingSign, EnumSlsUls combination)
        {
            SectionResults sectionResults = new SectionResults();
            IGeometryAnalysis geometricAnalysis = new GeometryAnalysis(_designParameters, _rectangularSection, bendingSign);
            switch (combination)
            {
                case EnumSlsUls.Sls:
                    {
                        // Here combination is always Sls, so only the two SLS statuses can be
                        // picked.
                        var compoundBendingStatus = GetFlexuralStatus(bendingSign, combination, _compoundBendingFlexuralStatus);

                        var rectangularBendingSlsDesign = new RectangularSlsDesignService(_designParameters, _rectangularSection, _designMaterials.SteelDesignSls, bendingSign, _designMaterials.ConcreteDesignSls, true, geometricAnalysis, compoundBendingStatus);
                        var designResultsSlsFlexural = rectangularBendingSlsDesign.CalculateSection();

                        // A positive sign puts the flexural result in the first slot and a
                        // negative sign in the second, leaving the other slot null.
                        sectionResults.Design.Sls = bendingSign == EnumBendingSign.Positive ? new SectionDesignResultsSls(EnumCalculationSide.Positive, designResultsSlsFlexural, null) : new SectionDesignResultsSls(EnumCalculationSide.Positive, null, designResultsSlsFlexural);
                    }
                    break;
                case EnumSlsUls.Uls:
                    var calculationSidesToBeCalculated = new RectangularFlexuralCalculationSidesToBeCalculated(positiveSideHasToBeCalculated: bendingSign == EnumBendingSign.Positive, negativeSideHasToBeCalculated: bendingSign == EnumBendingSign.Negative);
                    EnumCalculationSide bendingSignToCalculate = bendingSign == EnumBendingSign.Positive ? EnumCalculationSide.Positive : EnumCalculationSide.Negative;

                    // The order of these steps matters. The zone methods read M1 and Fcu, and
                    // GetCompletFlexuralResults reads MuCu and MuR, so all of them must be set
                    // before those calls. At this point GetM1 always takes the ULS loads.
                    M1 = GetM1(combination, bendingSign, geometricAnalysis.BottomSteelPositionFromTop);
                    Fcu = _designMaterials.ConcreteDesignUls.GetFcu(_designParameters.UlsSituation);
                    Xi = GetXi(geometricAnalysis.TopSteelPositionFromTop, _rectangularSection.Thickness, geometricAnalysis.BottomSteelPositionFromTop, _designParameters.LoadSection.Uls.N, M1, _rectangularSection.Width, Fcu);
                    // Must follow the M1 assignment, since the reduced moment is computed from M1.
                    MuCu = GetMucu(M1, _rectangularSection.Width, geometricAnalysis.BottomSteelPositionFromTop);
                    AlphaR = GetAlphaR(_designMaterials.ConcreteDesignUls.EpsilonCu2, _designMaterials.SteelDesignUls.EpsilonE);
                    MuR = GetMuR(_designMaterials.ConcreteDesignUls.Lambda, AlphaR);

                    ISectionDesignResultsUlsFlexural ulsDesignResults;
                    // Xi exactly zero still takes the zone 4 branch.
                    if (Xi >= 0)
                    {
                        ulsDesignResults = GetUlsRectangularBendingDesignZone4(geometricAnalysis, Xi);
                    }
                    else
                    {
                        ulsDesignResults = GetUlsRectangularBendingDesignZone5(geometricAnalysis);
                    }
                    // The zone result is rebuilt into a sign-aware result and is not returned as
                    // it is.
                    ISectionDesignResultsUlsFlexural designResultsUlsFlexural = GetCompletFlexuralResults(bendingSign, ulsDesignResults);
                    sectionResults.Design.Uls = bendingSign == EnumBendingSign.Positive ? new SectionDesignResultsUls(bendingSignToCalculate, designResultsUlsFlexural, null) : new SectionDesignResultsUls(bendingSignToCalculate, null, designResultsUlsFlexural);
                    break;
            }
            return sectionResults;
        }

        private IRectangularDesignParameters _designParameters { get; }
        private IDesignMaterials _designMaterials { get; }
        private IRectangularCompoundBendingFlexuralStatus _compoundBendingFlexuralStatus { get; }
        private IRectangularSectionGeometry _rectangularSection { get; }
        private EnumCalculationSide _calculationSide { get; }
        private IDictionary<Enum, IPartialFactorSet> _partialFactorsGetter { get; }
        private bool _muLuGraphicsRequested { get; }

        /// <summary>
        /// Working values from the last ULS run of GetResults; until such a run they hold their
        /// defaults.
        /// </summary>
        private Torque M1 { get; set; }
        private double Xi { get; set; }
        private Pressure Fcu { get; set; }
        private double MuCu { get; set; }
        public double AlphaR { get; set; }
        public double MuR { get; set; }

        /// <summary>
        /// Picks the stored status for the sign and combination; any other value falls back to
        /// None.
        /// </summary>
        private EnumCompoundBendingStatus GetFlexuralStatus(EnumBendingSign bendingSign, EnumSlsUls combination, IRectangularCompoundBendingFlexuralStatus compoundBendingFlexuralStatus)
        {
            EnumCompoundBendingStatus compoundBendingStatus = EnumCompoundBendingStatus.None;
            switch (bendingSign)
            {
                case EnumBendingSign.Positive:
                    switch (combination)
                    {
                        case EnumSlsUls.Uls:
                            compoundBendingStatus = compoundBendingFlexuralStatus.UlsFlexuralStatusPositive;
                            break;
                        case EnumSlsUls.Sls:
                            compoundBendingStatus = compoundBendingFlexuralStatus.SlsFlexuralStatusPositive;
                            break;
                    }
                    break;
                case EnumBendingSign.Negative:
                    switch (combination)
                    {
                        case EnumSlsUls.Uls:
                            compoundBendingStatus = compoundBendingFlexuralStatus.UlsFlexuralStatusNegative;
                            break;
                        case EnumSlsUls.Sls:
                            compoundBendingStatus = compoundBendingFlexuralStatus.SlsFlexuralStatusNegative;
                            break;
                    }
                    break;
            }

            return compoundBendingStatus;
        }
        /// <summary>
        /// Treats the whole section as being at a uniform strain of 2E-3, so both concrete faces
        /// and both steel layers share that value. As2 comes from moment balance about the bottom
        /// steel using M1. As1 comes from axial balance minus As2, so As2 must be found first.
        /// </summary>
        private ISectionDesignResultsUlsFlexural GetUlsRectangularBendingDesignZone5(IGeometryAnalysis geometryAnalysis)
        {
            UlsDesignRectangularBendingResults ulsDesignRectangularBendingResults = new UlsDesignRectangularBendingResults();

            ulsDesignRectangularBendingResults.LoadsSection = new LoadsSection(_designParameters.LoadSection);
            ulsDesignRectangularBendingResults.CompoundBendingStatus = EnumCompoundBendingStatus.FullyCompressed;
            ulsDesignRectangularBendingResults.EpsilonConcreteMax = 2E-3;
            ulsDesignRectangularBendingResults.EpsilonConcreteMin = 2E-3;
            ulsDesignRectangularBendingResults.As2Needed = true;

            ulsDesignRectangularBendingResults.EpsilonS2u = 2E-3;
            ulsDesignRectangularBendingResults.SigmaAs2 = _designMaterials.SteelDesignUls.Sigma(ulsDesignRectangularBendingResults.EpsilonS2u);
            ulsDesignRectangularBendingResults.As2Uls = CalculateAs2Zone5(_designParameters.LoadSection.Uls.N, M1, _rectangularSection.Width,
                _rectangularSection.Thickness, geometryAnalysis.BottomSteelPositionFromTop,
                geometryAnalysis.TopSteelPositionFromTop, Fcu, ulsDesignRectangularBendingResults.SigmaAs2);

            ulsDesignRectangularBendingResults.EpsilonS1 = 2E-3;
            ulsDesignRectangularBendingResults.SigmaAs1 = _designMaterials.SteelDesignUls.Sigma(ulsDesignRectangularBendingResults.EpsilonS2u);
            ulsDesignRectangularBendingResults.As1Uls = CalculateAs1Zone5(_designParameters.LoadSection.Uls.N, _rectangularSection.Width, _rectangularSection.Thickness,
                Fcu, ulsDesignRectangularBendingResults.SigmaAs2, ulsDesignRectangularBendingResults.As2Uls);

            return ulsDesignRectangularBendingResults;
        }
        /// <summary>
        /// Reduced moment M1 / (b d^2 fcu) in kN and metres; the parameter named b receives the
        /// section width from the caller.
        /// </summary>
        private double GetMucu(Torque m, Length b, Length bottomDistanceFromTop)
        {
            // Example: M1 = 560 kNm, b = 1 m, d = 0.27 m and fcu = 10000 kPa give 560 / 729, about
            // 0.768.
            return m.KilonewtonMeters / (b.Meters * Math.Pow(bottomDistanceFromTop.Meters, 2) * _designMaterials.ConcreteDesignUls.GetFcu(_designParameters.UlsSituation).KilonewtonsPerSquareMeter);
        }
        private double GetAlphaR(double epsilonCu2, double epsilonE)
        {
            // Example: epsilonCu2 = 0.0035 and epsilonE = 0.002 give 0.0035 / 0.0055, about 0.636.
            return (epsilonCu2) / (epsilonCu2 + epsilonE);
        }
        private double GetMuR(double lambda, double alphaR)
        {
            // Example: lambda = 0.8 and alphaR = 0.636 give 0.509 · (1 − 0.2545), about 0.380.
            return lambda * alphaR * (1 - lambda * alphaR / 2);
        }
        private Area CalculateAs2Zone5(Force n, Torque m1, Length width, Length thickness, Length bottomSteelPositionFromTop, Length topSteelPositionFromTop, Pressure fcu, Pressure sigmaAs2)
        {
            // Takes moments about the bottom steel. The concrete force b·h·fcu acts at mid-depth,
            // d − h/2 from that steel, and the rest of M1 goes to the top steel on lever arm d −
            // d'. Multiplying by 10^6, taking the ceiling and dividing back rounds the area up to
            // whole square millimetres. Example: M1 = 0.5 MNm, b = 1 m, h = 0.3 m, d = 0.27 m, d'
            // = 0.03 m, fcu = 10 MPa and σ = 400 MPa give (0.5 − 0.36) / 0.24 / 400 ≈ 1.458E-3 m²,
            // rounded up to 1459 mm².
            var area = Area.FromSquareMeters(Math.Ceiling((m1.MeganewtonMeters - (bottomSteelPositionFromTop.Meters - thickness.Meters / 2) * width.Meters * thickness.Meters * fcu.Megapascals) / (bottomSteelPositionFromTop.Meters - topSteelPositionFromTop.Meters) / sigmaAs2.Megapascals * Math.Pow(10, 6)) / Math.Pow(10, 6));
            return area;
        }
        private Area CalculateAs1Zone5(Force n, Length width, Length thickness, Pressure fcu, Pressure sigmaAs2, Area as2Uls)
        {
            // Axial balance: N minus the concrete force b·h·fcu, divided by the steel stress,
            // gives the total steel, and subtracting As2 leaves As1, rounded up to whole square
            // millimetres. With the same example and N = 4 MN, (4 − 3) / 400 = 2.5E-3 m², which
            // leaves about 1041 mm² after As2.
            var area = Area.FromSquareMeters(Math.Ceiling(((n.Meganewtons - width.Meters * thickness.Meters * fcu.Megapascals) / sigmaAs2.Megapascals - as2Uls.SquareMeters) * Math.Pow(10, 6)) / Math.Pow(10, 6));
            return area;
        }
        /// <summary>
        /// Derives the compressed depth and the top steel strain from xi, then sizes the top steel
        /// from axial balance and gives the bottom layer no steel. The concrete edge strains come
        /// from the linear strain profile through the top steel. At depth y the strain is
        /// EpsilonS2u · (xu − y) / (xu − d'), evaluated at y = 0 and at y = h.
        /// </summary>
        private ISectionDesignResultsUlsFlexural GetUlsRectangularBendingDesignZone4(IGeometryAnalysis geometryAnalysis, double xi)
        {
            UlsDesignRectangularBendingResults ulsDesignRectangularBendingResults = new UlsDesignRectangularBendingResults();

            ulsDesignRectangularBendingResults.LoadsSection = new LoadsSection(_designParameters.LoadSection);
            ulsDesignRectangularBendingResults.CompoundBendingStatus = EnumCompoundBendingStatus.FullyCompressed;
            ulsDesignRectangularBendingResults.CompressedConcreteHeightReal = CalculateXu(_rectangularSection.Thickness, xi);


            ulsDesignRectangularBendingResults.As2Needed = true;
            ulsDesignRectangularBendingResults.EpsilonS2u = CalculateEpsilonAsTop(geometryAnalysis.TopSteelPositionFromTop, _rectangularSection.Thickness, xi);
            ulsDesignRectangularBendingResults.SigmaAs2 = _designMaterials.SteelDesignUls.Sigma(ulsDesignRectangularBendingResults.EpsilonS2u);
            ulsDesignRectangularBendingResults.As2Uls = CalculateAs2Zone4(_designParameters.LoadSection.Uls.N, xi, _rectangularSection.Width,
                _rectangularSection.Thickness, Fcu, ulsDesignRectangularBendingResults.SigmaAs2);

            // Example: xu = 0.438 m, d' = 0.03 m, h = 0.3 m and EpsilonS2u = 2.637E-3 give about
            // 2.83E-3 at the top face and about 0.89E-3 at the bottom face.
            ulsDesignRectangularBendingResults.EpsilonConcreteMax =
                ulsDesignRectangularBendingResults.CompressedConcreteHeightReal / (ulsDesignRectangularBendingResults.CompressedConcreteHeightReal - geometryAnalysis.TopSteelPositionFromTop)
                * ulsDesignRectangularBendingResults.EpsilonS2u;
            ulsDesignRectangularBendingResults.EpsilonConcreteMin =
                (ulsDesignRectangularBendingResults.CompressedConcreteHeightReal - _rectangularSection.Thickness) / (ulsDesignRectangularBendingResults.CompressedConcreteHeightReal - geometryAnalysis.TopSteelPositionFromTop)
                * ulsDesignRectangularBendingResults.EpsilonS2u;


            // In this zone the bottom layer carries nothing, so its strain, stress and area are
            // all zero.
            ulsDesignRectangularBendingResults.EpsilonS1 = 0.0;
            ulsDesignRectangularBendingResults.SigmaAs1 = Pressure.Zero;
            ulsDesignRectangularBendingResults.As1Uls = Area.Zero;

            return ulsDesignRectangularBendingResults;
        }
        private Area CalculateAs2Zone4(Force n, double xi, Length width, Length thickness, Pressure fcu, Pressure sigmaAs2)
        {
            // Takes the concrete force as (1 − xi)·b·h·fcu; the top steel carries what N leaves,
            // rounded up to whole square millimetres. Example: N = 3 MN, xi ≈ 0.0587, b = 1 m, h =
            // 0.3 m, fcu = 10 MPa and σ = 400 MPa give (3 − 2.824) / 400 ≈ 4.4E-4 m², about 440
            // mm².
            var area = Area.FromSquareMeters(Math.Ceiling((n.Meganewtons - (1 - xi) * width.Meters * thickness.Meters * fcu.Megapascals) / sigmaAs2.Megapascals * Math.Pow(10, 6)) / Math.Pow(10, 6));
            return area;
        }
        private double CalculateEpsilonAsTop(Length topSteelPositionFromTop, Length thickness, double xi)
        {
            // Example: d'/h = 0.1 and xi = 0.0587 give (3 − 0.7) / 1.75 · 0.2423 ≈ 0.3185, so the
            // strain is about 2.637E-3. At xi = 0 the strain is exactly 2E-3.
            var epsilonAsTop = 2E-3 * (1 + (3 - 7 * topSteelPositionFromTop / thickness) / 1.75 * Math.Sqrt(xi));
            return epsilonAsTop;
        }
        private Length CalculateXu(Length thickness, double xi)
        {
            // Example: h = 0.3 m and xi = 0.0587 give 0.3 / 7 · (3 + 7.22) ≈ 0.438 m, deeper than
            // the section. As xi falls toward zero, the depth grows without bound.
            var xu = thickness / 7 * (3 + 1.75 / Math.Sqrt(xi));
            return xu;
        }

        private double GetXi(Length topSteelPositionFromTop, Length thickness, Length bottomSteelPositionFromTop, Force n, Torque m1, Length width, Pressure fcu)
        {
            // The 0.857… in the denominator is 6/7 written as a decimal. Example: d' = 0.03 m, h =
            // 0.3 m, d = 0.27 m, N = 3 MN, M1 = 0.4 MNm, b = 1 m and fcu = 10 MPa give (0.4 − 0.32
            // / 0.9) / 0.757 ≈ 0.0587, which is zone 4. With N = 4 MN and M1 = 0.5 MNm, the result
            // is about −0.147, which is zone 5.
            return (0.5 - topSteelPositionFromTop.Meters / thickness.Meters - ((bottomSteelPositionFromTop.Meters - topSteelPositionFromTop.Meters) * n.Meganewtons - m1.MeganewtonMeters) / (width.Meters * Math.Pow(thickness.Meters, 2) * fcu.Megapascals)) / (0.8571428571428571 - topSteelPositionFromTop.Meters / thickness.Meters);
        }
        /// <summary>
        /// Adds N · (d − h/2) to the bending moment, so M1 is taken about the bottom steel. For a
        /// negative sign, MNeg is negated before the sum. Any other combination value returns zero.
        /// Example: M = 0.2 MNm, N = 3 MN, d = 0.27 m and h = 0.3 m give 0.2 + 3 · 0.12 = 0.56 MNm.
        /// </summary>
        private Torque GetM1(EnumSlsUls combination, EnumBendingSign bendingSign, Length bottomSteelPositionFromTop)
        {
            Torque m1 = Torque.Zero;
            switch (combination)
            {
                case EnumSlsUls.Uls:
                    m1 = (bendingSign == EnumBendingSign.Positive ? _designParameters.LoadSection.Uls.MPos : -_designParameters.LoadSection.Uls.MNeg) + _designParameters.LoadSection.Uls.N * (bottomSteelPositionFromTop - _rectangularSection.Thickness / 2);
                    break;
                case EnumSlsUls.Sls:
                    m1 = (bendingSign == EnumBendingSign.Positive ? _designParameters.LoadSection.Sls.MPos : -_designParameters.LoadSection.Sls.MNeg) + _designParameters.LoadSection.Sls.N * (bottomSteelPositionFromTop - _rectangularSection.Thickness / 2);
                    break;
            }
            return m1;
        }
        /// <summary>
        /// Builds a fresh result, so only the fields copied here reach the caller. The compressed
        /// height is reported as the full thickness rather than the zone 4 depth, and MuCu and MuR
        /// come from the shared fields. Any other sign value leaves the steel fields unset.
        /// </summary>
        private ISectionDesignResultsUlsFlexural GetCompletFlexuralResults(EnumBendingSign bendingSign, ISectionDesignResultsUlsFlexural ulsDesignFlexuralResults)
        {
            UlsDesignRectangularBendingResults ulsDesignRectangularBendingResults = new UlsDesignRectangularBendingResults();
            ulsDesignRectangularBendingResults.LoadsSection = new LoadsSection(_designParameters.LoadSection);
            ulsDesignRectangularBendingResults.CompressedConcreteHeightReal = _rectangularSection.Thickness;
            ulsDesignRectangularBendingResults.MuCuFirstValue = MuCu;
            ulsDesignRectangularBendingResults.MuR = MuR;
            ulsDesignRectangularBendingResults.Pivot = EnumPivot.C;


            switch (bendingSign)
            {
                // For a positive sign, As2 is the top layer and As1 the bottom layer, and the sign
                // of EpsilonS1 is flipped.
                case EnumBendingSign.Positive:
                    ulsDesignRectangularBendingResults.CompoundBendingStatus = EnumCompoundBendingStatus.FullyCompressed;
                    ulsDesignRectangularBendingResults.AsTop = ulsDesignFlexuralResults.As2Uls;
                    ulsDesignRectangularBendingResults.AsBottom = ulsDesignFlexuralResults.As1Uls;
                    ulsDesignRectangularBendingResults.EpsilonS1 = -ulsDesignFlexuralResults.EpsilonS1;
                    ulsDesignRectangularBendingResults.EpsilonS2u = ulsDesignFlexuralResults.EpsilonS2u;
                    ulsDesignRectangularBendingResults.SigmaAs1 = ulsDesignFlexuralResults.SigmaAs1;
                    ulsDesignRectangularBendingResults.SigmaAs2 = ulsDesignFlexuralResults.SigmaAs2;
                    ulsDesignRectangularBendingResults.EpsilonConcreteMax = ulsDesignFlexuralResults.EpsilonConcreteMax;
                    ulsDesignRectangularBendingResults.EpsilonConcreteMin = ulsDesignFlexuralResults.EpsilonConcreteMin;
                    break;
                // For a negative sign, the layers swap: As1 goes to the top and As2 to the bottom.
                // Strains and stresses swap the same way, with the former EpsilonS1 negated into
                // EpsilonS2u.
                case EnumBendingSign.Negative:
                    ulsDesignRectangularBendingResults.CompoundBendingStatus = EnumCompoundBendingStatus.FullyCompressed;
                    ulsDesignRectangularBendingResults.AsTop = ulsDesignFlexuralResults.As1Uls;
                    ulsDesignRectangularBendingResults.AsBottom = ulsDesignFlexuralResults.As2Uls;
                    ulsDesignRectangularBendingResults.EpsilonS1 = ulsDesignFlexuralResults.EpsilonS2u;
                    ulsDesignRectangularBendingResults.EpsilonS2u = -ulsDesignFlexuralResults.EpsilonS1;
                    ulsDesignRectangularBendingResults.SigmaAs1 = ulsDesignFlexuralResults.SigmaAs2;
                    ulsDesignRectangularBendingResults.SigmaAs2 = ulsDesignFlexuralResults.SigmaAs1;
                    ulsDesignRectangularBendingResults.EpsilonConcreteMax = ulsDesignFlexuralResults.EpsilonConcreteMax;
                    ulsDesignRectangularBendingResults.EpsilonConcreteMin = ulsDesignFlexuralResults.EpsilonConcreteMin;
                    break;
            }
            return ulsDesignRectangularBendingResults;
        }
    }
}
