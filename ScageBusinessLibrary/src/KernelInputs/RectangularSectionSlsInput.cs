using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Wall;
using System;

namespace ScageBusinessLibrary.KernelInputs
{
    /// <summary>
    /// Classe définissant les donnes d'entrées du calcul de vérification en service
    /// </summary>
    [Serializable]
    public class RectangularSectionSlsInput : IRectangularSectionSlsInput
    {
        #region Constructor
        /// <summary>
        /// Constructeur. Il est préférable d'initialiser aussi les propriétés ConcreteDesign et SteelDesign
        /// afin d'éviter de les reconstruire à chaque itération lors de l'utilisation dans la bisection
        /// </summary>
        /// <param name="steelSectionsSet">Propriété interne</param>
        /// <param name="designParameters">Paramètres de calcul pour une combinaison de concrétisation en service</param>
        /// <param name="rectangularSectionGeometry">Géométrie de la section rectangulaire organisée à l'horizontal, ie b, h</param>
        /// <param name="concreteDesign">modèle de calcul concrétisation</param>
        /// <param name="steelDesign">modèle de calcul acier</param>
        /// <param name="bendingSign">Signe du moment de flexion présent en partie surface intérieure</param>
        public RectangularSectionSlsInput(ISteelSectionsSet steelSectionsSet, IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSectionGeometry, IConcreteDesign concreteDesign, ISteelDesign steelDesign, EnumBendingSign bendingSign)
        {
            // All dependencies are fixed here. The properties are get-only, so one instance can be
            // reused unchanged across the bisection iterations.
            SteelSectionsSet = steelSectionsSet;
            DesignParameters = designParameters;
            RectangularSection = rectangularSectionGeometry;
            ConcreteDesign = concreteDesign;
            SteelDesign = steelDesign;
            BendingSign = bendingSign;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Propriété contenant les quantités d'armature transversale de chaque cas de charges. Elle sert dans le module 2 pour
        /// ajuster le calcul. En particulier, à chaque itération on ajoute les quantités, ce qui rend le calcul plus 
        /// rapide et plus efficace
        /// </summary>
        public ISteelSectionsSet SteelSectionsSet { get; }

        /// <summary>
        /// Propriété contenant les paramètres de calcul en service 
        /// </summary>
        public IRectangularDesignParameters DesignParameters { get; }

        /// <summary>
        /// Propriété contenant la géométrie de la section
        /// </summary>
        public IRectangularSectionGeometry RectangularSection { get; }

        /// <summary>
        /// Instanciation du calcul de ferraillage béton. En mettant cette instance, le calcul est plus rapide, car l'étape
        /// qui définit la bonne instance de calcul n'est pas à répéter
        /// </summary>
        public IConcreteDesign ConcreteDesign { get; }

        /// <summary>
        /// Instanciation du calcul de ferraillage acier. En mettant cette instance, le calcul est plus rapide, car l'étape
        /// qui définit la bonne instance de calcul n'est pas à répéter
        /// </summary>
        public ISteelDesign SteelDesign { get; }
        /// <summary>
        /// Set once by the constructor, like every other property here. Changing the sign needs a
        /// new input.
        /// </summary>
        public EnumBendingSign BendingSign { get; }
        #endregion
    }
}
