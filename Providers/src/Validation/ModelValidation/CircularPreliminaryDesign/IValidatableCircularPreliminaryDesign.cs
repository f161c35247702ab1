using ScageBusinessLibrary.PreliminaryDesign;
using System.Collections.Generic;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public interface IValidatableCircularPreliminaryDesign : IValidatableModel<ICircularPreliminaryDesign>
    {
        /// <summary>
        /// Settings used for eding new piles to the preliminary design sheet.
        /// </summary>
        IValidatableCircularPreliminaryDesignResearchParameters CircularPreliminaryDesignResearchParameters { get; }

        /// <summary>
        /// All ulses torsors defined in the preliminary design sheet.
        /// </summary>
        List<IValidatableCircularTorsorPreliminaryDesign> CircularTorsorPreliminaryDesignItems { get; }
    }
}
