/*
 * Storage for ULS shear check results: shear efforts, transverse steel areas, validity flags and a
 * mobilization rate. Every value starts at its default until a caller sets it.
 */
using UnitsNet;
namespace ScageBusinessLibrary.Results.Circular
    {
    public class ShearResultsUls : IShearResultsUls
        {
        public Force VEd { get; set; }

        public Force VRdc { get; set; }

        public Force VRdMax { get; set; }

        public bool IsValidShearEffort { get; set; }

        public Area AsTransMin { get; set; }

        public Area AsTransNeeded { get; set; }

        public Area AsTransAvailable { get; set; }

        public bool IsValidShearReinforcementArea { get; set; }

        public bool IsValid { get; set; }

        public double MobilizationRateOfShearStrength { get; set; }
        }
    }
