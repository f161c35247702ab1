namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Concrete stress pair; Copy returns the concrete type.
    /// </summary>
    public interface IConcreteStresses : IMaterialStress
    {
        #region Clone Methods

        /// <summary>
        /// Copies Concrete Stresses instance.
        /// </summary>
        /// <returns>IConcreteStresses.</returns>
        IConcreteStresses Copy();

        #endregion
    }
}
