/*
 * Lists the two supported wall section shapes: rectangular and circular.
 */
namespace ScageBusinessLibrary.CalcParameters
{
    public enum WallSectionType
    {
        Rectangular, Circular
    }
}
