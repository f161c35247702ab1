/*
 * Describes a numbered load section of a circular element at a given level, carrying SLS and ULS
 * torsors, usable as a diagram entry and copyable.
 */
using DalveNo.DiagramManager;
using UnitsNet;

namespace ScageBusinessLibrary.Loads;

public interface ICircularLoadsSection:IDiagramEntry
{
    int Number { get; set; }
    Length Level { get; set; }
    ICircularTorsor SlsTorsor { get; set; }
    ICircularTorsor UlsTorsor { get; set; }
    
    ICircularLoadsSection Copy();
}
