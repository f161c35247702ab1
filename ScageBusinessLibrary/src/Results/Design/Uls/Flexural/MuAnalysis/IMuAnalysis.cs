/*
 * Declares read-only moment-analysis results: IMuAnalysisResults holds one IMuAnalysisSideResults
 * for each sign, MuAnalysisPos and MuAnalysisNeg. Each side inherits ULS and SLS PointSerie lists
 * and a reachability flag, and all three have setters, so they can be filled after creation.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis
{
    public interface IMuAnalysisResults
    {
        IMuAnalysisSideResults MuAnalysisPos { get; }
        IMuAnalysisSideResults MuAnalysisNeg { get; }
    }

    public interface IMuAnalysisSideResults : ISteelSectionRatioVariabilityResults
    {
        double MuLu { get; }
        double MuLs { get; }
    }

    public interface ISteelSectionRatioVariabilityResults
    {
        List<PointSerie> RatioSectionUls { get; set; }
        List<PointSerie> RatioSectionSls { get; set; }
        bool MuLuReachable { get; set; }
        double MuLuRigorous { get; }
    }

    /// <summary>
    /// Steel positions are unit-typed Lengths measured from the top, while DeltaPrime is a plain
    /// double.
    /// </summary>
    public interface IGeometryAnalysis
    {
        double DeltaPrime { get; }
        Length BottomSteelPositionFromTop { get; }
        Length TopSteelPositionFromTop { get; }
    }
}
