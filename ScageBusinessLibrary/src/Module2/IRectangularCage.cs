/*
 * Describes a rectangular reinforcement cage stacked from cage elements, each of which has
 * transversal zones and longitudinal bars. The cage owns its properties, its results and the bar
 * group positions that its bars, stirrups and cross ties refer to. It exposes inner dimensions,
 * coating, side distances, offset calculation and the maximum bar count per side.
 */
using System;
using System.Collections.Generic;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

/// <summary>
/// __________________
/// |                |
/// |   cage element |
/// |                |
/// ------------------
/// |                |
/// |   cage element |
/// |                |
/// ------------------
/// |                |
/// |   cage element |
/// |                |
/// ------------------
/// </summary>
public interface IRectangularCage:ICage<IRectangularCageElement, IRectangularTransversalZone, IRectangularLongitudinalBar>, IMassObject
{
    IRectangularCageResults CageResults { get; set; }
    ICageProperties CageProperties { get; }
    List<IBarGroupPosition> BarGroupPositionItems { get;  }
    Length GetInnerThickness();
    Length GetInnerWidth();
    Length GetCoating();
    Length GetBarMinimalSideDistance(IBar bar); 
    /// <summary>
    /// Resizes the bar group position list to the given count and takes a factory delegate for
    /// creating new positions.
    /// </summary>
    void SetBarItemsCount(int length, Func<IBarGroupPosition> getNewBarGroupPosition);
    Length GetAvailableWidthForGroupBarPosition();
    int IndexOfGroupPosition(IBarGroupPosition groupPosition);
    /// <summary>
    /// Returns the offset and the left and right distances through out parameters rather than a
    /// return value.
    /// </summary>
    void CalculateOffsetLength(double cotTheta, out Length offset, out Length leftDistance, out Length rightDistance);
    int GetMaxNumberOfLongitudinalBars(EnumSide side);
    void CopyFrom(IRectangularCage cage);
}
