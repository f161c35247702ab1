/*
 * Describes a phase as a diagram of load sections, with separate rectangular and circular load
 * section lists and a reference envelope. It holds a bending mode chosen from the available modes,
 * which are filled according to whether the section is circular. It also carries identification
 * data, a front side, a color, and rectangular and circular results.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Phasage;

public interface IPhase : IDiagram<ILoadsSection>
{
    List<ILoadsSection> LoadsSection { get; set; }
    List<ICircularLoadsSection>  CircularLoadsSection { get; set; }
    IEnvelope RefEnvelope { get; set; }
    EnumBendingMode BendingMode { get; set; }
    List<EnumBendingMode> AvailableBendingModes { get; }
    void FillAvailableBendingModes(bool isCircular);
    string Name { get; set; }
    int CombinaisonNumber { get; set; }
    string PhaseSourceId { get; set; }
    int Number { get; set; }
    EnumSide FrontSide { get; set; }
    string Color { get; set; }
    string GetComputedName();
    IPhaseResult PhaseResult { get; set; }
    ICircularPhaseResult CircularPhaseResult { get; set; }
}
