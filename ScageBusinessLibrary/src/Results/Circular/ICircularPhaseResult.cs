/*
 * Circular results for one phase: a diagram of load section results, also exposed as a list,
 * together with the phase bending mode.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Phasage;
using DalveNo.DiagramManager;
using Unity;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface ICircularPhaseResult : IDiagram<ICircularLoadSectionResult>
    {
        #region Properties

        List<ICircularLoadSectionResult> LoadResults { get; set; }

        EnumBendingMode BendingMode { get; set; }

        #endregion
    }
}
