/*
 * Combines needed bar length, mass and parent cage with a settable IBarType.
 */
namespace ScageBusinessLibrary.SharedCage
{
    public interface ISteelBarObject : IHasBars, IMassObject, ICageChild
    {
        IBarType BarType { get; set; }
    }
}
