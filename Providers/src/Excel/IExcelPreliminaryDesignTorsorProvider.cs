/*
 * Defines three imports that turn a file name into a list of preliminary-design torsors, each also
 * handing back an error message through an out string.
 */
using ScageBusinessLibrary.Loads;
using System.Collections.Generic;

namespace Providers.Excel
{
    public interface IExcelPreliminaryDesignTorsorProvider
    {
        List<ICircularTorsorPreliminaryDesign> ImportTorsors(string fileName, out string error);

        /// <summary>
        /// The Uls and Sls variants share the exact signature of ImportTorsors.
        /// </summary>
        List<ICircularTorsorPreliminaryDesign> ImportTorsorsUls(string fileName, out string error);
        List<ICircularTorsorPreliminaryDesign> ImportTorsorsSls(string fileName, out string error);
    }
}
