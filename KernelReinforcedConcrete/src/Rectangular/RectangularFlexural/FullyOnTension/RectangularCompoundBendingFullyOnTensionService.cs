/*
 * Sizes the two reinforcement layers of a rectangular section whose axial load puts it entirely in
 * tension, for one bending sign and either the ULS or SLS combination. GetResults takes the
 * matching status analysis, derives the load's eccentricities to both steel layers, then fills
 * steel stresses, axial load and finally the two areas onto the FullyOnTractionResults property,
 * which the private helpers read and write in that order. The areas come from a lever-rule split
 * of the axial load between the layers, each divided by its own stress. The figures are then
 * copied into ULS or SLS result holders, with As1 mapped to the bottom for positive bending and to
 * the top for negative bending.
 */
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;
using System;
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Results.Design.Sls;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.SimpleBending;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using LoadsSection = ScageBusinessLibrary.Loads.LoadsSection;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.FullyOnTension
{
    /// <summary>
    /// Calculates the steel areas of a rectangular section that is fully on traction
    /// </summary>
    public class RectangularCompoundBendingFullyOnTensionService
    {

        /// <summary>
        /// Constructor for the column class for traction detection
        /// </summary>
        public RectangularCompoundBendingFullyOnTensionService(IRectangularDesignParameters designParametersInitial,
            IDesignMaterials designMaterials,
            IRectangularCompoundBendingFlexuralStatus compoundBendingFlexuralStatus,
            IRectangularSectionGeometry rectangularSection,
            EnumCalculationSide calculationSide,
            IDictionary<Enum, IPartialFactorSet> partialFactorsGetter,
            bool muLuGraphicsRequested)
        {

            // Dependencies are stored as given with no null checks, so a null only shows up when
            // GetResults dereferences it.
            _designParametersInitial = designParametersInitial;
            _designMaterials = designMaterials;
            _compoundBendingFlexuralStatus = compoundBendingFlexuralStatus;
            _rectangularSection = rectangularSection;
            _calculationSide = calculationSide;
            _partialFactorsGetter = partialFactorsGetter;
            _muLuGraphicsRequested = muLuGraphicsRequested;
        }

        /// <summary>
        /// Section results informations
        /// </summary>
        public IRectangularCompoundBendingFullyOnTensionResults FullyOnTractionResults { get; internal set; }

        /// <summary>
        /// Calculate the steel forces on a rectangular wall when traction is fully on it, using simple analysis
        /// </summary>
        public ISectionResults GetResults(EnumBendingSign bendingSign, EnumSlsUls combination)
        {
            var designWallResults = new SectionResults();
            // Picks one of four status analyses (positive or negative, ULS or SLS); only its
            // EccentricityFromTensionSteel is used here.
            var compundBendingAnalysis = GetCompoundBendingAnalysis(bendingSign, combination);
            // A fresh results object replaces any from an earlier call; the fill helpers write to
            // this property rather than to a local, so it must exist before they run.
            FullyOnTractionResults = new RectangularCompoundBendingFullyOnTensionResults();

            // The sign is dropped so EccentricityAs1 is a plain distance from the As1 axis to the
            // load.
            FullyOnTractionResults.EccentricityAs1 = Length.FromMeters(Math.Abs(compundBendingAnalysis.EccentricityFromTensionSteel.Meters));
            // EccentricityAs2 is the rest of the distance between the layers, so the two
            // eccentricities always add up to thickness minus both covers, the denominator of the
            // area split. Example: thickness 0.25 m with Dbottom and Dtop of 0.03 m gives 0.19 m;
            // with EccentricityAs1 = 0.05 m, EccentricityAs2 = 0.14 m. If EccentricityAs1 exceeds
            // that distance, EccentricityAs2 becomes negative.
            FullyOnTractionResults.EccentricityAs2 = _rectangularSection.Thickness
                - _designParametersInitial.SteelPositionModule1.Dbottom
                - _designParametersInitial.SteelPositionModule1.Dtop
                - FullyOnTractionResults.EccentricityAs1;

            // Uls vs SLS
            FillFullyOnTractionSteelSigmas(FullyOnTractionResults, combination, bendingSign);
            FillFullyOnTractionSteelAxialLoad(FullyOnTractionResults, combination);
            // Stresses and axial load must both be filled before this call, since the area split
            // divides by SigmaS1 and SigmaS2.
            CalculateFullyOnTractionSteelAxialLoad(FullyOnTractionResults);

            // All four holders are created, but only those for the current sign and combination
            // get filled; the rest reach the wrappers at the end in their default state.
            var resultsUls = new UlsDesignRectangularBendingResults();
            var sectionDesignResultsUls = new UlsDesignRectangularBendingResults();
            SectionDesignResultsSlsFlexural sectionDesignResultsSls = new SectionDesignResultsSlsFlexural();
            SectionDesignResultsSlsFlexural sectionDesignResultsSlsOpposite = new SectionDesignResultsSlsFlexural();

            // Positive bending puts As1 at the bottom and As2 at the top; negative bending swaps
            // them, matching the left/right stress swap in the SLS sigma step.
            if (bendingSign == EnumBendingSign.Positive)
            {
                //MPositive
                if (combination == EnumSlsUls.Uls)
                {
                    // For positive ULS the load copy and status go on sectionDesignResultsUls,
                    // while areas, strains and stresses go on resultsUls.
                    sectionDesignResultsUls.LoadsSection = new LoadsSection(_designParametersInitial.LoadSection);
                    sectionDesignResultsUls.CompoundBendingStatus = EnumCompoundBendingStatus.FullyOnTension;

                    resultsUls.CompoundBendingStatus = EnumCompoundBendingStatus.FullyOnTension;
                    resultsUls.As1Uls = FullyOnTractionResults.As1;
                    resultsUls.AsBottom = FullyOnTractionResults.As1;
                    resultsUls.EpsilonS1 = FullyOnTractionResults.EpsilonS1;
                    resultsUls.SigmaAs1 = FullyOnTractionResults.SigmaS1;
                    resultsUls.As2Uls = FullyOnTractionResults.As2;
                    resultsUls.AsTop = FullyOnTractionResults.As2;
                    resultsUls.EpsilonS2u = FullyOnTractionResults.EpsilonS2;
                    resultsUls.SigmaAs2 = FullyOnTractionResults.SigmaS2;
                }
                else
                {
                    //SLS
                    sectionDesignResultsSlsOpposite.LoadsSection = new LoadsSection(_designParametersInitial.LoadSection);
                    // For positive SLS the opposite holder gets only the load copy and status, and
                    // the areas and stresses go on sectionDesignResultsSls.
                    sectionDesignResultsSlsOpposite.FlexuralSectionStatus = EnumCompoundBendingStatus.FullyOnTension;

                    // Sls
                    sectionDesignResultsSls.FlexuralSectionStatus = EnumCompoundBendingStatus.FullyOnTension;
                    sectionDesignResultsSls.AsTraction = FullyOnTractionResults.As1;
                    sectionDesignResultsSls.AsBottom = FullyOnTractionResults.As1;
                    sectionDesignResultsSls.SigmaS1 = FullyOnTractionResults.SigmaS1;
                    sectionDesignResultsSls.AsCompression = FullyOnTractionResults.As2;
                    sectionDesignResultsSls.AsTop = FullyOnTractionResults.As2;
                    sectionDesignResultsSls.SigmaS2 = FullyOnTractionResults.SigmaS2;
                }
            }
            else
            {
                //MNegative
                if (combination == EnumSlsUls.Uls)
                {
                    // For negative ULS the areas and stresses go on sectionDesignResultsUls, and
                    // the status and strains on resultsUls.
                    sectionDesignResultsUls.LoadsSection = new LoadsSection(_designParametersInitial.LoadSection);
                    sectionDesignResultsUls.CompoundBendingStatus = EnumCompoundBendingStatus.FullyOnTension;
                    resultsUls.CompoundBendingStatus = EnumCompoundBendingStatus.FullyOnTension;
                    sectionDesignResultsUls.As1Uls = FullyOnTractionResults.As1;
                    sectionDesignResultsUls.AsTop = FullyOnTractionResults.As1;
                    sectionDesignResultsUls.SigmaAs1 = FullyOnTractionResults.SigmaS1;
                    resultsUls.EpsilonS1 = FullyOnTractionResults.EpsilonS1;
                    sectionDesignResultsUls.As2Uls = FullyOnTractionResults.As2;
                    sectionDesignResultsUls.AsBottom = FullyOnTractionResults.As2;
                    resultsUls.EpsilonS2u = FullyOnTractionResults.EpsilonS2;
                    sectionDesignResultsUls.SigmaAs2 = FullyOnTractionResults.SigmaS2;
                }
                else
                {
                    //SLS
                    sectionDesignResultsSlsOpposite.LoadsSection = new LoadsSection(_designParametersInitial.LoadSection);
                    // For negative SLS everything is placed on the opposite holder and
                    // sectionDesignResultsSls stays default.
                    sectionDesignResultsSlsOpposite.FlexuralSectionStatus = EnumCompoundBendingStatus.FullyOnTension;
                    sectionDesignResultsSlsOpposite.AsTraction = FullyOnTractionResults.As1;
                    sectionDesignResultsSlsOpposite.AsTop = FullyOnTractionResults.As1;
                    sectionDesignResultsSlsOpposite.SigmaS1 = FullyOnTractionResults.SigmaS1;
                    sectionDesignResultsSlsOpposite.AsCompression = FullyOnTractionResults.As2;
                    sectionDesignResultsSlsOpposite.AsBottom = FullyOnTractionResults.As2;
                    sectionDesignResultsSlsOpposite.SigmaS2 = FullyOnTractionResults.SigmaS2;
                }
            }

            // Both wrappers receive the calculation side and their pair of holders whichever
            // combination was computed.
            designWallResults.Design.Sls = new SectionDesignResultsSls(_calculationSide, sectionDesignResultsSls, sectionDesignResultsSlsOpposite);
            designWallResults.Design.Uls = new SectionDesignResultsUls(_calculationSide, resultsUls, sectionDesignResultsUls);

            return designWallResults;
        }

        /// <summary>
        /// Fill the steel area forces
        /// </summary>
        private void CalculateFullyOnTractionSteelAxialLoad(IRectangularCompoundBendingFullyOnTensionResults fullyOnTractionResults)
        {
            IRectangularCompoundBendingFullyOnTensionResults res = fullyOnTractionResults;

            // Each layer is sized with its own stress: As1 with SigmaS1 and As2 with SigmaS2.
            fullyOnTractionResults.As1 = GetAsForFullyOnTraction(res.AxialLoad, res.EccentricityAs1, res.EccentricityAs2, res.SigmaS1, EnumSide.Left);
            fullyOnTractionResults.As2 = GetAsForFullyOnTraction(res.AxialLoad, res.EccentricityAs1, res.EccentricityAs2, res.SigmaS2, EnumSide.Right);
        }

        /// <summary>
        /// Calculates the steel area needed in the section with
        /// </summary>
        private Area GetAsForFullyOnTraction(Force axialLoad, Length ea1, Length ea2, Pressure sigma, EnumSide steelSide)
        {
            // Lever rule: the Left layer (As1) takes the share in proportion to the other
            // eccentricity ea2, and the Right layer (As2) in proportion to ea1, so the layer
            // nearer the load carries more.
            var lengthToUse = steelSide == EnumSide.Left ? ea2 : ea1;
            // MN times m over m over MPa gives square metres; scaling by 1e6, taking the ceiling
            // and scaling back rounds up to a whole square millimetre. Example: N = 0.5 MN, ea1 =
            // 0.1 m, ea2 = 0.3 m, sigma = 400 MPa give As1 = 0.375/400 = 937.5 mm², rounded to
            // 938, and As2 = 0.125/400 = 312.5, rounded to 313. The absolute value is taken after
            // the ceiling, so a negative quotient is rounded toward zero first. ea1 + ea2 and
            // sigma must be nonzero.
            return Area.FromSquareMeters(Math.Abs(Math.Ceiling(axialLoad.Meganewtons * lengthToUse.Meters / (ea1.Meters + ea2.Meters) / sigma.Megapascals * Math.Pow(10, 6)) / Math.Pow(10, 6)));
        }

        /// <summary>
        /// Fill the SigmaS1, S2 ULS and SLS
        /// </summary>
        private void FillFullyOnTractionSteelSigmas(IRectangularCompoundBendingFullyOnTensionResults fullyOnTractionResults, EnumSlsUls combination, EnumBendingSign bendingSign)
        {
            // ULS: both layers sit at the steel's design ultimate strain EpsilonUd and the stress
            // the steel law gives for it, so SigmaS1 equals SigmaS2.
            if (combination == EnumSlsUls.Uls)
            {
                FullyOnTractionResults.EpsilonS1 = _designMaterials.SteelDesignUls.EpsilonUd;
            FullyOnTractionResults.SigmaS1 = _designMaterials.SteelDesignUls.Sigma(_designMaterials.SteelDesignUls.EpsilonUd);
            FullyOnTractionResults.EpsilonS2 = _designMaterials.SteelDesignUls.EpsilonUd;
            FullyOnTractionResults.SigmaS2 = _designMaterials.SteelDesignUls.Sigma(_designMaterials.SteelDesignUls.EpsilonUd);
            }
else
{
    // SLS: allowable stresses come from the design parameters, left for As1 under positive bending
    // and swapped under negative; the epsilons are not set here and stay 0 on the fresh results
    // object.
    FullyOnTractionResults.SigmaS1 = bendingSign == EnumBendingSign.Positive ?
        _designParametersInitial.SlsSigmaLeft : _designParametersInitial.SlsSigmaRight;
    FullyOnTractionResults.SigmaS2 = bendingSign == EnumBendingSign.Positive ?
        _designParametersInitial.SlsSigmaRight : _designParametersInitial.SlsSigmaLeft;
}
        }

/// <summary>
/// Writes through the FullyOnTractionResults property rather than its parameter; from GetResults
/// both are the same object.
/// </summary>
private void FillFullyOnTractionSteelAxialLoad(IRectangularCompoundBendingFullyOnTensionResults fullyOnTractionResults, EnumSlsUls combination)
{
    var res = FullyOnTractionResults;

    if (combination == EnumSlsUls.Uls)
    {
        // The axial load is taken with its sign unchanged; the area step drops the sign only at
        // the end.
        res.AxialLoad = FullyOnTractionResults.AxialLoad = _designParametersInitial.LoadSection.Uls.N;
    }
    else
    {
        res.AxialLoad = FullyOnTractionResults.AxialLoad = _designParametersInitial.LoadSection.Sls.N;
    }
}

/// <summary>
/// Any sign other than Positive is handled as negative bending.
/// </summary>
private RectangularCompoundBendingFlexuralStatusAnalysis GetCompoundBendingAnalysis(EnumBendingSign bendingSign, EnumSlsUls combination)
{
    if (bendingSign == EnumBendingSign.Positive)
    {
        if (combination == EnumSlsUls.Uls)
        {
            return _compoundBendingFlexuralStatus.UlsPositiveStatusAnalysis;
        }

        return _compoundBendingFlexuralStatus.SlsPositiveStatusAnalysis;
    }
    else
    {
        if (combination == EnumSlsUls.Uls)
        {
            return _compoundBendingFlexuralStatus.UlsNegativeStatusAnalysis;
        }

        return _compoundBendingFlexuralStatus.SlsNegativeStatusAnalysis;
    }
}

private readonly IRectangularDesignParameters _designParametersInitial;
private readonly IDesignMaterials _designMaterials;
private readonly IRectangularCompoundBendingFlexuralStatus _compoundBendingFlexuralStatus;
/// <summary>
/// Only Thickness is read, to get the distance between the two steel layers.
/// </summary>
private readonly IRectangularSectionGeometry _rectangularSection;
private readonly EnumCalculationSide _calculationSide;
private readonly IDictionary<Enum, IPartialFactorSet> _partialFactorsGetter;
private readonly bool _muLuGraphicsRequested;
}
}
