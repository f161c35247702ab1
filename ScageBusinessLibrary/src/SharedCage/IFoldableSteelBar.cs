namespace ScageBusinessLibrary.SharedCage
{
    /// <summary>
    /// A steel bar of a cage that carries a folding of type T.
    /// </summary>
    public interface IFoldableSteelBar<T> : ISteelBarObject, IFoldableObject<T> where T : IFolding
    {
    }
}
