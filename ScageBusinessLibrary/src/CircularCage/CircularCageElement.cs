using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// Classe différenciée des murs normaux car il se comporte comme un mur normal, mais avec les bords utiles
    /// au calcul
    /// </summary>
    public class CircularCageElement : CageElement<ICircularTransversalZone, ICircularLongitudinalBar>,
        ICircularCageElement
    {
        #region Constructor

        public CircularCageElement(ICircularCage parentCage) : base(parentCage)
        {
        }

        #endregion

        #region ICircularCageElement Member

        /// <summary>
        /// Propriété contenant la cage qui contient cet élément
        /// </summary>
        public ICircularCage ParentCircularCage => ParentCage as ICircularCage;

        /// <summary>
        /// Deep copy under a new parent. Bars and zones are copied against the new element so their
        /// parent links follow the copy.
        /// </summary>
        public ICircularCageElement GetCopy(ICircularCage parent)
        {
            CircularCageElement cageElement = new CircularCageElement(parent)
            {
                Number = this.Number,
                Ztop = this.Ztop,
                Zbottom = this.Zbottom
            };

            // Ajout des barres longitudinales
            foreach (ICircularLongitudinalBar lBar in _longitudinalBarItems)
            {
                // The false flag is passed through to AddLongitudinalBar for each copied bar.
                cageElement.AddLongitudinalBar(lBar.GetCopy(cageElement), false);
            }
            // Ajout des dalots
            foreach (ICircularTransversalZone ring in _transversalZoneItems)
            {
                cageElement.AddTransversalZone(ring.GetCopy(cageElement));
            }
            return cageElement;
        }

        #endregion ICircularCageElement Member

        #region Public_Methods

        /// <summary>
        /// Methodes renvoyant la masse de la portion de cage.
        /// Dans le cas d'un voile, l'algorithme est identique à la cage
        /// </summary>
        /// <returns> La masse de la cage en kg</returns>
        public override Mass GetMass()
        {
            // Element mass is the sum over its rings and longitudinal bar lines. An empty element
            // gives zero.
            Mass mass = Mass.Zero;
            foreach (ICircularTransversalZone ring in _transversalZoneItems)
            {
                mass += ring.GetMass();
            }
            foreach (ICircularLongitudinalBar bar in _longitudinalBarItems)
            {
                mass += bar.GetMass();
            }

            return mass;
        }

        #endregion
    }
}
