namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Indicates how the circular element is efforted.
    /// </summary>
    public enum EnumFlexionMode
    {
        /// <summary>
        /// Compound biaxial flexion
        /// </summary>
        CompoundBiaxialFlexion,

        /// <summary>
        /// Compound flexion about X axis
        /// </summary>
        CompoundFlexionAboutX,

        /// <summary>
        /// Compound flexion about Y axis
        /// </summary>
        CompoundFlexionAboutY,

        /// <summary>
        /// Centered compression
        /// </summary>
        CenteredCompression,

        /// <summary>
        /// Simple biaxial flexion
        /// </summary>
        SimpleBiaxialFlexion,

        /// <summary>
        /// Simple flexion about X axis
        /// </summary>
        SimpleFlexionAboutX,

        /// <summary>
        /// Simple flexion about Y axis
        /// </summary>
        SimpleFlexionAboutY,

        /// <summary>
        /// No flexion
        /// </summary>
        None,
    }
}
