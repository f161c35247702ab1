/*
 * Print switches for the circular calculation's cage, elevation, graphs and ULS/SLS results; all
 * start false.
 */
namespace ScageBusinessLibrary.Print
    {
    public class CircularPrintParameters : ICircularPrintParameters
        {
        public bool CageComposition { get; set; }

        public bool CircularElevation { get; set; }

        public bool AvailableSectionsGraphs { get; set; }

        public bool UlsResult { get; set; }

        public bool SlsResult { get; set; }
        }
    }
