using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular;

/// <summary>
/// The Pile result item of the preliminary design phase 1 result
/// </summary>
public class CircularPreliminaryDesignPileAnalysisResults : AbstractCircularPreliminaryDesignAnalysisResults,
    ICircularPreliminaryDesignPileAnalysisResults
{
    public CircularPreliminaryDesignPileAnalysisResults()
    {
        // These assignments repeat the property initializers; both give empty lists.
        UlsPersistentResultantTorsorItems = new List<IAppliedTorsor>();
        UlsAccidentalResultantTorsorItems = new List<IAppliedTorsor>();
        SlsFrequentResultantTorsorItems = new List<IAppliedTorsor>();
        SlsQuasiPermanentResultantTorsorItems = new List<IAppliedTorsor>();
    }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public string PileName { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public bool IsThereASolution { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public Length MinimumDiameter { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public double LongitudinalMinimumSteelRatio { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public Area LongitudinalMinimumSteelSection { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public Area TransversalSteelSection { get; set; }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public List<IAppliedTorsor> UlsPersistentResultantTorsorItems { get; set; } = new();

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public List<IAppliedTorsor> UlsAccidentalResultantTorsorItems { get; set; } = new();

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public List<IAppliedTorsor> SlsFrequentResultantTorsorItems { get; set; } = new();

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public List<IAppliedTorsor> SlsQuasiPermanentResultantTorsorItems { get; set; } = new();
}
