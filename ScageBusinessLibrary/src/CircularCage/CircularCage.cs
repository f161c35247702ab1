using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// Classe définissant la notion de cage circulaire
    /// </summary>
    public class CircularCage : Cage<ICircularCageElement, ICircularTransversalZone, ICircularLongitudinalBar>, ICircularCage
    {
        #region Constructor

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="geom">Géométrie de la section</param>
        public CircularCage(ICircularSectionGeometry geom)
        {
            // The geometry must be assigned before CageProperties, since the cage passes itself as
            // parent.
            WallGeom = geom;

            CageProperties = new CircularCageProperties(this);
        }

        #endregion Constructor

        #region ICircularCage Members

        /// <summary>
        /// Propriété contenant la géométrie
        /// </summary>
        public ICircularSectionGeometry WallGeom { get; }

        /// <summary>
        /// Propriété contenant les données de définition de la cage
        /// </summary>
        public ICircularCageProperties CageProperties { get; set; }

        /// <summary>
        /// Propriété retournant le taux d'acier actif brut (ie surmasse)
        /// </summary>
        public override double SteelConcreteRatio
        {
            get
            {
                // Gross ratio in kg of steel per m³ of cylinder, mass / (pi·(D/2)²·H). For 500 kg,
                // D = 1 m and H = 10 m this gives about 63.7 kg/m³.
                return GetMass().Kilograms / (Math.Pow(WallGeom.Diameter.Meters / 2, 2) * Math.PI * GetHeight().Meters);
            }
        }
        public override void ComputeBarPositions()
        {
            
        }

        public Length SelectedPersonnalizedLevel { get; set; } = Length.FromMeters(0);

        /// <summary>
        /// The newly added level always becomes the selected one.
        /// </summary>
        public void AddPersonnalizedLevel(Length level)
        {
            PersonnalizedLevels.Add(level);
            SelectedPersonnalizedLevel = PersonnalizedLevels[PersonnalizedLevels.Count - 1];
        }

        /// <summary>
        /// After removal the selection falls back to the first remaining level, or to zero (out of
        /// the list: no level selected) when none remain.
        /// </summary>
        public void RemovePersonnalizedLevel(Length level)
        {
            PersonnalizedLevels.Remove(level);
            if (PersonnalizedLevels.Count == 0)
            {
                SelectedPersonnalizedLevel = Length.Zero;
            }
            else if (!PersonnalizedLevels.Contains(SelectedPersonnalizedLevel))
            {
                SelectedPersonnalizedLevel = PersonnalizedLevels[0];
            }
        }

        /// <summary>
        /// Sums the developed bar length, counting each ring of every transversal level, then
        /// divides the mass by 7850 times that length. For 785 kg over 1000 m this gives 1e-4 m².
        /// </summary>
        protected override Area GetAverageSection()
        {
            // Boucle longueur barres
            Double totalBarLength = 0;
            foreach (ICircularCageElement item in CageElementItems)
            {
                foreach (ICircularLongitudinalBar bar in item.GetLongitudinalBarItems())
                {
                    totalBarLength += bar.GetTotalNeededBarLength().Meters;
                }
                foreach (ICircularTransversalZone dalot in item.GetTransversalZoneItems())
                {
                    int nbreRings = dalot.GetTransversalLevels().Count * dalot.NumberOfBars;
                    totalBarLength += dalot.Ring.GetTotalNeededBarLength().Meters * nbreRings;
                }
            }

            // Calcul section moyenne
            return Area.FromSquareMeters(GetMass().Kilograms / (7850 * totalBarLength));
        }
        #endregion

        #region Internal_Methods
        /// <summary>
        /// Copies properties, concreting columns, levels and elements from the source. The existing
        /// collections are cleared first so that entries are not duplicated.
        /// </summary>
        public void CopyFrom(ICircularCage cage)
        {
            HasChanged = cage.HasChanged;
            // The copied properties point to this cage.
            CageProperties = cage.CageProperties.GetCopy(this);
            ConcretingColumnItems.Clear();
            foreach (IConcretingColumn concretingColumn in cage.ConcretingColumnItems)
            {
                AddConcretingColumn(concretingColumn.GetCopy(this));
            }
            PersonnalizedLevels.Clear();
            foreach (Length level in cage.PersonnalizedLevels)
            {
                PersonnalizedLevels.Add(level);
            }
            CageElementItems.Clear();
            foreach (ICircularCageElement innerItem in cage.CageElementItems)
            {
                // Each element is re-parented to this cage by GetCopy.
                CageElementItems.Add(innerItem.GetCopy(this));
            }
            ComputeBarPositions();
        }
        #endregion
    }
}
