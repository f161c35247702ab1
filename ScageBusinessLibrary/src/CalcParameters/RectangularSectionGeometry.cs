using System;
using Unity;
using UnitsNet;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Classe contenant les informations de géométrie de la section du voile
    /// </summary>
    [Serializable]
    public class RectangularSectionGeometry : IRectangularSectionGeometry
    {
        #region Constructor

        [InjectionConstructor]
        public RectangularSectionGeometry()
        {
        }

        public RectangularSectionGeometry(IRectangularSectionGeometry rectangularSectionGeometry)
        {
            Thickness = rectangularSectionGeometry.Thickness;
            Width = rectangularSectionGeometry.Width;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Zero until set (UnitsNet refuses NaN).
        /// </summary>
        public Length Thickness { get; set; } = Length.FromMeters(0);
        public Length Width { get; set; } = Length.FromMeters(0);
        #endregion

        public WallSectionType GetSectionType()
        {
            return WallSectionType.Rectangular;
        }
    }
}
