/*
 * Designs the reinforcement of a rectangular section under bending with axial force, for one
 * bending sign and either the ULS or the SLS combination. For ULS, GetResults moves the moment
 * onto the tension steel (m1 = |M| + N·(d − h/2)) and compares it with the limit moment MR, which
 * comes from the strain ratio at steel yield. It then picks the zone 2 design (tension steel only)
 * or the zone 3 design (compression steel also needed). GetCompletFlexuralResults then maps the
 * tension and compression areas to bottom and top according to the sign. For SLS the work is
 * delegated to RectangularSlsDesignService. In both cases only the result side that matches the
 * bending sign is filled and the other is left null.
 */
using System;
using System.Collections.Generic;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Results.Design.Sls;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.PartiallyCompressed;

public class RectangularCompoundBendingPartiallyCompressedService
{
    #region Fields

    /// <summary>
    /// Supplies the load section, the ULS situation and the steel covers read by every calculation
    /// below.
    /// </summary>
    public readonly IRectangularDesignParameters DesignParameters;
    private readonly IDesignMaterials _designMaterials;

    private readonly IRectangularSectionGeometry _rectangularSection;
    private readonly IDictionary<Enum, IPartialFactorSet> _partialFactorsGetter;
    private readonly bool _muLuGraphicsRequested;

    #endregion

    #region Constructor

    public RectangularCompoundBendingPartiallyCompressedService(IRectangularDesignParameters designParametersInitial,
        IDesignMaterials designMaterials, IRectangularSectionGeometry rectangularSection,
        IRectangularCompoundBendingFlexuralStatus compoundBendingFlexuralStatus,
        IDictionary<Enum, IPartialFactorSet> partialFactorsGetter, bool muLuGraphicsRequested)
    {
        DesignParameters = designParametersInitial;
        _designMaterials = designMaterials;
        CompoundBendingFlexuralStatus = compoundBendingFlexuralStatus;
        _rectangularSection = rectangularSection;
        _partialFactorsGetter = partialFactorsGetter;
        _muLuGraphicsRequested = muLuGraphicsRequested;
    }

    /// <summary>
    /// Both arms yield the ULS axial force, so n is the same value for either combination.
    /// </summary>
    Force GetN(EnumSlsUls combination)
    {
        return combination switch
        {
            EnumSlsUls.Uls => DesignParameters.LoadSection.Uls.N,
            _ => DesignParameters.LoadSection.Uls.N
        };
    }

    /// <summary>
    /// The sign picks MPos or MNeg, and the combination picks the Uls or Sls load set.
    /// </summary>
    Torque GetM(EnumBendingSign bendingSign, EnumSlsUls combination)
    {
        return bendingSign switch
        {
            EnumBendingSign.Positive => combination switch
            {
                EnumSlsUls.Uls => DesignParameters.LoadSection.Uls.MPos,
                _ => DesignParameters.LoadSection.Sls.MPos
            },
            _ => combination switch
            {
                EnumSlsUls.Uls => DesignParameters.LoadSection.Uls.MNeg,
                _ => DesignParameters.LoadSection.Sls.MNeg
            }
        };
    }

    /// <summary>
    /// Moves the moment to the tension steel level. Example: M = −0.1 MN·m, N = 0.2 MN, d = 0.45 m,
    /// h = 0.5 m gives 0.1 + 0.2·(0.45 − 0.25) = 0.14 MN·m. The absolute value makes both signs
    /// work with a positive magnitude.
    /// </summary>
    Torque GetM1(Torque m, Force n, Length bottomSteelPositionFromTop)
    {
        return Torque.FromMeganewtonMeters(Math.Abs(m.MeganewtonMeters) +
                                           n.Meganewtons *
                                           (bottomSteelPositionFromTop.Meters - _rectangularSection.Thickness.Meters / 2));
    }

    #endregion

    #region Properties

    public IRectangularCompoundBendingFlexuralStatus CompoundBendingFlexuralStatus { get; }

    #endregion

    #region Methods Public

