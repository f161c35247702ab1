using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.Module2
{
    /// <summary>
    /// Folding of a cross tie.
    /// </summary>
    public interface ICrossTieFolding : IFolding
    {
    }
}
