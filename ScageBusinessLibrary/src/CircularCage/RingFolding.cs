/*
 * Folding kind for rings that passes its name, additional length and mandrel unchanged to the
 * shared Folding base.
 */
namespace ScageBusinessLibrary.CircularCage;

public class RingFolding
    : ScageBusinessLibrary.SharedCage.Folding,
        ScageBusinessLibrary.CircularCage.IRingFolding
{
    public RingFolding(string name, UnitsNet.Length additionalLength, UnitsNet.Length mandrel) : base(name,
        additionalLength, mandrel)
    {
    }
}
