/*
 * Gathers as settable properties the combination, design materials, section geometry, steel
 * sections, steel positions, ULS situation and per-side SLS steel stresses that make up a
 * resistant-moment input for a rectangular section.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.KernelInputs;

public interface IResistantMomentsRectangularSectionInput
{
    EnumSlsUls Combination { get;set;  }
    IDesignMaterials DesignMaterials { get; set; }
    IRectangularSectionGeometry RectangularSectionGeometry { get; set; }
    ISteelSectionsSet SteelSectionsSet { get; set; }
    ISteelPositions SteelPosition { get; set; }
    EnumUlsSituation UlsSituation { get; set; }
    Pressure SlsSteelStressLeft { get; set; }
    Pressure SlsSteelStressRight { get; set; }
}
