using System;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Class contenant les informations de géométrie de la section du voile et des cas de charges
    /// </summary>
    [Serializable]
    public class CalculationParameters : ICalculationParameters
    {

        /// <summary>
        /// Both geometries are stored, so one instance can describe either section type.
        /// SectionType says which one applies.
        /// </summary>
        public CalculationParameters(IRectangularSectionGeometry rectangularSectionGeometry, ICircularSectionGeometry circularSectionGeometry)
        {
            RectangularSectionGeometry = rectangularSectionGeometry;
            CircularSectionGeometry = circularSectionGeometry;
        }
        #region Properties
        public IRectangularSectionGeometry RectangularSectionGeometry { get; }
        public ICircularSectionGeometry CircularSectionGeometry { get; }
        /// <summary>
        /// Type de structure dimensionnée, voile courant ou radier
        /// </summary>
        public ProjectType ProjectType { get; set; }

        /// <summary>
        /// Type de géomtrie
        /// </summary>
        public WallSectionType SectionType { get; set; }
        #endregion
    }
}
