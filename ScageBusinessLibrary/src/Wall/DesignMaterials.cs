using System;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Design materials
    /// </summary>
    [Serializable]
    public class DesignMaterials : IDesignMaterials
    {
        /// <summary>
        /// ULS concrete design
        /// </summary>
        public IConcreteDesign ConcreteDesignUls { get; set; }

        /// <summary>
        /// SLS concrete design
        /// </summary>
        public IConcreteDesign ConcreteDesignSls { get; set; }


        /// <summary>
        /// ULS steel design
        /// </summary>
        public ISteelDesign SteelDesignUls { get; set; }

        /// <summary>
        /// SLS steel design
        /// </summary>
        public ISteelDesign SteelDesignSls { get; set; }
    }
}
