using System;
using KernelReinforcedConcrete.Shared;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.SlsFlexural;

public class SlsStressDiagramMainResults
{
    /// <summary>
    /// SLS limit stresses inside the circular wall section in Serviceability limit state
    /// </summary>
    public SlsStressDiagramMainResults(SlsStressDiagram slsStressDiagram, Pressure concreteSlsStressAllowed, Pressure steelSlsStressAllowed)
    {
        SlsStressDiagram = slsStressDiagram;
        // When the diagram is inversed the compressed concrete face is the bottom, so the extreme
        // concrete stress is read there instead of at the top.
        ConcreteMaximumStress = !SlsStressDiagram.IsInversed ? slsStressDiagram.MaterialStressSet.Concrete.Top : slsStressDiagram.MaterialStressSet.Concrete.Bottom;
        // Steel is read on the face opposite the concrete extreme, so both values come from the
        // same diagram orientation.
        SteelMinimumStress = !SlsStressDiagram.IsInversed ? slsStressDiagram.MaterialStressSet.Steel.Bottom : slsStressDiagram.MaterialStressSet.Steel.Top;
        ConcreteSlsStressAllowed = concreteSlsStressAllowed;
        // The steel limit takes the sign of the steel stress, so a negative stress is compared
        // with a negative limit and the fitness below stays a signed difference.
        SteelSlsStressAllowed = SteelMinimumStress >= Pressure.Zero ? steelSlsStressAllowed : -steelSlsStressAllowed;
    }

    public SlsStressDiagram SlsStressDiagram { get; set; }

    /// <summary>
    /// Limit concrete stress in Serviceability limit state
    /// </summary>
    public Pressure ConcreteSlsStressAllowed { get; set; }

    /// <summary>
    /// Limit Steel stress in Serviceability limit state
    /// </summary>
    public Pressure SteelSlsStressAllowed { get; set; }

    /// <summary>
    /// Maximum concrete stress in the section
    /// </summary>
    public Pressure ConcreteMaximumStress { get; set; }

    /// <summary>
    /// Minimum steel stress in the section
    /// </summary>
    public Pressure SteelMinimumStress { get; set; }

    /// <summary>
    /// Positive when the concrete stress is above its limit, negative while it is below; for
    /// example 12 MPa against a 15 MPa limit gives -3.
    /// </summary>
    public double ConcreteExtremumStressFitness => ConcreteMaximumStress.Megapascals - ConcreteSlsStressAllowed.Megapascals;
    /// <summary>
    /// Signed like the concrete fitness, and the steel limit carries the sign of the steel stress.
    /// </summary>
    public double SteelExtremumStressFitness => SteelMinimumStress.Megapascals - SteelSlsStressAllowed.Megapascals;


    /// <summary>
    /// Is concrete stress reaching or exceeding the limit
    /// </summary>
    public bool IsConcreteStressExceded => ConcreteSlsStressAllowed <=
                                             Pressure.FromMegapascals(Math.Round(ConcreteMaximumStress.Megapascals, 3));

    /// <summary>
    /// Is Steel stress reaching or exceeding the limit
    /// </summary>
    public bool IsSteelStressExceded
    {
        get
        {
            // A negative steel stress counts as exceeded once it reaches minus the absolute limit.
            if (SteelMinimumStress.Megapascals <= -Math.Abs(SteelSlsStressAllowed.Megapascals))
                return true;
            // A positive steel stress is compared with the absolute limit, so the sign given to
            // the limit in the constructor does not matter here.
            return Math.Abs(SteelSlsStressAllowed.Megapascals) <= SteelMinimumStress.Megapascals;
        }
    }

    /// <summary>
    /// Returns Enum of concrete or steel meaning the stress is exceeded 
    /// </summary>

    public EnumMaterial ConsumedMaterial()
    {
        //By default, if stresses are not exceeded it returns Steel enumMaterial
        var material = EnumMaterial.Steel;
        //CAS1 résistance béton : Endommagement car béton surcontrainte
        if (IsSteelStressExceded == false && IsConcreteStressExceded == true)
            material = EnumMaterial.Concrete;
        else if (IsSteelStressExceded == true && IsConcreteStressExceded == false)
            material = EnumMaterial.Steel;

        // Steel is also returned when both or neither limit is exceeded, so only concrete alone
        // exceeding gives Concrete.
        return material;
    }


    /// <summary>
    /// This is a strict comparison on unrounded values, unlike IsConcreteStressExceded, which
    /// rounds to three decimals and also counts equality.
    /// </summary>
    public bool ConcreteStressIsExceeded => ConcreteMaximumStress.Megapascals > ConcreteSlsStressAllowed.Megapascals;

    public bool SteelStressIsExceeded => Math.Abs(SteelMinimumStress.Megapascals) >
                                         Math.Abs(SteelSlsStressAllowed.Megapascals);

    /// <summary>
    /// True when the concrete stress lies within TolStress of its limit, on either side.
    /// </summary>
    public bool ConditionOnConcrete => Math.Abs(ConcreteMaximumStress.Megapascals - ConcreteSlsStressAllowed.Megapascals) <
                                       ConstantValues.TolStress.Megapascals;

    public bool ConditionOnSteel => Math.Abs(SteelMinimumStress.Megapascals - SteelSlsStressAllowed.Megapascals) <
                                    ConstantValues.TolStress.Megapascals;

    /// <summary>
    /// The iteration stops when one material sits at its limit and the other is not past its own,
    /// or when both sit at their limits.
    /// </summary>
    public bool EndInteration => (ConditionOnConcrete && !SteelStressIsExceeded) || (!ConcreteStressIsExceeded && ConditionOnSteel) ||
                          (ConditionOnConcrete && ConditionOnSteel);
    
}