    /// <summary>
    /// Returns a SectionResults in which only the Uls or only the Sls design is set, depending on
    /// combination.
    /// </summary>
    public ISectionResults GetResults(EnumBendingSign bendingSign, EnumSlsUls combination)
    {
        var sidesToBeCalculated = new RectangularFlexuralCalculationSidesToBeCalculated(
            bendingSign == EnumBendingSign.Positive, bendingSign == EnumBendingSign.Negative);

        // Positive bending is stored on the Positive side and negative bending on the Negative one. Readers of the
        // results rely on this pairing.
        EnumCalculationSide calculationSide =
            bendingSign == EnumBendingSign.Positive ? EnumCalculationSide.Positive : EnumCalculationSide.Negative;

        var rectangularSectionBendingResults = new SectionResults();

        IGeometryAnalysis geometryAnalysis =
            new GeometryAnalysis(DesignParameters, _rectangularSection, bendingSign);

        // n, m and m1 are worked out for both combinations, but only the Uls branch reads them.
        var n = GetN(combination);
        var m = GetM(bendingSign, combination);
        var m1 = GetM1(m, n, geometryAnalysis.BottomSteelPositionFromTop);

        switch (combination)
        {
            case EnumSlsUls.Uls:

                #region Analisi

                ISectionDesignResultsUlsFlexural sectionDesignResultsUlsSide;

                // Calcolo delle grandezze meccaniche riferite al massimo momento resistente
                var alphaAB = GetAlphaAB(_designMaterials.ConcreteDesignUls.EpsilonCu2, _designMaterials.SteelDesignUls.EpsilonUd);

                // With λ = 0.8 and alphaAB ≈ 0.0493 (εcu2 = 0.0035, εud = 0.0675), muAB ≈ 0.0387.
                // A zone 2 design with MuCu below this value takes pivot B.
                var muAB = GetMuAB(_designMaterials.ConcreteDesignUls.Lambda, alphaAB);

                var mab = GetMAB(muAB, _rectangularSection.Width, geometryAnalysis.BottomSteelPositionFromTop,
                    _designMaterials.ConcreteDesignUls.GetFcu(DesignParameters.UlsSituation));

                GetZAB(geometryAnalysis.BottomSteelPositionFromTop, alphaAB);

                // Calcolo delle grandezze relative al limite zona 2 - zona 3
                var alphaR = GetAlphaR(_designMaterials.ConcreteDesignUls.EpsilonCu2, _designMaterials.SteelDesignUls.EpsilonE);

                var muR = GetMuR(_designMaterials.ConcreteDesignUls.Lambda, alphaR);

                var mr = GetMR(muR, _rectangularSection.Width, geometryAnalysis.BottomSteelPositionFromTop,
                    _designMaterials.ConcreteDesignUls.GetFcu(DesignParameters.UlsSituation));

                // zAB is worked out from alphaR, not alphaAB, and is the lever arm passed on to
                // the zone 3 design.
                var zAB = GetZAB(geometryAnalysis.BottomSteelPositionFromTop, alphaR);

                // m1 equal to mr still counts as zone 2. Only a larger moment needs compression
                // steel.
                if (m1 <= mr)
                {
                    sectionDesignResultsUlsSide =
                        GetDesignZone2(bendingSign, geometryAnalysis.BottomSteelPositionFromTop, m1, muAB);
                }
                else
                {
                    // mr is passed in the parameter named Mab, so the zone 3 formulas split m1 at
                    // the zone 2/3 limit moment.
                    sectionDesignResultsUlsSide = GetDesignZone3(bendingSign, m, m1, mr, zAB,
                        geometryAnalysis.BottomSteelPositionFromTop, geometryAnalysis.TopSteelPositionFromTop);

                    // In zone 3 MuCu is replaced by a value built from |m| rather than m1, so the
                    // stored reduced moment does not include the N term.
                    sectionDesignResultsUlsSide.MuCu = GetMucu(Torque.FromMeganewtonMeters(Math.Abs(m.MeganewtonMeters)),
                        _rectangularSection.Width, geometryAnalysis.BottomSteelPositionFromTop);

                    var xu = geometryAnalysis.BottomSteelPositionFromTop * (1 - (_designMaterials.ConcreteDesignUls.Lambda *
                                                                                 sectionDesignResultsUlsSide.AlphaU / 2));
                }

                // These limit values are set on the side result before it is copied, so the copy
                // made by GetCompletFlexuralResults carries them.
                sectionDesignResultsUlsSide.AlphaAB = alphaAB;
                sectionDesignResultsUlsSide.MuAB = muAB;
                sectionDesignResultsUlsSide.Mab = mab;
                sectionDesignResultsUlsSide.AlphaR = alphaR;
                sectionDesignResultsUlsSide.MuR = muR;

                var ulsSectionDesignResultsUlsFlexuralSide =
                    GetCompletFlexuralResults(bendingSign, sectionDesignResultsUlsSide);

                // Positive results go in the constructor's positive slot and negative results in
                // its negative slot, with null for the slot that was not calculated.
                if (bendingSign == EnumBendingSign.Positive)
                {
                    rectangularSectionBendingResults.Design.Uls = new SectionDesignResultsUls(calculationSide,
                        ulsSectionDesignResultsUlsFlexuralSide, null);
                }
                else
                {
                    rectangularSectionBendingResults.Design.Uls = new SectionDesignResultsUls(calculationSide, null,
                        ulsSectionDesignResultsUlsFlexuralSide);
                }

                #endregion

                break;
            case EnumSlsUls.Sls:

                // The SLS service gets PartiallyCompressedOnTop for positive bending and
                // PartiallyCompressedOnBottom for negative bending.
                var currentBendingSign = bendingSign == EnumBendingSign.Positive
                    ? EnumCompoundBendingStatus.PartiallyCompressedOnTop
                    : EnumCompoundBendingStatus.PartiallyCompressedOnBottom;

                // The flag true and geometryAnalysis are handed on unchanged. Every SLS value
                // comes from this service.
                var rectangularSlsDesignService = new RectangularSlsDesignService(DesignParameters,
                    _rectangularSection, _designMaterials.SteelDesignSls, bendingSign,
                    _designMaterials.ConcreteDesignSls, true, geometryAnalysis, currentBendingSign);

                // CalculateSection runs once, for the sign being designed. The other side stays
                // null.
                ISectionDesignResultsSlsFlexural sectionDesignResultsSlsPositive =
                    bendingSign == EnumBendingSign.Positive ? rectangularSlsDesignService.CalculateSection() : null;
                ISectionDesignResultsSlsFlexural sectionDesignResultsSlsNegative =
                    bendingSign == EnumBendingSign.Negative ? rectangularSlsDesignService.CalculateSection() : null;

                rectangularSectionBendingResults.Design.Sls = new SectionDesignResultsSls(calculationSide,
                    sectionDesignResultsSlsPositive, sectionDesignResultsSlsNegative);

                break;
        }

        return rectangularSectionBendingResults;
    }

