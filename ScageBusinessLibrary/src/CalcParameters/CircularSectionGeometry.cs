/*
 * Describes a circular section by its diameter alone and derives its area, second moment of area
 * and radius of gyration from it on every read, so they always follow the current Diameter.
 */
using System;
using Unity;
using UnitsNet;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Classe contenant les informations de géométrie d'une section circulaire
    /// </summary>
    public class CircularSectionGeometry : ICircularSectionGeometry
    {
        #region Constructor

        [InjectionConstructor]
        public CircularSectionGeometry()
        {
        }

        /// <summary>
        /// The copy takes only the diameter, since every other value is derived from it.
        /// </summary>
        public CircularSectionGeometry(ICircularSectionGeometry circularSectionGeometry)
        {
            Diameter = circularSectionGeometry.Diameter;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Zero until set (UnitsNet refuses NaN).
        /// </summary>
        public Length Diameter { get; set; } = Length.FromMeters(0);
        #endregion

        public Area Area
        {
            get
            {
                // Area is π·D²/4; for D = 2 m that gives π ≈ 3.14 m².
                return Area.FromSquareMeters((Math.PI * Math.Pow(Diameter.Meters, 2)) / 4);
            }
        }

        public AreaMomentOfInertia Inertia
        {
            get
            {
                // Second moment of area is π·D⁴/64; for D = 2 m that gives 16π/64 = π/4 ≈ 0.785
                // m⁴.
                return AreaMomentOfInertia.FromMetersToTheFourth((Math.PI * Math.Pow(Diameter.Meters, 4)) / 64);
            }
        }
        public Length GirationRadius
        {
            get
            {
                // sqrt(I/A) simplifies to D/4; for D = 2 m, sqrt(0.785 / 3.14) = 0.5 m.
                return Length.FromMeters(Math.Sqrt(Inertia.MetersToTheFourth / Area.SquareMeters));
            }
        }
        public WallSectionType GetSectionType()
        {
            return WallSectionType.Circular;
        }
    }
}
