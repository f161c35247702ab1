using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// What a section resists at the ultimate limit state.
    /// </summary>
    public class SectionValidityDomainUls : ISectionValidityDomainUls
    {
        /// <inheritdoc />
        public IResistantBending ResistantBending { get; set; }

        /// <inheritdoc />
        public Force ResistantShear { get; set; }
    }
}
