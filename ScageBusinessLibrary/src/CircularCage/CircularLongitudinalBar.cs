using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using UnitsNet;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// Classe de gestion d'une ligne de barres droites
    /// </summary>
    public class CircularLongitudinalBar : LongitudinalBar, ICircularLongitudinalBar
    {
        #region Constructor
        [InjectionConstructor]
        public CircularLongitudinalBar(ICircularCageElement parentCageElement, ICircularLongitudinalBarWizard creationWizard) : base(parentCageElement)
        {
            BarItems = new List<IPositionedBarType>();
            CreationWizard = creationWizard;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Propriété contenant la cage qui contient cette ligne de barres
        /// </summary>
        public ICircularCage ParentCircularCage => ParentCage as ICircularCage;
        /// <summary>
        /// Propriété renvoyant l'élément de cage parent
        /// </summary>
        public ICircularCageElement ParentCircularCageElement => ParentCageElement as ICircularCageElement;
        public List<IPositionedBarType> BarItems { get; }
        /// <summary>
        /// Wizard permettant de créer les barres à partir d'un simple résultat de calcul
        /// </summary>
        public ICircularLongitudinalBarWizard CreationWizard { get; set;}
        #endregion

        public ICircularLongitudinalBar GetCopy(ICircularCageElement parent)
        {
            // The wizard is copied too, so the copy can regenerate bars without sharing the source
            // wizard.
            CircularLongitudinalBar longitudinalBar = new CircularLongitudinalBar(parent, this.CreationWizard.GetCopy());
            longitudinalBar.Ztop = Ztop;
            longitudinalBar.Zbottom = Zbottom;

            foreach (IPositionedBarType bar in this.BarItems)
            {
                longitudinalBar.BarItems.Add(bar.GetCopy(longitudinalBar.ParentCircularCage, longitudinalBar));
            }
            return longitudinalBar;
        }

        /// <summary>
        /// Replaces all bars with N bars evenly spaced around the circle, starting at AlphaZero. If
        /// N is 0 or less, the list is left empty.
        /// </summary>
        public void CreateBarsUsingWizard(ICircularSectionGeometry sectionGeometry)
        {
            BarItems.Clear();
            Double angleAccumulated = 0;
            for (int i = 0; i < CreationWizard.N; i++)
            {
                PositionedBarType bar = new PositionedBarType(sectionGeometry, ParentCircularCage, this, CreationWizard.BarType.GetCopy())
                {
                    EdgeDistance = CreationWizard.Position,
                    PolarAngle = Angle.FromDegrees(angleAccumulated) + CreationWizard.AlphaZero
                };
                // Step is 360/N degrees. For N = 8 the bars sit at AlphaZero plus 0, 45, … 315°.
                angleAccumulated += 360.0 / CreationWizard.N;
                BarItems.Add(bar);
            }
        }

        /// <summary>
        /// Renvoi la masse totale d'une ligne de barres
        /// </summary>
        public override Mass GetMass()
        {
            Mass mass = Mass.Zero;
            // Abs makes the result independent of which of Ztop and Zbottom is larger.
            Double height = Math.Abs(Ztop.Meters - Zbottom.Meters);
            foreach (var bar in BarItems)
            {
                mass += height * bar.BarType.LinearMass;
            }
            return mass;
        }

        /// <summary>
        /// Methode retouranrt la longueur développée des barres pour un dessin
        /// </summary>
        public override Length GetTotalNeededBarLength()
        {
            // Every bar in the line spans the full height. For a height of 10 m and 8 bars this
            // gives 80 m.
            return Length.FromMeters(Math.Abs(Ztop.Meters - Zbottom.Meters) * BarItems.Count); 
        }
    }
}
