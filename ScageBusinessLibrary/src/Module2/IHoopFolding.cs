using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.Module2
{
    /// <summary>
    /// Folding of a hoop.
    /// </summary>
    public interface IHoopFolding : IFolding
    {
    }
}
