using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// The validity domain of the section at one level.
    /// </summary>
    public class SectionValidityDomain : ISectionValidityDomain
    {
        /// <inheritdoc />
        public Length Level { get; set; }

        /// <inheritdoc />
        public ISectionValidityDomainSls Sls { get; set; }

        /// <inheritdoc />
        public ISectionValidityDomainUls Uls { get; set; }
    }
}
