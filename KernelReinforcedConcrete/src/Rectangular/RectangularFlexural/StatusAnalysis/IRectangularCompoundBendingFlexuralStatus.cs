using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.KernelInputs;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;
using ScageBusinessLibrary.Results.Design;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.FullyOnTension;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;

/// <summary>
/// Holds SLS and ULS compound bending status for each moment sign, filled by
/// GenerateAnalysisAndStatus.
/// </summary>
public interface IRectangularCompoundBendingFlexuralStatus
{
    /// <summary>
    /// SLS flexural status of the reinforced section for negative moment
    /// Not null only if slsFlexuralMoment.HasNegativeValue is true
    /// </summary>
    EnumCompoundBendingStatus SlsFlexuralStatusNegative { get; }
    /// <summary>
    /// SLS flexural status of the reinforced section for positive moment
    /// Not null only if slsFlexuralMoment.HasPositiveValue is true
    /// </summary>
    EnumCompoundBendingStatus SlsFlexuralStatusPositive { get; }
    RectangularCompoundBendingFlexuralStatusAnalysis SlsNegativeStatusAnalysis { get; }
    RectangularCompoundBendingFlexuralStatusAnalysis SlsPositiveStatusAnalysis { get; }

    /// <summary>
    /// ULS flexural status of the reinforced section for negative moment
    /// Not null only if ulsFlexuralMoment.HasNegativeValue is true
    /// </summary>
    EnumCompoundBendingStatus UlsFlexuralStatusNegative { get; }
    /// <summary>
    /// ULS flexural status of the reinforced section for positive moment
    /// Not null only if ulsFlexuralMoment.HasPositiveValue is true
    /// </summary>
    EnumCompoundBendingStatus UlsFlexuralStatusPositive { get; }
    RectangularCompoundBendingFlexuralStatusAnalysis UlsNegativeStatusAnalysis { get; }
    RectangularCompoundBendingFlexuralStatusAnalysis UlsPositiveStatusAnalysis { get; }

    /// <summary>
    /// This call fills the status and analysis properties above.
    /// </summary>
    void GenerateAnalysisAndStatus();
}
