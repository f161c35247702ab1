/*
 * Print switches for circular cage output: cage composition, elevation, graphs of available steel
 * sections, and the ULS and SLS results.
 */
namespace ScageBusinessLibrary.Print
{
    public interface ICircularPrintParameters
    {
        #region Properties

        bool CageComposition { get; set; }

        bool CircularElevation { get; set; }

        bool AvailableSectionsGraphs { get; set; }

        bool UlsResult { get; set; }

        bool SlsResult { get; set; }

        #endregion
    }
}
