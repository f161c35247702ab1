/*
 * Top-level module 1 circular results: cage results, a flag telling whether the
 * reinforced-concrete calculation ran, and per-phase results in a list that starts empty.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Results.Circular;

public class Module1CircularResults : IModule1CircularResults
{
    /// <inheritdoc />
    public ICircularCageResults CircularCageResults { get; set; }

    /// <inheritdoc />
    public bool IsReinforcedConcreteCalculationDone { get; set; }

    /// <inheritdoc />
    public List<ICircularPhaseResult> CircularPhaseResults { get; set; } = new();
}
