/*
 * Declares the application options: a read-only destination path, an image path, the language, a
 * selected key, bars per group and the unit system. It also holds three saved layouts and flags
 * for automatic calculation, the bending moment sign convention, disabling module 2 and automatic
 * filling of bar dimensions.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Options;

public interface IOptionFile
{
    string DestPath { get; }
    string CustomerImagePath { get; set; }
    string Language { get; set; }
    string SelectedKey { get; set; }
    int NumberOfBarsPerGroup { get; set; }
    SydeNo.ModelUtils.EnumUnitSystem UnitSystem { get; set; }
    ILayout MaterialsLayout { get; set; }
    ILayout CalculatorLayout { get; set; }
    ILayout CrossSectionsLayout { get; set; }

    bool CalculateAutomatically { get; set; }
    bool ChangeBendingMomentSignConvention { get; set; }
    bool DisableModule2 { get; set; }
        
    bool FillAutomaticallyLongitudinalBarDimensions { get; set; }
    /// <summary>
    /// Takes an overall or a nominal diameter, as defined by EnumDiameterSteelBarRepresentation.
    /// </summary>
    EnumDiameterSteelBarRepresentation DiameterUsedForSteelBarRepresentation { get; set; }
 }