    /// <summary>
    /// The units cancel (kN·m over m·m²·kN/m²), so the result is dimensionless and equals the MN,
    /// m, MPa form used in CalculateMuCuZone2 with the same inputs.
    /// </summary>
    private double GetMucu(Torque m, Length b, Length bottomDistanceFromTop)
    {
        return m.KilonewtonMeters / (b.Meters * Math.Pow(bottomDistanceFromTop.Meters, 2) *
                                     _designMaterials.ConcreteDesignUls.GetFcu(DesignParameters.UlsSituation)
                                         .KilonewtonsPerSquareMeter);
    }

    /// <summary>
    /// Same inversion as CalculateAlphaUZone2, but it always takes λ from the ULS concrete.
    /// </summary>
    double GetAlphaU(double MuCu)
    {
        return (1 - Math.Sqrt(1 - 2 * MuCu)) / _designMaterials.ConcreteDesignUls.Lambda;
    }

    #endregion

    #region Methods Private

    /// <summary>
    /// Neutral axis ratio x/d when the concrete reaches εcu2 while the steel reaches εud, from
    /// similar triangles in the linear strain diagram.
    /// </summary>
    private double GetAlphaAB(double epsilonCu2, double epsilonUd)
    {
        return epsilonCu2 / (epsilonCu2 + epsilonUd);
    }

    /// <summary>
    /// Reduced moment of a rectangular stress block of depth λ·α·d about the steel: μ = λα(1 −
    /// λα/2).
    /// </summary>
    private double GetMuAB(double lambda, double alphaAB)
    {
        return lambda * alphaAB * (1 - lambda * alphaAB / 2);
    }

    /// <summary>
    /// μ·b·d²·fcu gives MN·m directly, because m·m²·MPa = MN·m.
    /// </summary>
    private Torque GetMAB(double muAB, Length width, Length d1, Pressure fcu)
    {
        return Torque.FromMeganewtonMeters(muAB * width.Meters * Math.Pow(d1.Meters, 2) * fcu.Megapascals);
    }

