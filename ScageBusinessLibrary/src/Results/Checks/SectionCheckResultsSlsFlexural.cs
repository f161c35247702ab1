using System;
using ScageBusinessLibrary.Results.Checks.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Checks;

/// <summary>
/// Holds the service-load check of one bending sign: stresses, compressed and tensioned heights,
/// section status, and the equilibrium values it was reached with.
/// </summary>
[Serializable]
public class SectionCheckResultsSlsFlexural : ISectionCheckResultsSlsFlexural
{
    /// <inheritdoc />
    public Pressure ConcreteTopStress { get; set; }

    /// <inheritdoc />
    public Pressure SteelTopStress { get; set; }

    /// <inheritdoc />
    public Pressure SteelBottomStress { get; set; }

    /// <inheritdoc />
    public Pressure ConcreteBottomStress { get; set; }

    /// <inheritdoc />
    public double SlopeStressDiagram { get; set; }

    /// <inheritdoc />
    public Length X1 { get; set; }

    /// <inheritdoc />
    public Length X2 { get; set; }

    /// <inheritdoc />
    public double U { get; set; }

    /// <inheritdoc />
    public double W { get; set; }

    /// <inheritdoc />
    public double T { get; set; }

    /// <inheritdoc />
    public Length CompressedHeightNotCracked { get; set; }

    /// <inheritdoc />
    public double K { get; set; }

    /// <inheritdoc />
    public Length NeutralAxisPosition { get; set; }

    /// <inheritdoc />
    public Length Nu { get; set; }

    /// <inheritdoc />
    public Length NuPrime { get; set; }

    /// <inheritdoc />
    public EnumCrackSectionStatus SectionStatus { get; set; }

    /// <inheritdoc />
    public Pressure SigmaC { get; set; }

    /// <inheritdoc />
    public Pressure SigmaCT { get; set; }

    /// <inheritdoc />
    public Pressure SigmaS1 { get; set; }

    /// <inheritdoc />
    public Pressure SigmaS2 { get; set; }

    /// <inheritdoc />
    public Length TractionHeight { get; set; }

    /// <inheritdoc />
    public Area TransformedArea { get; set; }

    /// <inheritdoc />
    public AreaMomentOfInertia TransformedInertia { get; set; }

    /// <inheritdoc />
    public AreaMomentOfInertia TransformedInertiaCracked { get; set; }

    /// <inheritdoc />
    public EnumCompoundBendingStatus BendingStatus { get; set; }

    /// <inheritdoc />
    public Pressure ConcreteMeanStress { get; set; }

    /// <inheritdoc />
    public ISectionCheckResultsSlsFlexural Copy()
    {
        // Every member is a value, so a memberwise copy shares nothing with this one.
        return (ISectionCheckResultsSlsFlexural)MemberwiseClone();
    }
}
