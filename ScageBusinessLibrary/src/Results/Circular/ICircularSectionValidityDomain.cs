using DalveNo.DiagramManager;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Allowed crack opening and stresses at one level of a circular section.
    /// </summary>
    public interface ICircularSectionValidityDomain : IDiagramEntry
    {

        /// <summary>
        /// Gets or sets the calculation level.
        /// </summary>
        /// <value>The calculation level.</value>
        Length Level { get; set; }

        /// <summary>
        /// Gets or sets the allowed crack opening.
        /// </summary>
        /// <value>The allowed crack opening.</value>
        IAllowedCrackOpening AllowedCrackOpening { get; set; }

        /// <summary>
        /// Gets or sets the concrete allowed stresses.
        /// </summary>
        /// <value>The concrete allowed stresses.</value>
        IStresses ConcreteAllowedStresses { get; set; }

        /// <summary>
        /// Gets or sets the steel allowed stresses.
        /// </summary>
        /// <value>The steel allowed stresses.</value>
        IStresses SteelAllowedStresses { get; set; }
    }
}
