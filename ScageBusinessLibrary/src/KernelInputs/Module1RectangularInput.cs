/*
 * Adds two recalculation flags and a list of SLS stress zones to the shared rectangular input; the
 * list starts empty.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Phasage;
namespace ScageBusinessLibrary.KernelInputs
    {
    public class Module1RectangularInput : RectangularModuleInput , IModule1RectangularInput
        {
        public bool RecalculateShiftedDiagrams { get; set; }

        public bool RecalculateSteelSections { get; set; }

        public List<ISigmaSlsZone> SigmaSlsZones { get; set; } = new List<ISigmaSlsZone>();
        }
    }
