using ScageBusinessLibrary;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Results.Design;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Providers.Calculation
{
    public interface IScageCalculationProvider
    {
        /// <summary>
        /// Runs the rectangular design lines and returns one result per section.
        /// </summary>
        List<ISectionResults> CalculateDesignLines(IDesignCalculationInput input);

        /// <summary>
        /// Circular counterpart of CalculateDesignLines, giving one result per load section.
        /// </summary>
        List<ICircularLoadSectionResult> CalculateCircularLineDesign(ICircularDesignCalculationInput input);

        /// <summary>
        /// When reload is true the calculation starts again from the file context instead of
        /// reusing results already held.
        /// </summary>
        Task Calculate(bool reload, IScageFile context);

        /// <summary>
        /// Runs the second module; showModule2 decides whether its view is shown once the run is
        /// over.
        /// </summary>
        Task CalculateModule2(bool reload, IScageFile context, bool showModule2);
    }
}
