/*
 * Describes a load section at a level carrying ULS and SLS torsors, which can be copied.
 */
using DalveNo.DiagramManager;
using UnitsNet;

namespace ScageBusinessLibrary.Loads;

public interface ILoadsSection:IDiagramEntry
{
    Length Level { get; set; }
    ITorsor Uls { get; set; }
    ITorsor Sls { get; set; }
    ILoadsSection Copy();
}
