using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Wall material
    /// </summary>
    [Serializable]
    public class WallMaterial : IWallMaterial
    {
        /// <summary>
        /// The standard annex that define the national settings
        /// </summary>
        public StandardAnnexEnum StandardAnnex { get; set; }

        // Publics properties
        // ******************
        /// <summary>
        /// Concrete to use
        /// </summary>
        public IConcrete Concrete { get; }


        /// <summary>
        /// Parameters of the concrete design
        /// </summary>
        /// <remarks>
        /// The "Conception Béton" sheet
        /// </remarks>
        public IConcreteDesignParameters ConcreteDesignParameters { get; }


        /// <summary>
        /// Steel to use
        /// </summary>
        public ISteel Steel { get; }


        /// <summary>
        /// Dictionary of all partial factor sets
        /// </summary>
        public IDictionary<Enum , IPartialFactorSet> PartialFactors { get; }

        /// <summary>
        /// Change the national annex
        /// </summary>
        /// <param name="annex">New annex</param>
        public void ChangeNationalAnnex(StandardAnnexEnum annex)
        {
            // Apply changes to sub elements
            ConcreteDesignParameters.ChangeNationalAnnex(annex);
            // The concrete parameters are updated before the steel; the two updates are
            // independent. StandardAnnex itself is not set here.
            Steel.ChangeNationalAnnex(annex);
        }


        // Constructor
        // ***********
        /// <summary>
        /// Constructor by default
        /// </summary>
        /// <param name="concrete">Concrete</param>
        /// <param name="steel">Steel</param>
        public WallMaterial(IConcrete concrete, ISteel steel)
        {
            // Parameters
            Concrete = concrete;
            // Partial factors are created once, and the same dictionary is shared with the
            // concrete design parameters, so edits affect both.
            Steel = steel;

            // Create all part factors sets
            PartialFactors = PartialFactorsDefaultValuesProvider.GetNewDefaultValuesDictionnary();

            // Create concrete design
            ConcreteDesignParameters = new ConcreteDesignParameters(concrete, this, PartialFactors);
        }
    }
}
