using System.Collections.Generic;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Results.Design;
using SydeNo.InterProcessCommunication.UserInterface;

namespace Providers.Calculation
{
    /// <summary>
    /// Kernel call of the design lines: sends the input, gives one result per section.
    /// </summary>
    public interface IDesignCalculationCaller : IKernelCallerService<IDesignCalculationInput, List<ISectionResults>>
    {
    }
}
