namespace ScageBusinessLibrary.Results.Checks.Shared
{
    /// <summary>
    /// Describe the section crack status
    /// </summary>
    public enum EnumCrackSectionStatus
    {
        /// <summary>
        /// Section status once stresses are checked.
        /// </summary>
        Cracked,
        /// <summary>
        /// Not cracked; the uncracked values then apply.
        /// </summary>
        NotCracked
    }
}
