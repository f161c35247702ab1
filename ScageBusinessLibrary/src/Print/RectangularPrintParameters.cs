/*
 * Print switches for rectangular output: steel phase design graph and table, cross-section
 * details, Mod2 views and cage ULS/SLS checks; all start false.
 */
namespace ScageBusinessLibrary.Print
    {
    public class RectangularPrintParameters : IRectangularPrintParameters
        {
        public bool PhaseDesignSteelGraph { get; set; }

        public bool PhaseDesignSteelTable { get; set; }

        public bool CrossSectionDetails { get; set; }

        public bool Mod2Sections { get; set; }

        public bool Mod2Graphs { get; set; }

        public bool Mod2Elevation { get; set; }

        public bool CageUlsChecks { get; set; }

        public bool CageSlsChecks { get; set; }
        }
    }