    /// <summary>
    /// Lever arm d(1 − 0.416α). Example: d = 0.45 m and α = 0.641 give 0.45·0.733 ≈ 0.330 m.
    /// </summary>
    private Length GetZAB(Length d1, double alphaAB)
    {
        return Length.FromMeters(d1.Meters * (1 - 0.416 * alphaAB));
    }

    /// <summary>
    /// Same strain ratio as GetAlphaAB, but with the steel at its yield strain εE, which is the
    /// zone 2/3 limit.
    /// </summary>
    private double GetAlphaR(double epsilonCu2, double epsilonE)
    {
        return epsilonCu2 / (epsilonCu2 + epsilonE);
    }

    private double GetMuR(double lambda, double alphaR)
    {
        return lambda * alphaR * (1 - lambda * alphaR / 2);
    }

    /// <summary>
    /// Same form as GetMAB, using the limit reduced moment muR.
    /// </summary>
    private Torque GetMR(double muR, Length width, Length d1, Pressure fcu)
    {
        return Torque.FromMeganewtonMeters(muR * width.Meters * Math.Pow(d1.Meters, 2) * fcu.Megapascals);
    }

    /// <summary>
    /// Single-reinforcement design in which the steel works at fyd. The pivot depends on whether
    /// MuCu is below muAB.
    /// </summary>
    private ISectionDesignResultsUlsFlexural GetDesignZone2(EnumBendingSign bendingSign, Length bottomSteelPositionFromTop,
        Torque m1, double muAB)
    {
        var ulsDesignResultsSide = new UlsDesignRectangularBendingResults();
        ulsDesignResultsSide.LoadsSection = new LoadsSection(DesignParameters.LoadSection);
        ulsDesignResultsSide.CompoundBendingStatus = EnumCompoundBendingStatus.PartiallyCompressedOnTop;

        // Example: m1 = 0.14 MN·m, b = 1 m, d = 0.45 m, fcu = 17 MPa give MuCu ≈ 0.0407. This is
        // above muAB ≈ 0.0387, so pivot C applies and AlphaU ≈ 0.052.
        ulsDesignResultsSide.MuCu = CalculateMuCuZone2(m1, _rectangularSection.Width, bottomSteelPositionFromTop,
            _designMaterials.ConcreteDesignUls.GetFcu(DesignParameters.UlsSituation));
        ulsDesignResultsSide.AlphaU = CalculateAlphaUZone2(_designMaterials.ConcreteDesignUls.Lambda, ulsDesignResultsSide.MuCu);

        // The depth of the compressed zone is αU·d, in the same length unit as d.
        ulsDesignResultsSide.CompressedConcreteHeightReal = ulsDesignResultsSide.AlphaU * bottomSteelPositionFromTop;

        // Se il momento ridotto è minore a quello relativo alla posizione di rottura allora "As" sarà soggetta a trazione allo stato limite ultimo
        if (ulsDesignResultsSide.MuCu < muAB)
        {
            // Pivot B fixes the steel strain at εud. The concrete strain is then derived from αU
            // by the linear strain diagram.
            ulsDesignResultsSide.Pivot = EnumPivot.B;

            ulsDesignResultsSide.Zc = bottomSteelPositionFromTop *
                                      (1 - _designMaterials.ConcreteDesignUls.Lambda * ulsDesignResultsSide.AlphaU / 2);

            ulsDesignResultsSide.EpsilonS1 = _designMaterials.SteelDesignUls.EpsilonUd;
            ulsDesignResultsSide.SigmaAs1 = _designMaterials.SteelDesignUls.Fyd;
            ulsDesignResultsSide.As1Uls = CalculateAs1Zone2(m1, DesignParameters.LoadSection.Uls.N, ulsDesignResultsSide.Zc,
                ulsDesignResultsSide.SigmaAs1);

            ulsDesignResultsSide.As2Needed = false;
            ulsDesignResultsSide.As2Uls = Area.Zero;
            ulsDesignResultsSide.EpsilonS2u = 0;
            ulsDesignResultsSide.SigmaAs2 = Pressure.Zero;

            ulsDesignResultsSide.EpsilonConcreteMax = CalculateEpsilonCZone2(ulsDesignResultsSide.EpsilonS1, ulsDesignResultsSide.AlphaU);
        }
        else
        {
            // Pivot C fixes the concrete at εcu2. The steel strain is then derived from αU.
            ulsDesignResultsSide.Pivot = EnumPivot.C;
            ulsDesignResultsSide.EpsilonConcreteMax = _designMaterials.ConcreteDesignUls.EpsilonCu2;

            ulsDesignResultsSide.Zc = bottomSteelPositionFromTop *
                                      (1 - _designMaterials.ConcreteDesignUls.Lambda * ulsDesignResultsSide.AlphaU / 2);

            // Example: αU = 0.052 and εcu2 = 0.0035 give εs1 ≈ 0.948/0.052·0.0035 ≈ 0.064.
            ulsDesignResultsSide.EpsilonS1 = CalculateEpsilonS1Zone2(ulsDesignResultsSide.EpsilonConcreteMax,
                ulsDesignResultsSide.AlphaU);

            ulsDesignResultsSide.SigmaAs1 = _designMaterials.SteelDesignUls.Fyd;
            ulsDesignResultsSide.As1Uls = CalculateAs1Zone2(m1, DesignParameters.LoadSection.Uls.N, ulsDesignResultsSide.Zc,
                ulsDesignResultsSide.SigmaAs1);

            ulsDesignResultsSide.As2Needed = false;
            ulsDesignResultsSide.As2Uls = Area.Zero;
            ulsDesignResultsSide.EpsilonS2u = 0;
            ulsDesignResultsSide.SigmaAs2 = Pressure.Zero;
        }

        return ulsDesignResultsSide;
    }

