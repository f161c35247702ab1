namespace ScageBusinessLibrary.Wall
{
    public enum EnumCompoundBendingStatus
    {
        ReinforcementNoNeeded,
        PartiallyCompressedOnTop,
        PartiallyCompressedOnBottom,
        FullyCompressedOnTop,
        FullyCompressedOnBottom,
        FullyOnTension,
        SimpleTension,
        SimpleCompressed,
        /// <summary>
        /// None is last, so the default value is ReinforcementNoNeeded, not None.
        /// </summary>
        None,
        /// <summary>
        /// Status labels the calculation kernel gives its results: ULS fully compressed design,
        /// SLS check of a section with its steel, crack analysis, circular sections.
        /// </summary>
        FullyCompressed,
        FlexionWithTensionInTop,
        FlexionWithTensionInBottom,
        WithPartialCompressionInTop,
        WithPartialCompressionInBottom,
        SmallTension,
        SmallTensionOutOfCoveringLayer,
        FlexuralCompression,
        Flexion,
        FlexionWithAxialForceCompression
    }
}
