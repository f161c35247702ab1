/*
 * Describes a transversal zone of a rectangular cage element that holds its hoops, overlapping
 * hoops, stirrups and cross ties, with queries for the largest overlapping overall diameter and
 * mandrel.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface IRectangularTransversalZone : ITransversalZone
{
    IRectangularTransversalZone GetCopy(IRectangularCageElement parent);
    IRectangularCage ParentRectangularCage { get; }
    IRectangularCageElement ParentRectangularCageElement { get; }
    List<IHoop> OverlappingHoopItems { get; }
    List<IHoop> HoopItems { get; }
    List<IStirrup>  StirrupItems { get; }
    List<ICrossTie>  CrossTieItems { get; }

    Length GetMaxOverlappingOverallDiameter();
    Length GetMaxOverlappingMandrel();
}
