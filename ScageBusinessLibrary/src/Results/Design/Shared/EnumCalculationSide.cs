namespace ScageBusinessLibrary.Results.Design.Shared
{
    /// <summary>
    /// Indicates on which side of the wall the calculation is to be done
    /// </summary>
    public enum EnumCalculationSide
    {
        /// <summary>
        /// Indicates a calculation on positive moment side
        /// </summary>
        Positive,
        /// <summary>
        /// Indicates a calculation on negative moment side
        /// </summary>
        Negative,

        /// <summary>
        /// Indicates a calculation on both side
        /// </summary>
        PositiveAndNegative,
        /// <summary>
        /// Indicates not calculation side
        /// </summary>
        None
    }
}
