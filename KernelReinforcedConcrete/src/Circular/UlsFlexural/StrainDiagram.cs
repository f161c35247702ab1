/*
 * Describes one linear strain profile across the diameter, with strain positive in compression, as
 * a line in the level y measured from the section middle, where the top fibre is +D/2. The line is
 * fixed by the top concrete strain and the strain at the steel level −D/2 + cbottom. From these
 * the constructor derives the slope, the strain at the middle, the compressed height and the
 * bottom concrete strain.
 */
using System;
using UnitsNet;


namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class StrainDiagram
    {
        private readonly StrainDiagramInput _strainDiagramInput;
        /// <summary>
        /// Order matters: OrdinateAtOrigin reads Slope, and the last two read both, so running them
        /// earlier would use the default of zero.
        /// </summary>
        public StrainDiagram(StrainDiagramInput strainDiagramInput)
        {
            _strainDiagramInput = strainDiagramInput;
            Slope = GetSlope();
            OrdinateAtOrigin = GetOrdinateAtOrigin();
            CompressedHeight = GetCompressedHeight();
            StrainBottomConcrete = GetStrainBottomConcrete();
        }
        public int Index => _strainDiagramInput.Index;
        public bool IsInversed => _strainDiagramInput.IsInversed;
        public EnumRegion Region => _strainDiagramInput.Region;
        public EnumPivot Pivot => _strainDiagramInput.Pivot;
        public double StrainTopConcrete => _strainDiagramInput.StrainTopConcrete;
        public double StrainBottomSteel => _strainDiagramInput.StrainBottomSteel;
        public Length Diameter => _strainDiagramInput.Diameter;
        public Length Cbottom => _strainDiagramInput.Cbottom;
        public Length PivotCLevel => _strainDiagramInput.PivotCLevel;
        public double Slope { get; }
        private double GetSlope()
        {
            // Rise over the distance D − cbottom from the top fibre to the steel level. Example: D
            // = 0.5 m, cbottom = 0.05 m, top 0.0035 and steel −0.01 give 0.0135 / 0.45 = 0.03 per
            // metre.
            return (_strainDiagramInput.StrainTopConcrete - _strainDiagramInput.StrainBottomSteel) / (_strainDiagramInput.Diameter.Meters - _strainDiagramInput.Cbottom.Meters);
        }
        public double OrdinateAtOrigin { get; }
        private double GetOrdinateAtOrigin()
        {
            // Strain at the middle; in the same example 0.0035 − 0.03 × 0.25 = −0.004.
            return _strainDiagramInput.StrainTopConcrete - Slope * _strainDiagramInput.Diameter.Meters / 2;
        }
        public Length CompressedHeight { get; }
        /// <summary>
        /// Depth from the top fibre down to the zero-strain level, zero when the top is not
        /// compressed. Example: zero strain sits at (0 + 0.004) / 0.03 ≈ 0.133 m, so the height is
        /// 0.25 − 0.133 ≈ 0.117 m.
        /// </summary>
        private Length GetCompressedHeight()
        {
            Length compressedHeight = Length.Zero;
            if (_strainDiagramInput.StrainTopConcrete > 0)
            {
                Length levelForStrainZero = GetLevelOfStrain(0);
                compressedHeight = Length.FromMeters(_strainDiagramInput.Diameter.Meters / 2 - levelForStrainZero.Meters);
            }
            return compressedHeight;
        }
        public Length GetLevelOfStrain(double targetStrain)
        {
            // Constant strain has no crossing level. The largest length stands for an infinite one
            // (a UnitsNet quantity holds no infinity) instead of dividing by zero.
            if (Slope == 0)
            {
                return Length.FromMeters(double.MaxValue);
            }

            // Inverts the line: level = (strain − ordinate) / slope, in metres from the middle.
            return Length.FromMeters((targetStrain - OrdinateAtOrigin) / Slope);
        }
        public double StrainBottomConcrete { get; }
        private double GetStrainBottomConcrete()
        {
            // Bottom fibre: 0.03 × (−0.25) − 0.004 = −0.0115 in the example.
            Length level = -_strainDiagramInput.Diameter / 2;
            return GetStrainAtLevel(level);
        }
        public double GetStrainAtLevel(Length positionWithRespectToTheMiddleOfTheSection)
        {
            return Slope * positionWithRespectToTheMiddleOfTheSection.Meters + OrdinateAtOrigin;
        }
    }
}
