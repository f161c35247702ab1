using System;
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    /// <summary>
    /// Represent the post forming of an object. If the post forming has a flat angle like 90°, 135°, etc,,.. the post forming has an additional 
    /// length which is represented as AdditionalLength.
    /// Otherwise, the object is post-formed as with a mandrel. Exemple, hook on a round, can be represented as a mandrel,...
    /// </summary>
    [Serializable]
    public class CrossTieFolding : Folding, ICrossTieFolding
    {
        /// <summary>
        /// Stores only the name, additional length and mandrel passed to the base Folding class.
        /// </summary>
        public CrossTieFolding(string name, Length additionalLength, Length mandrel) : base(name, additionalLength, mandrel)
        {
        }
    }
}
