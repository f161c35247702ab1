/*
 * Print switches for circular preliminary design output; both start false.
 */
namespace ScageBusinessLibrary.Print
    {
    public class CircularPreliminaryDesignPrintParameters : ICircularPreliminaryDesignPrintParameters
        {
        public bool PilePreliminaryDesign { get; set; }

        public bool InteractionDiagramGenerator { get; set; }
        }
    }