    /// <summary>
    /// Solves μ = λα(1 − λα/2) for α. Example: λ = 0.8 and μ = 0.2 give 1.25·(1 − √0.6) ≈
    /// 0.282. If μ &gt; 0.5 the root is of a negative number and the result is NaN.
    /// </summary>
    private double CalculateAlphaUZone2(double lambda, double muCu)
    {
        return (1 - Math.Sqrt(1 - 2 * muCu)) / lambda;
    }

    /// <summary>
    /// MuCu = m1/(b·d²·fcu). A value above 0.5 makes CalculateAlphaUZone2 return NaN.
    /// </summary>
    private double CalculateMuCuZone2(Torque m1, Length width, Length d1, Pressure fcu)
    {
        return m1.MeganewtonMeters / (width.Meters * Math.Pow(d1.Meters, 2) * fcu.Megapascals);
    }

    /// <summary>
    /// As1 = (m1/zc − N)/σ, rounded up to a whole 1e-6 m² (one mm²). Example: m1 = 0.14, zc =
    /// 0.4406, N = 0.2, σ = 391.3 give 0.1177/391.3 ≈ 300.8e-6, which rounds up to 301e-6 m².
    /// </summary>
    private Area CalculateAs1Zone2(Torque m1, Force n, Length zc, Pressure sigmaAs1)
    {
        return Area.FromSquareMeters(Math.Ceiling((m1.MeganewtonMeters / zc.Meters - n.Meganewtons) /
            sigmaAs1.Megapascals * Math.Pow(10, 6)) / Math.Pow(10, 6));
    }

    /// <summary>
    /// Linear strain diagram: εc/εs = x/(d − x) = α/(1 − α). Example: α = 0.04 and εs = 0.0675 give
    /// ≈ 0.00281. α = 1 divides by zero.
    /// </summary>
    private double CalculateEpsilonCZone2(double epsilonS1, double alphaU)
    {
        return alphaU / (1 - alphaU) * epsilonS1;
    }

    /// <summary>
    /// The inverse of CalculateEpsilonCZone2. α = 0 divides by zero.
    /// </summary>
    private double CalculateEpsilonS1Zone2(double epsilonC, double alphaU)
    {
        return (1 - alphaU) / alphaU * epsilonC;
    }

