using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Service limits at a level: crack opening, resisting moments and allowed stresses.
    /// </summary>
    public interface ISectionValidityDomainSls
    {
        #region Properties

        /// <summary>
        /// Gets or sets the allowed crack opening.
        /// </summary>
        /// <value>The allowed crack opening.</value>
        IAllowedCrackOpening AllowedCrackOpening { get; set; }

        /// <summary>
        /// Gets or sets the resistant bending.
        /// </summary>
        /// <value>The resistant bending.</value>
        IResistantBending ResistantBending { get; set; }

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

        #endregion
    }
}
