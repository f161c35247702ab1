using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Ultimate limits at a level.
    /// </summary>
    public interface ISectionValidityDomainUls
    {
        #region Properties

        /// <summary>
        /// Gets or sets the resistant bending.
        /// </summary>
        /// <value>The resistant bending.</value>
        IResistantBending ResistantBending { get; set; }

        /// <summary>
        /// Single value, not split by sign as bending is.
        /// </summary>
        Force ResistantShear { get; set; }

        #endregion
    }
}