    /// <summary>
    /// Double-reinforcement design with pivot C: the concrete is at εcu2 and the tension steel is
    /// held at its yield strain εE. If the tension steel area comes out negative, the section is
    /// redesigned with compression steel only.
    /// </summary>
    private ISectionDesignResultsUlsFlexural GetDesignZone3(EnumBendingSign bendingSign, Torque m, Torque m1, Torque Mab,
        Length zAB, Length bottomSteelPositionFromTop, Length topSteelPositionFromTop)
    {
        var ulsDesignResultsSide = new UlsDesignRectangularBendingResults();
        ulsDesignResultsSide.LoadsSection = new LoadsSection(DesignParameters.LoadSection);
        ulsDesignResultsSide.CompoundBendingStatus = EnumCompoundBendingStatus.PartiallyCompressedOnTop;

        var fcu = _designMaterials.ConcreteDesignUls.GetFcu(DesignParameters.UlsSituation);

        ulsDesignResultsSide.Pivot = EnumPivot.C;
        ulsDesignResultsSide.EpsilonConcreteMax = _designMaterials.ConcreteDesignUls.EpsilonCu2;
        ulsDesignResultsSide.EpsilonS1 = _designMaterials.SteelDesignUls.EpsilonE;
        ulsDesignResultsSide.SigmaAs1 = _designMaterials.SteelDesignUls.Sigma(ulsDesignResultsSide.EpsilonS1);

        // As1 = (Mab/zAB − N + (m1 − Mab)/(d − d2))/σ, rounded up to 1e-6 m². The first term is
        // the tension the limit moment needs, and the last term balances the extra moment carried
        // by the couple between the two steel layers.
        ulsDesignResultsSide.As1Uls = CalculateAs1Zone3(DesignParameters.LoadSection.Uls.N, m1, Mab, zAB, 
            bottomSteelPositionFromTop, topSteelPositionFromTop, ulsDesignResultsSide.SigmaAs1);

        // Set to true on both branches below, even when As1 is dropped.
        ulsDesignResultsSide.As2Needed = true;

        // Se il momento resistente ridotto è minore del momento resistente ridotto limite saranno necessarie solo le armature compresse
        if (ulsDesignResultsSide.As1Uls.SquareMeters < 0)
        {
            ulsDesignResultsSide.As1Uls = Area.Zero;
            ulsDesignResultsSide.EpsilonS1 = 0;
            ulsDesignResultsSide.SigmaAs1 = Pressure.Zero;

            // With no tension steel, x comes from the closed-form root below. It is based on m1,
            // N, the compression steel depth d2, b and fcu.
            ulsDesignResultsSide.CompressedConcreteHeightReal = CalculateXuZone3IfThereIsNoAs1(topSteelPositionFromTop,
                bottomSteelPositionFromTop, DesignParameters.LoadSection.Uls.N, m1, _rectangularSection.Width, fcu);

            // The strain at the compression steel comes from εcu2 at the edge, scaled by (x −
            // d2)/x.
            ulsDesignResultsSide.EpsilonS2u = CalculateEpsilonS2Zone3IfThereIsNoAs1(_designMaterials.ConcreteDesignUls.EpsilonCu2, 
                ulsDesignResultsSide.CompressedConcreteHeightReal, topSteelPositionFromTop);

            ulsDesignResultsSide.SigmaAs2 = _designMaterials.SteelDesignUls.Sigma(ulsDesignResultsSide.EpsilonS2u);

            // Picks the cover on the side that is not compressed, so the ratio below divides x by
            // the section height minus that cover.
            var thickness = bendingSign == EnumBendingSign.Positive
                ? DesignParameters.SteelPositionModule1.Dbottom
                : DesignParameters.SteelPositionModule1.Dtop;
            
            ulsDesignResultsSide.AlphaU = ulsDesignResultsSide.CompressedConcreteHeightReal /
                                          (_rectangularSection.Thickness - thickness);

            // Whatever of N the concrete block does not carry is assigned to As2.
            ulsDesignResultsSide.As2Uls = CalculateAs2Zone3IfThereIsNoAs1(DesignParameters.LoadSection.Uls.N,
                _rectangularSection.Width, ulsDesignResultsSide.CompressedConcreteHeightReal,
                fcu, ulsDesignResultsSide.SigmaAs2);

        }
        else
        {
            // The length argument is d + d2, so inside Calculate_EpsilonS2 the distance (length −
            // d) equals d2. The result is the strain at the compression steel.
            ulsDesignResultsSide.EpsilonS2u = Calculate_EpsilonS2(_designMaterials.ConcreteDesignUls.EpsilonCu2, 
                bottomSteelPositionFromTop, bottomSteelPositionFromTop + topSteelPositionFromTop, _designMaterials.SteelDesignUls.EpsilonE);
            
            ulsDesignResultsSide.SigmaAs2 = _designMaterials.SteelDesignUls.Sigma(ulsDesignResultsSide.EpsilonS2u);

            // The moment above the limit, m1 − Mab, is carried by a steel couple with lever arm d
            // − d2.
            ulsDesignResultsSide.As2Uls = CalculateAs2Zone3(m1, Mab, bottomSteelPositionFromTop, topSteelPositionFromTop,
                ulsDesignResultsSide.SigmaAs2);

            // Same ratio as alphaR, because here the strains are fixed at εcu2 and εE.
            ulsDesignResultsSide.AlphaU = CalculateAlphaUZone3IfThereIsAs1(ulsDesignResultsSide.EpsilonS1, ulsDesignResultsSide.EpsilonConcreteMax);

            ulsDesignResultsSide.CompressedConcreteHeightReal = CalculateXuZone3IfThereIsAs1(ulsDesignResultsSide.AlphaU, bottomSteelPositionFromTop);
        }

        return ulsDesignResultsSide;
    }

