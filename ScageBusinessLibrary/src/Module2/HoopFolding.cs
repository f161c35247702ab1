/*
 * A hoop folding that passes its name, additional length and mandrel straight to the shared
 * Folding base.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class HoopFolding : SharedCage.Folding, IHoopFolding
    {
        public HoopFolding(string name, Length additionalLength, Length mandrel) : base(name, additionalLength, mandrel)
        {
        }
    }
}
