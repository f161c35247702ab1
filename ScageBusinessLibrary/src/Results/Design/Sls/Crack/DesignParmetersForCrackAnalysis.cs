/*
 * Serializable bag of inputs for a crack analysis: bending sign and compound bending status, two
 * steel areas As1 and As2, an equivalent diameter, a steel position, lengths D and X, a stress
 * SigmaS1 and a pile radius. It holds no logic of its own.
 */
using System;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls.Crack;

[Serializable]
public class DesignParmetersForCrackAnalysis : IDesignParmetersForCrackAnalysis
{
    /// <inheritdoc />
    public EnumBendingSign BendingSign { get; set; }

    /// <inheritdoc />
    public Area As1 { get; set; }

    /// <inheritdoc />
    public Area As2 { get; set; }

    /// <inheritdoc />
    public Length EquivalentDiameter { get; set; }

    /// <inheritdoc />
    public Length SteelPosition { get; set; }

    /// <inheritdoc />
    public Length D { get; set; }

    /// <inheritdoc />
    public Length X { get; set; }

    /// <inheritdoc />
    public Pressure SigmaS1 { get; set; }

    /// <inheritdoc />
    public EnumCompoundBendingStatus BendingStatus { get; set; }

    /// <inheritdoc />
    public Length PileRadius { get; set; }
}