    /// <summary>
    /// x = αU·d.
    /// </summary>
    private Length CalculateXuZone3IfThereIsAs1(double alphaU, Length bottomSteelPositionFromTop)
    {
        return alphaU * bottomSteelPositionFromTop;
    }

    private double CalculateAlphaUZone3IfThereIsAs1(double epsilonS1, double epsilonC)
    {
        return epsilonC / (epsilonC + epsilonS1);
    }

    /// <summary>
    /// As2 = (m1 − mab)/(d − d2)/σs2, rounded up to 1e-6 m². Example: m1 − mab = 0.2, d − d2 = 0.4,
    /// σs2 = 391.3 give 0.5/391.3 ≈ 1277.8e-6, which rounds up to 1278e-6 m².
    /// </summary>
    private Area CalculateAs2Zone3(Torque m1, Torque mab, Length bottomSteelPositionFromTop, Length topSteelPositionFromTop, Pressure sigmaAs2)
    {
        return Area.FromSquareMeters(Math.Ceiling((m1.MeganewtonMeters - mab.MeganewtonMeters) /
                                                  (bottomSteelPositionFromTop.Meters - topSteelPositionFromTop.Meters) /
                                                  sigmaAs2.Megapascals * Math.Pow(10, 6)) / Math.Pow(10, 6));
    }

    /// <summary>
    /// Strain of a linear diagram running from epsilonCu2 at the edge to −(εE + εcu2) per d, taken
    /// at depth (thickness − d). εE is read from the ULS steel, not from the epsilonE argument.
    /// </summary>
    private double Calculate_EpsilonS2(double epsilonCu2, Length bottomSteelPositionFromTop,
        Length thickness, double epsilonE)
    {
        return epsilonCu2 - (thickness.Meters - bottomSteelPositionFromTop.Meters) * (_designMaterials.SteelDesignUls.EpsilonE + epsilonCu2) /
            bottomSteelPositionFromTop.Meters;
    }
    
    /// <summary>
    /// Divides by MeganewtonsPerSquareMeter, which equals Megapascals, so the area is in m². A
    /// negative result means no tension steel is needed.
    /// </summary>
    private Area CalculateAs1Zone3(Force n, Torque m1, Torque mab, Length zAB, Length bottomSteelPositionFromTop, Length d2, Pressure sigmaAs1)
    {
        return Area.FromSquareMeters(Math.Ceiling((mab.MeganewtonMeters / zAB.Meters - n.Meganewtons + 
                                                   (m1.MeganewtonMeters - mab.MeganewtonMeters) /
                                                   (bottomSteelPositionFromTop.Meters - d2.Meters)) /
                                                  sigmaAs1.MeganewtonsPerSquareMeter * Math.Pow(10, 6)) / Math.Pow(10, 6));
    }

    /// <summary>
    /// Closed-form depth x. A negative radicand gives NaN, and NaN then flows into every value
    /// derived from x.
    /// </summary>
    private Length CalculateXuZone3IfThereIsNoAs1(Length topSteelPositionFromTop,
        Length bottomSteelPositionFromTop, Force n, Torque m1, Length b, Pressure fcu)
    {
        return Length.FromMeters(1.2 * (topSteelPositionFromTop.Meters + Math.Sqrt(Math.Pow(topSteelPositionFromTop.Meters, 2) +
                                                                                   2.06 * ((bottomSteelPositionFromTop.Meters - topSteelPositionFromTop.Meters) * n.Meganewtons - m1.MeganewtonMeters) /
                                                                                   b.Meters / fcu.MeganewtonsPerSquareMeter)));
    }

