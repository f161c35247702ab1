using ScageBusinessLibrary.Results.Checks.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Checks
{
    /// <summary>
    /// Cheks Sls resultst for one side of the riser
    /// </summary>
    public interface ISectionCheckResultsSlsFlexural : ICompoundBendingSlsEquilibriumResults
    {
        /// <summary>
        /// Position de la fibre neutre (/Neutrale_Bernoullifaser)
        /// </summary>
        Length CompressedHeightNotCracked { get; }
        /// <summary>
        /// Dimensionless coefficient of this check.
        /// </summary>
        double K { get; }

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISectionCheckResultsSlsFlexural.</returns>
        ISectionCheckResultsSlsFlexural Copy();

        #endregion

        /// <summary>
        /// Position of the neutral axis.
        /// </summary>
        Length NeutralAxisPosition { get; }
        /// <summary>
        /// Nu and NuPrime are lengths from the stress solution.
        /// </summary>
        Length Nu { get; }
        Length NuPrime { get; }

        /// <summary>
        /// Fissuration de la section
        /// </summary>
        ScageBusinessLibrary.Results.Checks.Shared.EnumCrackSectionStatus SectionStatus { get; set; }

        /// <summary>
        /// Contrainte dans le béton (/Betonspannung_S1-BAEL)
        /// </summary>
        Pressure SigmaC { get; }

        /// <summary>
        /// Contrainte de la fibre extrême tendue (/Betonspannung_S2-
        /// </summary>
        Pressure SigmaCT { get; }
        /// <summary>
        /// Stresses of the two steel layers.
        /// </summary>
        Pressure SigmaS1 { get; }
        Pressure SigmaS2 { get; }

        /// <summary>
        /// Section tractée pour la flexion
        /// </summary>
        Length TractionHeight { get; }

        /// <summary>
        /// Section transformé pour la flexion
        /// </summary>
        Area TransformedArea { get; }

        /// <summary>
        /// Longueur de section transformée par la flexion (/T413_AI19)
        /// </summary>
        AreaMomentOfInertia TransformedInertia { get; }
        /// <summary>
        /// Inertia of the cracked section, to compare with TransformedInertia.
        /// </summary>
        AreaMomentOfInertia TransformedInertiaCracked { get; }

        /// <summary>
        /// Gets or sets the bending status.
        /// </summary>
        /// <value>The bending status.</value>
        ScageBusinessLibrary.Wall.EnumCompoundBendingStatus BendingStatus { get; set; }
        /// <summary>
        /// Mean concrete stress over the section.
        /// </summary>
        Pressure ConcreteMeanStress { get; }
    }
}
