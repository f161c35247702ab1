using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;

namespace ScageBusinessLibrary.KernelExchange
{
    /// <summary>
    /// Classe pour gérer les entrées de Integration / Kernel
    /// </summary>
    public class DesignCalculationInput : IDesignCalculationInput
    {
        /// <summary>
        /// Propriété contenant les sollicitations de l'enveloppe à calculer
        /// </summary>
        public IEnvelope Envelope { get; set; }

        /// <summary>
        /// Propriété contenant les paramètres de calcul
        /// </summary>
        public List<IRectangularDesignParameters> DesignParameters { get; set; }

        /// <summary>
        /// Propriété contenant la géométrie de la section de voile rectangulaire
        /// </summary>
        public IRectangularSectionGeometry Geometry { get; set; }

        /// <summary>
        /// Propriété contenant les matériaux utilisés
        /// </summary>
        public IWallMaterial WallMaterial { get; set; }

        /// <summary>
        /// Propriété joue sur le calcul de l'AFGC, qui contrairement aux Eurocodes sépare les combinaison normales
        /// des combinaisons accidentelles.
        /// </summary>
        public bool DefaultCalculation { get; set; }
    }
}
