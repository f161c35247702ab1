/*
 * Holds a bending definition made of a name, an additional length and a mandrel, all set once in
 * the constructor and read-only afterwards.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    [Serializable()]
    public abstract class Folding : IFolding
    {
        public Folding(string name, Length additionalLength, Length mandrel)
        {
            Name = name;
            AdditionalLength = additionalLength;
            Mandrel = mandrel;
        }

        public string Name { get; }
        public Length AdditionalLength { get; }
        public Length Mandrel { get; }
    }
}
