using System.Collections.Generic;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// The validity domains of the cage, level by level.
    /// </summary>
    public class EnvelopeResults : IEnvelopeResults
    {
        /// <inheritdoc />
        public List<ISectionValidityDomain> SectionValidityDomain { get; set; } = new List<ISectionValidityDomain>();
    }
}
