/*
 * Describes a bar size: name, type, nominal and overall diameter, minimal mandrel, nominal section
 * and linear mass, all fixed at construction. GetCopy builds a new instance with the same values.
 * IsFoldingCompatible checks a folding's mandrel against the minimum.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    [System.Serializable]
    public class BarType : IBarType
    {
        #region constructors
        public BarType(string name, string type, Length nominalDiameter, Length overallDiameter, Length mandrel, Area nominalSection, Mass linearMass)
        {
            Name = name;
            Type = type;
            NominalDiameter = nominalDiameter;
            OverallDiameter = overallDiameter;
            // The mandrel argument is stored as the minimum a folding must reach.
            MinimalMandrel = mandrel;
            NominalSection = nominalSection;
            LinearMass = linearMass;
        }

        public IBarType GetCopy()
        {
            return new BarType(Name, Type, NominalDiameter, OverallDiameter, MinimalMandrel, NominalSection, LinearMass);
        }

        #endregion
        #region PUBLIC PROPERTIES
        public string Name { get; }
        public string Type { get; }

        public Length NominalDiameter { get; }
        public Length OverallDiameter { get; }
        public Length MinimalMandrel { get; }

        public Area NominalSection { get; }
        public Mass LinearMass { get; }

        #endregion
        #region PUBLIC METHODS
        /// <summary>
        /// A null folding is incompatible, and a mandrel exactly equal to the minimum is accepted.
        /// </summary>
        public bool IsFoldingCompatible(IFolding folding)
        {
            if (folding == null)
            {
                return false;
            }
            return folding.Mandrel >= MinimalMandrel;
        }
        #endregion
    }
}
