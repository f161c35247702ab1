/*
 * Holds constants for reading the catalog workbook: its file name and the sheet index used for
 * each kind of catalog element.
 */
namespace Providers.Shared
{
    internal static class Configuration
    {
        internal const string ExcelFileName = "ScageCatalog.xlsx";

        /// <summary>
        /// The indices run from 0 through 4 with no gaps, in the order bar, hoop, cross tie,
        /// stirrup, ring.
        /// </summary>
        internal const int ExcelBarPageIndex = 0;
        internal const int ExcelHoopPageIndex = 1;
        internal const int ExcelCrossTiePageIndex = 2;
        internal const int ExcelStirrupPageIndex = 3;
        internal const int ExcelRingPageIndex = 4;

    }
}
