/*
 * Carries the plain data that define one strain diagram of a circular section: its index and
 * inversion flag, region and pivot, the top-concrete and bottom-steel strains, Diameter, Cbottom
 * and PivotCLevel.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class StrainDiagramInput
    {
        public int Index { get; set; }
        public bool IsInversed { get; set; }
        public EnumRegion Region { get; set; }
        public EnumPivot Pivot { get; set; }
        public double StrainTopConcrete { get; set; }
        public double StrainBottomSteel { get; set; }
        public Length Diameter { get; set; }
        public Length Cbottom { get; set; }
        public Length PivotCLevel { get; set; }
    }

}
