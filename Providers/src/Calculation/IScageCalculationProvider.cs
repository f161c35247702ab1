/*
 * Declares the calculation entry points. Two asynchronous runs take a reload flag and a file
 * context and work on the current project. Two synchronous design calculations each turn one input
 * object into a list of section results.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Results.Design;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Providers.Calculation
{
    /// <summary>
    /// Provider for the calculation
    /// </summary>
    public interface IScageCalculationProvider
    {
        Task CalculateModule2(bool reload, IScageFile context, bool showModule2);

        Task Calculate(bool reload, IScageFile context);

        List<ICircularLoadSectionResult> CalculateCircularLineDesign(ICircularDesignCalculationInput input);

        List<ISectionResults> CalculateDesignLines(IDesignCalculationInput input);
    }
}
