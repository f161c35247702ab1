/*
 * A stirrup folding that passes its name, additional length and mandrel straight to the shared
 * Folding base.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class StirrupFolding : SharedCage.Folding, IStirrupFolding
    {
        public StirrupFolding(string name, Length additionalLength, Length mandrel) : base(name, additionalLength, mandrel)
        {
        }
    }
}
