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
        None
    }
}
