using DalveNo.DiagramManager;
using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// ULS and SLS validity limits at one level.
    /// </summary>
    public interface ISectionValidityDomain
    {
        #region Properties

        /// <summary>
        /// Gets or sets the calculation level.
        /// </summary>
        /// <value>The calculation level.</value>
        Length Level { get; set; }

        /// <inheritdoc cref="ScageBusinessLibrary.Results.ISectionValidityDomainSls"/>
        ISectionValidityDomainSls Sls { get; set; }

        /// <inheritdoc cref="ScageBusinessLibrary.Results.ISectionValidityDomainUls"/>
        ISectionValidityDomainUls Uls { get; set; }

        #endregion
    }
}
