namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// What a section allows at the serviceability limit state.
    /// </summary>
    public class SectionValidityDomainSls : ISectionValidityDomainSls
    {
        /// <inheritdoc />
        public IAllowedCrackOpening AllowedCrackOpening { get; set; }

        /// <inheritdoc />
        public IResistantBending ResistantBending { get; set; }

        /// <inheritdoc />
        public IStresses ConcreteAllowedStresses { get; set; }

        /// <inheritdoc />
        public IStresses SteelAllowedStresses { get; set; }
    }
}
