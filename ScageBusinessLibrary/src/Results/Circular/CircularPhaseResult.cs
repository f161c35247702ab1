/*
 * Results of one phase for a circular section: its bending mode and the per-level load-section
 * results, which GetValues exposes as a diagram.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Results.Design.Sls;
using ScageBusinessLibrary.Phasage;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results.Circular;

public class CircularPhaseResult : ICircularPhaseResult, IDiagram<ICircularLoadSectionResult>
{
    #region Interface implements

    /// <inheritdoc />
    public EnumBendingMode BendingMode { get; set; }

    /// <inheritdoc />
    public List<ICircularLoadSectionResult> GetValues()
    {
        // Returns the LoadResults list itself, which starts empty.
        return LoadResults;
    }

    /// <inheritdoc />
    public List<ICircularLoadSectionResult> LoadResults { get; set; } = new();

    #endregion
}
