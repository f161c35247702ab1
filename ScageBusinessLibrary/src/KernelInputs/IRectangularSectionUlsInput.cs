/*
 * Describes a rectangular section ULS input: the combination, existing section results, geometry
 * and design materials are read-only, while the steel sections set, the ULS situation and the left
 * and right SLS steel stresses can be replaced.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.KernelInputs;

public interface IRectangularSectionUlsInput
{
    EnumSlsUls Combination { get; }
    ISectionResults DesignRectangularSectionResults { get;}
    IRectangularSectionGeometry RectangularSectionGeometry { get; }
    IDesignMaterials DesignMaterials { get; }
    ISteelSectionsSet SteelSectionsSet { get; set; }
    EnumUlsSituation UlsSituation { get;set; }
    /// <summary>
    /// Held as a UnitsNet Pressure, so callers can read the stress in whichever pressure unit they
    /// need.
    /// </summary>
    Pressure SlsSteelStressLeft { get;set; }
    Pressure SlsSteelStressRight { get;set; }
}
