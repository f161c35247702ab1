/*
 * Fills each ordered level with the envelope across diagrams: XPos becomes the largest
 * positive-channel value and XNeg the smallest negative-channel value found at that Z.
 * _pointerItems holds one pointer per diagram; it is reset at the start of GenerateExtremeValues
 * and moved forward before each level, so levels must arrive top-down, as OrderLevelService yields
 * them. Where a level repeats, GetRelativePosition decides whether a jump is read above or below
 * it, and GetValueOnDiagram reads the value from the segment under the pointer. Each level object
 * is changed in place and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalveNo.DiagramManager
{
  public class ExtremeValuesGenerator<TContainer, TLevel>
    where TContainer : IDiagram<TLevel>
    where TLevel : class, IDiagramEntry
  {
    private Func<TLevel, double> _getXNeg;
    private Func<TLevel, double> _getXPos;
    private List<int> _pointerItems;

    public ExtremeValuesGenerator(Func<TLevel, double> getXPos, Func<TLevel, double> getXNeg)
    {
      _getXPos = getXPos;
      _getXNeg = getXNeg;
    }
    /// <summary>
    /// With one getter the negative channel is off, and XNeg ends up 0 from the seed in
    /// GetAllValuesAtThisLevel.
    /// </summary>
    public ExtremeValuesGenerator(Func<TLevel, double> getX) : this(getX, null)
    {
    }

    public List<IBoundaryDiagramResult> GenerateExtremeValues(List<TContainer> diagramItems, List<IBoundaryDiagramResult> finalOrderedDiagram)
    {
      List<IBoundaryDiagramResult> ret = new List<IBoundaryDiagramResult>();

      // Every call starts each diagram at its first entry.
      _pointerItems = CalculationTools2D.GetInitialListPointerItems(diagramItems.Count);

      for (int i = 0; i < finalOrderedDiagram.Count; i++)
      {
        EnumRelativePosition relativePosition = GetRelativePosition(i, finalOrderedDiagram);
        ret.Add(GetExtremeValuesAtThisLevel(
          finalOrderedDiagram[i],
          relativePosition,
          diagramItems));
      }

      return ret;
    }

    /// <summary>
    /// A level listed twice in a row marks a jump; the first copy takes the value above the jump
    /// and the second the value below. A lone level is always Single.
    /// </summary>
    private EnumRelativePosition GetRelativePosition(int itemIndex, List<IBoundaryDiagramResult> finalOrderedDiagram)
    {
      if (itemIndex == 0)
      {
        if (finalOrderedDiagram.Count == 1)
        {
          return EnumRelativePosition.Single;
        }
        IBoundaryDiagramResult currentLevel = finalOrderedDiagram[itemIndex];
        IBoundaryDiagramResult nextLevel = finalOrderedDiagram[itemIndex + 1];
        if (!CalculationTools2D.IsSameValue(currentLevel.Z, nextLevel.Z))
        {
          return EnumRelativePosition.Single;
        }

        return EnumRelativePosition.Above;
      }
      else if (itemIndex == finalOrderedDiagram.Count - 1)
      {
        IBoundaryDiagramResult previousLevel = finalOrderedDiagram[itemIndex - 1];
        IBoundaryDiagramResult currentLevel = finalOrderedDiagram[itemIndex];
        if (!CalculationTools2D.IsSameValue(previousLevel.Z, currentLevel.Z))
        {
          return EnumRelativePosition.Single;
        }
        else
        {
          return EnumRelativePosition.Below;
        }
      }
      else
      {
        IBoundaryDiagramResult previousLevel = finalOrderedDiagram[itemIndex - 1];
        IBoundaryDiagramResult currentLevel = finalOrderedDiagram[itemIndex];
        IBoundaryDiagramResult nextLevel = finalOrderedDiagram[itemIndex + 1];
        // Example: levels 10, 5, 5, 0 give Above at the first 5 and Below at the second; levels
        // 10, 5, 5, 5, 0 give Above, Above, Below.
        if (CalculationTools2D.IsSameValue(previousLevel.Z, currentLevel.Z) && CalculationTools2D.IsGreater(currentLevel.Z, nextLevel.Z))
        {
          return EnumRelativePosition.Below;
        }
        else if (CalculationTools2D.IsSmaller(currentLevel.Z, previousLevel.Z) && CalculationTools2D.IsSameValue(currentLevel.Z, nextLevel.Z))
        {
          return EnumRelativePosition.Above;
        }
        else if (CalculationTools2D.IsSameValue(previousLevel.Z, currentLevel.Z) && CalculationTools2D.IsSameValue(currentLevel.Z, nextLevel.Z))
        {
          return EnumRelativePosition.Above;
        }
        else
        {
          return EnumRelativePosition.Single;
        }
      }
    }

    /// <summary>
    /// Returns the negative-channel values, then the positive-channel ones, with one value per
    /// diagram after the zero seed.
    /// </summary>
    private List<List<double>> GetAllValuesAtThisLevel(
      IBoundaryDiagramResult currentLevel,
      EnumRelativePosition relativePosition,
      List<TContainer> diagramItems,
      List<int> pointerItems,
      Func<TLevel, double> getXPos,
      Func<TLevel, double> getXNeg)
    {
      List<double> xMaxItems = new List<double>();
      List<double> xMinItems = new List<double>();
      // Seeding 0 keeps Min and Max from throwing when a channel is off, and puts zero into the
      // envelope: XPos values of −3 and −1 still give XPos 0.
      xMaxItems.Add(0);
      xMinItems.Add(0);
      for (int i = 0; i < diagramItems.Count; i++)
      {
        List<TLevel> currentDiagram = diagramItems[i].GetValues();
        int pointer = pointerItems[i];
        int nextPointer = pointer + 1;

        if (_getXNeg != null)
        {
          double xMin = GetValueOnDiagram(currentLevel, relativePosition, currentDiagram, pointer, nextPointer, getXNeg);
          xMinItems.Add(xMin);
        }
        if (_getXPos != null)
        {
          double xMax = GetValueOnDiagram(currentLevel, relativePosition, currentDiagram, pointer, nextPointer, getXPos);
          xMaxItems.Add(xMax);
        }
      }

      return new List<List<double>>() { xMinItems, xMaxItems };
    }

    private IBoundaryDiagramResult GetExtremeValuesAtThisLevel(
      IBoundaryDiagramResult currentLevel,
      EnumRelativePosition relativePosition,
      List<TContainer> diagramItems)
    {
      // Pointers move before values are read, so each read uses the entry at this level or the one
      // the pointer held before.
      _pointerItems = CalculationTools2D.GetNewPointers<TContainer, TLevel>(currentLevel.Z, diagramItems, _pointerItems, relativePosition);
      List<List<double>> effortsItems = GetAllValuesAtThisLevel(currentLevel, relativePosition, diagramItems, _pointerItems, _getXPos, _getXNeg);

      currentLevel.XNeg = effortsItems[0].Min();
      currentLevel.XPos = effortsItems[1].Max();

      return currentLevel;
    }

    private double GetValueOnDiagram(
      IBoundaryDiagramResult currentLevel,
      EnumRelativePosition relativePosition,
      List<TLevel> currentDiagram,
      int currentIndice,
      int nextIndice,
      Func<TLevel, double> getValue)
    {
      // A diagram's last entry starts no segment, so its own value is used.
      if (nextIndice >= currentDiagram.Count)
      {
        return getValue(currentDiagram[currentIndice]);
      }

      double zcurrentDiagram = currentDiagram[currentIndice].GetZ();
      double znextDiagram = currentDiagram[nextIndice].GetZ();
      double ReffortCurrentDiagram = getValue(currentDiagram[currentIndice]);
      double ReffortNextdiagram = getValue(currentDiagram[nextIndice]);


      // Equal Z on both entries is a jump: Above takes the upper entry's value, and Below takes
      // the lower one's.
      if (CalculationTools2D.IsSameValue(zcurrentDiagram, znextDiagram))
      {
        switch (relativePosition)
        {
          case EnumRelativePosition.Above:
            return ReffortCurrentDiagram;
          case EnumRelativePosition.Below:
            return ReffortNextdiagram;
          case EnumRelativePosition.Single:
          default:
            return ReffortCurrentDiagram;
        }
      }

      // A level on an endpoint takes that endpoint's value directly.
      if (IsThisLevelAtBoundLevel(currentLevel.Z, zcurrentDiagram, znextDiagram))
      {
        return GetValueAtBound(currentLevel.Z, zcurrentDiagram, znextDiagram, ReffortCurrentDiagram, ReffortNextdiagram);
      }

      // Otherwise the value is interpolated on the segment ending at nextIndice: Z 10 value 4 to Z
      // 0 value 8 at level 5 gives 6. A level outside the segment is extended along the same line.
      return CalculationTools2D.GetInterpolatedEffort<TContainer, TLevel>(currentLevel.Z, currentDiagram, getValue, nextIndice);
    }

    private double GetValueAtBound(
      double z,
      double previousLevel,
      double nextLevel,
      double previousValue,
      double nextValue)
    {
      // The upper endpoint is checked first; any other z returns the lower endpoint's value.
      if (!CalculationTools2D.IsSameValue(z, previousLevel))
      {
        return nextValue;
      }

      return previousValue;
    }

    private bool IsThisLevelAtBoundLevel(double z, double previousLevel, double nextLevel)
    {
      if (CalculationTools2D.IsSameValue(z, previousLevel) || CalculationTools2D.IsSameValue(z, nextLevel))
      {
        return true;
      }

      return false;
    }
  }
}
