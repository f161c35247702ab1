/*
 * A transversal reinforcement zone of a rectangular cage element, holding overlapping hoops,
 * hoops, stirrups and cross ties. Its mass is the summed mass of one set of items times the number
 * of transversal levels given by the base. Its section per metre counts each hoop twice and each
 * stirrup or cross tie once, then divides by Spacing. Copying copies Ztop and Spacing and
 * deep-copies every item through its own GetCopy.
 */
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [Serializable]
    public class RectangularTransversalZone : SharedCage.TransversalZone, IRectangularTransversalZone
    {
        #region constructores
        public RectangularTransversalZone(IRectangularCageElement parentCageElement) : base(parentCageElement)
        {
            OverlappingHoopItems = new List<IHoop>();
            HoopItems = new List<IHoop>();
            StirrupItems = new List<IStirrup>();
            CrossTieItems = new List<ICrossTie>();
        }
        #endregion
        #region Properties

        public IRectangularCage ParentRectangularCage { get { return ParentCage as IRectangularCage; } }
        public IRectangularCageElement ParentRectangularCageElement { get { return ParentCageElement as IRectangularCageElement; } }


        #endregion
        #region Methods
        public IRectangularTransversalZone GetCopy(IRectangularCageElement parent)
        {
            RectangularTransversalZone newInstance = new RectangularTransversalZone(parent)
            {
                Ztop = Ztop,
                Spacing = Spacing
            };

            foreach (IHoop t in OverlappingHoopItems)
            {
                // Items are copied onto the new zone's ParentCage cast to a rectangular cage; a
                // cage of another kind passes null.
                newInstance.OverlappingHoopItems.Add(t.GetCopy(newInstance.ParentCage as IRectangularCage));
            }

            foreach (IHoop t in HoopItems)
            {
                newInstance.HoopItems.Add(t.GetCopy(newInstance.ParentCage as IRectangularCage));
            }

            foreach (IStirrup t in StirrupItems)
            {
                newInstance.StirrupItems.Add(t.GetCopy(newInstance.ParentCage as IRectangularCage));
            }

            foreach (ICrossTie t in CrossTieItems)
            {
                newInstance.CrossTieItems.Add(t.GetCopy(newInstance.ParentCage as IRectangularCage));
            }

            return newInstance;
        }
        #endregion
        #region Methods de IRectangularTransversalZone
        public override Mass GetMass()
        {
            // Each transversal level repeats the full item set: ten levels of items weighing 1.2
            // kg together give 12 kg.
            int nbOfStirrupsOrHoops = GetTransversalLevels().Count;
            Mass unitMass = Mass.Zero;
            foreach (IHoop t in OverlappingHoopItems)
            {
                unitMass += t.GetMass();
            }
            foreach (IHoop t in HoopItems)
            {
                unitMass += t.GetMass();
            }
            foreach (IStirrup t in StirrupItems)
            {
                unitMass += t.GetMass();
            }
            foreach (ICrossTie t in CrossTieItems)
            {
                unitMass += t.GetMass();
            }
            return unitMass * nbOfStirrupsOrHoops;
        }
        #endregion
        #region Methods de IRectangularStirrup
        public List<IHoop> OverlappingHoopItems { get; }
        public List<IHoop> HoopItems { get; }
        public List<IStirrup> StirrupItems { get; }
        public List<ICrossTie> CrossTieItems { get; }
        #endregion
        #region Methods de ITransversalZone
        /// <summary>
        /// Hoops without a folding are skipped; no overlapping hoops gives zero.
        /// </summary>
        public Length GetMaxOverlappingMandrel()
        {
            double retour = 0;
            foreach (IHoop hoop in OverlappingHoopItems)
            {
                if (hoop.Folding != null)
                {
                    retour = Math.Max(retour, hoop.Folding.Mandrel.Meters);
                }
            }
            return Length.FromMeters(retour);
        }

        /// <summary>
        /// No overlapping hoops gives zero.
        /// </summary>
        public Length GetMaxOverlappingOverallDiameter()
        {
            double retour = 0;
            foreach (IHoop hoop in OverlappingHoopItems)
            {
                retour = Math.Max(retour, hoop.BarType.OverallDiameter.Meters);
            }
            return Length.FromMeters(retour);

        }

        /// <summary>
        /// In Cm²/m calculation with linear distance as member => not valuable in curving Cages 
        /// </summary>
        /// <returns></returns>
        public override Area GetTranversalAvailableSection()
        {
            // Two hoops of 0.5 cm² give 2 cm², a cross tie of 0.5 cm² brings this to 2.5 cm², and
            // a 0.2 m spacing turns it into 12.5, returned as square centimetres.
            double retour = 0.0;
            foreach (IHoop hoop in OverlappingHoopItems)
            {
                // Each overlapping hoop or hoop counts twice its nominal section; cross ties and
                // stirrups count once.
                retour += 2 * hoop.BarType.NominalSection.SquareCentimeters;
            }
            foreach (IHoop stirrup in HoopItems)
            {
                retour += 2 * stirrup.BarType.NominalSection.SquareCentimeters;
            }
            foreach (ICrossTie crossTie in CrossTieItems)
            {
                retour += crossTie.BarType.NominalSection.SquareCentimeters;
            }
            foreach (IStirrup stirrup in StirrupItems)
            {
                retour += stirrup.BarType.NominalSection.SquareCentimeters;
            }
            retour /= Spacing.Meters;
            return Area.FromSquareCentimeters(retour);
        }
        #endregion
    }
}
