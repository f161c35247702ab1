/*
 * Print switches for rectangular cage output: the phase design steel graph and table,
 * cross-section details, the Mod2 sections, graphs and elevation, and the ULS and SLS cage checks.
 */
namespace ScageBusinessLibrary.Print
{
    public interface IRectangularPrintParameters
    {
        #region Properties

        bool PhaseDesignSteelGraph { get; set; }

        bool PhaseDesignSteelTable { get; set; }

        bool CrossSectionDetails { get; set; }

        bool Mod2Sections { get; set; }

        bool Mod2Graphs { get; set; }

        bool Mod2Elevation { get; set; }

        bool CageUlsChecks { get; set; }

        bool CageSlsChecks { get; set; }

        #endregion
    }
}