    /// <summary>
    /// Strain at depth d2 for a section that is compressed down to x with εcu2 at the edge. x below
    /// d2 gives a negative (tensile) value.
    /// </summary>
    private double CalculateEpsilonS2Zone3IfThereIsNoAs1(double epsilonCu2, Length compressedConcreteHeightReal, 
        Length topSteelPositionFromTop)
    {
        // Guards against dividing by a zero depth by returning zero strain.
        if (compressedConcreteHeightReal.Meters == 0)
        {
            return 0;
        }
        
        return epsilonCu2 * (compressedConcreteHeightReal.Meters - topSteelPositionFromTop.Meters) /
            compressedConcreteHeightReal.Meters;
    }

    /// <summary>
    /// (N − 0.81·b·x·fcu)/σs2, rounded up to 1e-6 m².
    /// </summary>
    private Area CalculateAs2Zone3IfThereIsNoAs1(Force n, Length b, Length compressedConcreteHeightReal, 
        Pressure fcu, Pressure sigmaAs2)
    {
        return Area.FromSquareMeters(Math.Ceiling((n.Meganewtons - 0.81 * b.Meters * compressedConcreteHeightReal.Meters * fcu.Megapascals) /
            sigmaAs2.Megapascals * Math.Pow(10, 6)) / Math.Pow(10, 6));
    }

    /// <summary>
    /// Builds the returned result from a copy, turning the As1/As2 pair into AsBottom/AsTop for the
    /// sign being designed.
    /// </summary>
    private ISectionDesignResultsUlsFlexural GetCompletFlexuralResults(EnumBendingSign bendingSign,
        ISectionDesignResultsUlsFlexural ulsDesignFlexuralResults)
    {
        // Later writes go to the copy. The input is only read.
        var ulsDesignResultsSide = ulsDesignFlexuralResults.Copy();

        switch (bendingSign)
        {
            case EnumBendingSign.Positive:
                // Negative areas are clamped to zero on both sides.
                ulsDesignResultsSide.AsTop =
                    Area.FromSquareMeters(Math.Max(0, ulsDesignFlexuralResults.As2Uls.SquareMeters));
                ulsDesignResultsSide.AsBottom =
                    Area.FromSquareMeters(Math.Max(0, ulsDesignFlexuralResults.As1Uls.SquareMeters));

                ulsDesignResultsSide.EpsilonS1 = ulsDesignFlexuralResults.EpsilonS1;
                ulsDesignResultsSide.EpsilonS2u = ulsDesignFlexuralResults.EpsilonS2u;
                ulsDesignResultsSide.SigmaAs1 = ulsDesignFlexuralResults.SigmaAs1;
                ulsDesignResultsSide.SigmaAs2 = ulsDesignFlexuralResults.SigmaAs2;
                break;
            // For negative bending, As1 lies at the top, so the areas, strains and stresses of the
            // two steel layers are swapped.
            case EnumBendingSign.Negative:
                ulsDesignResultsSide.AsTop = Area.FromSquareMeters(Math.Max(0, ulsDesignFlexuralResults.As1Uls.SquareMeters));
                ulsDesignResultsSide.AsBottom =
                    Area.FromSquareMeters(Math.Max(0, ulsDesignFlexuralResults.As2Uls.SquareMeters));

                ulsDesignResultsSide.EpsilonS1 = ulsDesignFlexuralResults.EpsilonS2u;
                ulsDesignResultsSide.EpsilonS2u = ulsDesignFlexuralResults.EpsilonS1;
                ulsDesignResultsSide.SigmaAs1 = ulsDesignFlexuralResults.SigmaAs2;
                ulsDesignResultsSide.SigmaAs2 = ulsDesignFlexuralResults.SigmaAs1;
                break;
        }

        // MuCuFirstValue gets the same MuCu as MuCu itself.
        ulsDesignResultsSide.MuCu = ulsDesignFlexuralResults.MuCu;
        ulsDesignResultsSide.MuCuFirstValue = ulsDesignFlexuralResults.MuCu;
        ulsDesignResultsSide.AlphaAB = ulsDesignFlexuralResults.AlphaAB;
        ulsDesignResultsSide.MuAB = ulsDesignFlexuralResults.MuAB;
        ulsDesignResultsSide.Mab = ulsDesignFlexuralResults.Mab;
        ulsDesignResultsSide.AlphaU = ulsDesignFlexuralResults.AlphaU;

        return ulsDesignResultsSide;
    }

    #endregion
}
