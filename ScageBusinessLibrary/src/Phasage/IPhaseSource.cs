/*
 * Describes where phases come from: a source type, file settings for Krea and Excel, ULS and SLS
 * Foxta configs, pile spacing, an Excel reference level and the referenced phases. It can copy
 * into a given source or return a copy of itself.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Phasage;

public interface IPhaseSource
{
    int Number { get; set; }
    string KreaPhaseSourceFile { get; set; }
    EnumWallChoice KreaWallChoice { get; set; }
    Length PileSpacing { get; set; }
    string ExcelUlsPhaseSourceFile { get; set; }
    string ExcelSlsPhaseSourceFile { get; set; }
    Length ExcelRefLevel { get; set; }
    IUlsFoxtaPhaseSourceConfig FoxtaUlsConfig { get; set; }
    ISlsFoxtaPhaseSourceConfig FoxtaSlsConfig { get; set; }
    EnumPhaseSourceType PhaseSourceType { get; set; }
    string SlsSourceFile { get; set; }
    string UlsSourceFile { get; set; }
    List<IPhase> PhasesRef { get; set; }
    
    void CopyInto(IPhaseSource toCopy);
    IPhaseSource GetCopy();
}
