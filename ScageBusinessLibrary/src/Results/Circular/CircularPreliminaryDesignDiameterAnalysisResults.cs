using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular;

/// <summary>
/// The results of the preliminary design phase 1 result diameter item
/// </summary>
public class CircularPreliminaryDesignDiameterAnalysisResults : ICircularPreliminaryDesignDiameterAnalysisResults
{
    /// <inheritdoc />
    public Length Diameter { get; set; }

    /// <inheritdoc />
    public List<ICircularPreliminaryDesignSteelRatioAnalysisResults> SteelRatioAnalysisResults { get; set; } = new();
}
