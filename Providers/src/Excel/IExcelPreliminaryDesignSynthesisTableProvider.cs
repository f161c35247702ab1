/*
 * Defines export of a list of pile analysis results to a named file, with values expressed in the
 * unit system the caller passes.
 */
using ScageBusinessLibrary.Results.Circular;
using System.Collections.Generic;
using SydeNo.ModelUtils;

namespace Providers.Excel
{
    public interface IExcelPreliminaryDesignSynthesisTableProvider
    {
        void Export(string fileName, List<ICircularPreliminaryDesignPileAnalysisResults> results, EnumUnitSystem unitSystem);
    }
}
