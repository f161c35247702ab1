using System.Collections.Generic;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.InterProcessCommunication.UserInterface;

namespace Providers.Calculation
{
    /// <summary>
    /// Kernel call of the circular design lines: sends the input, gives one result per section.
    /// </summary>
    public interface ICircularDesignCalculationCaller : IKernelCallerService<ICircularDesignCalculationInput, List<ICircularLoadSectionResult>>
    {
    }
}
