/*
 * Holds project metadata: the name, project file and calculation section, a crack opening flag,
 * the program source, the source file paths, a landmark with custom text, and a WkMax coefficient.
 */
using System.Collections.Generic;
using SydeNo.ModelUtils;

namespace ScageBusinessLibrary.Options;

public interface IProjectInfos : IHasEnumSystem
{
    string Name { get; set; }
    string ProjectFilePath { get; set; }
    string CalculationSection { get; set; }
    bool EnableCrackOpening { get; set; }
    ProgramSource ProgramSource { get; set; }
    List<string> SourceFilesPath { get; }
    EnumLandmark LandMark { get; set; }
    string PersonnalizedLandmark { get; set; }
    double WkMaxCoefficient { get; set; }
}
