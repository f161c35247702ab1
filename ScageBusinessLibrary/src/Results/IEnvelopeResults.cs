/*
 * Rectangular envelope: a list of section validity domains, each carrying its own level.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Results
{
    public interface IEnvelopeResults
    {
        #region Properties

        List<ISectionValidityDomain> SectionValidityDomain { get; set; }

        #endregion
    }
}
