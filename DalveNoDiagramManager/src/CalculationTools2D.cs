/*
 * Numeric helpers shared by the diagram passes: tolerance comparisons, linear interpolation, the
 * crossing level of two segments in the (value, Z) plane, and per-diagram index lists (pointers)
 * recording which entry each diagram is at. The pointer helpers scan entries in list order and
 * read it as running from high Z to low, as the stop on a lower Z in GetNewListPointers shows. The
 * pointer methods return new lists rather than changing their input.
 */
using System;
using System.Collections.Generic;

namespace DalveNo.DiagramManager
{
  public static class CalculationTools2D
  {
    /// <summary>
    /// Absolute tolerance for IsSameValue and the degenerate-segment tests; as a public static
    /// field, changing it alters every comparison in these classes.
    /// </summary>
    public static double ToleranceDouble = 1e-12;

    /// <summary>
    /// Interpolates between entries i-1 and i, so i must be at least 1 and below the count.
    /// Example: Z 10 value 4 and Z 0 value 8 at level 5 give 4 + 4 × (5 − 10)/(0 − 10) = 6. Equal Z
    /// on both entries divides by zero.
    /// </summary>
    internal static double GetInterpolatedEffort<TContainer, TLevel>(double level, List<TLevel> calculationLevelItems, Func<TLevel, double> getValue, int i)
      where TContainer : IDiagram<TLevel>
      where TLevel : class, IDiagramEntry
    {
      double previousValue = getValue(calculationLevelItems[i - 1]);
      double nextValue = getValue(calculationLevelItems[i]);
      return previousValue + (nextValue - previousValue) * (level - calculationLevelItems[i - 1].GetZ()) / (calculationLevelItems[i].GetZ() - calculationLevelItems[i - 1].GetZ());
    }

    /// <summary>
    /// Each segment is classed as constant in value (vertical), constant in Z (horizontal), or
    /// given a slope dZ/dvalue and an intercept; the branches below then pick the crossing Z.
    /// </summary>
    internal static double GetIntersectionLevel(
        double zA1, double mA1, double zA2, double mA2,
        double zB1, double mB1, double zB2, double mB2)
    {
      double zinter;
      bool NoT_A = false;
      bool NoT_B = false;
      bool NoS_A = false;
      bool NoS_B = false;
      double slope_A = Double.NaN;
      double slope_B = Double.NaN;
      double y_intercept_A = Double.NaN;
      double y_intercept_B = Double.NaN;
      if (Math.Abs(mA1 - mA2) < ToleranceDouble)
      {
        NoT_A = true;
      }
      else if (Math.Abs(zA1 - zA2) < ToleranceDouble)
      {
        NoS_A = true;
      }
      else
      {
        slope_A = (zA1 - zA2) / (mA1 - mA2);
        y_intercept_A = zA1 - slope_A * mA1;
      }

      if (Math.Abs(mB1 - mB2) < ToleranceDouble)
      {
        NoT_B = true;
      }
      else if (Math.Abs(zB1 - zB2) < ToleranceDouble)
      {
        NoS_B = true;
      }
      else
      {
        slope_B = (zB1 - zB2) / (mB1 - mB2);
        y_intercept_B = zB1 - slope_B * mB1;
      }

      // Two vertical segments give no single crossing point, so NaN is returned, which
      // IsLevelInsideInterval rejects.
      if (NoT_A && NoT_B)
      {
        zinter = Double.NaN;
      }
      else if (NoT_A)
      {
        // A is vertical at value mA1, so the result is B's Z at that value; if B is horizontal,
        // its slope is NaN and so is the result.
        double mAv = mA1;
        zinter = slope_B * mAv + y_intercept_B;
      }
      else if (NoT_B)
      {
        double mBh = mB1;
        zinter = slope_A * mBh + y_intercept_A;
      }
      else if (Math.Abs(slope_A - slope_B) < ToleranceDouble)
      {
        if (slope_A.Equals(0.0))
        {
          zinter = zA1;
        }
        else
        {
          // For parallel sloped segments, this returns a Z one segment height beyond zA1, e.g. zA1
          // 10 and zA2 4 give 16, which lies outside A's range, so the interval test rejects it.
          zinter = zA1 + System.Math.Abs(zA1 - zA2);
        }
      }
      else if (NoS_A)
      {
        // A horizontal segment is taken to cross at its own Z, which equals one of its endpoints,
        // so the caller's strict interval test rejects it.
        zinter = zA1;
      }
      else if (NoS_B)
      {
        zinter = zB1;
      }
      else if (slope_A.Equals(0.0))
      {
        zinter = zA1;
      }
      else
      {
        // General case, from sA·m + bA = sB·m + bB with m eliminated. Example: A through
        // (0,0),(2,2) has slope 1 and intercept 0; B through (0,4),(4,0) has slope −1 and
        // intercept 4; Z = (4 − 0)/(1 + 1) = 2.
        zinter = (y_intercept_B - slope_B / slope_A * y_intercept_A) / (1.0 - slope_B / slope_A);
      }
      return zinter;
    }

    /// <summary>
    /// Steps every pointer back by one; a pointer at 0 stays at 0.
    /// </summary>
    internal static List<int> GetNewPointersByReducingAnIndex(List<int> targetPointerItems)
    {
      List<int> res = new List<int>(targetPointerItems);
      for (int i = 0; i < res.Count; i++)
      {
        res[i] = Math.Max(res[i] - 1, 0);
      }
      return res;
    }

    internal static bool IsLevelInsideInterval(double zinter, double zA1, double zA2, double zB1, double zB2)
    {
      // Each product is negative only when zinter lies strictly between that segment's Z ends, so
      // equal endpoints and NaN both fail.
      if (((zinter - zA1) * (zinter - zA2) < 0) && ((zinter - zB1) * (zinter - zB2) < 0))
      {
        return true;
      }
      return false;
    }

    public static bool IsSameValue(double a, double b)
    {
      return Math.Abs(a - b) < ToleranceDouble;
    }
    /// <summary>
    /// IsGreater and IsSmaller use no tolerance, so a difference of 1e-13 counts as both the same
    /// and greater.
    /// </summary>
    public static bool IsGreater(double a, double b)
    {
      return a - b > 0;
    }
    public static bool IsSmaller(double a, double b)
    {
      return a - b < 0;
    }
    public static bool IsGreaterOrEqual(double a, double b)
    {
      return IsSameValue(a, b) || IsGreater(a, b);
    }
    public static bool IsSmallerOrEqual(double a, double b)
    {
      return IsSameValue(a, b) || IsSmaller(a, b);
    }

    internal static List<int> GetInitialPointerItems(int numberOfDiagrams)
    {
      List<int> pointerItems = new List<int>();
      for (int i = 0; i < numberOfDiagrams; i++)
      {
        pointerItems.Add(0); // pour chaque diagramme, on vise le premier indice au départ
      }
      return pointerItems;
    }

    internal static List<int> GetInitialListPointerItems(int numberOfDiagrams)
    {
      List<int> pointerItems = new List<int>();
      for (int i = 0; i < numberOfDiagrams; i++)
      {
        pointerItems.Add(0); // pour chaque diagramme, on vise le premier indice au départ
      }

      return pointerItems;
    }

    /// <summary>
    /// Moves each diagram's pointer forward to the first entry at currentLevel; Below points one
    /// past it when that diagram repeats the level, onto the lower entry of its jump. Pointers with
    /// no match stay unchanged.
    /// </summary>
    internal static List<int> GetNewPointers<TContainer, TLevel>(
      double currentLevel,
      List<TContainer> diagramItems,
      List<int> pointerItems,
      EnumRelativePosition relativeTargetPosition)
      where TContainer : IDiagram<TLevel>
      where TLevel : class, IDiagramEntry
    {
      List<int> newPointerItems = new List<int>(pointerItems);
      for (int i = 0; i < diagramItems.Count; i++)
      {
        List<TLevel> diagramValues = diagramItems[i].GetValues();
        // The scan starts at the stored pointer, so pointers only move forward here.
        for (int pointer = newPointerItems[i]; pointer < diagramValues.Count; pointer++)
        {
          double level = diagramValues[pointer].GetZ();
          if (CalculationTools2D.IsSameValue(currentLevel, level))
          {
            switch (relativeTargetPosition)
            {
              case EnumRelativePosition.Above:
                newPointerItems[i] = Math.Min(pointer, diagramValues.Count - 1);
                break;
              case EnumRelativePosition.Below:
                // Example: entries Z 10, 5, 5, 0 with pointer 0 and level 5 match index 1; Below
                // moves to 2, while Above and Single stay on 1.
                newPointerItems[i] = pointer + 1 < diagramValues.Count && CalculationTools2D.IsSameValue(currentLevel, diagramValues[pointer + 1].GetZ()) ? pointer + 1 : pointer;
                break;
              case EnumRelativePosition.Single:
              default:
                newPointerItems[i] = Math.Min(pointer, diagramValues.Count - 1);
                break;
            }
            break;
          }
        }
      }
      return newPointerItems;
    }

    /// <summary>
    /// For each diagram, collects every index whose Z equals the level, scanning from the start and
    /// stopping at the first entry below it; Z 10, 5, 5, 0 at level 5 gives [1, 2].
    /// </summary>
    internal static List<List<int>> GetNewListPointers<TContainer, TLevel>(
      double currentLevel,
      List<TContainer> diagramItems,
      List<List<int>> pointerItems)
      where TContainer : IDiagram<TLevel>
      where TLevel : class, IDiagramEntry
    {
      List<List<int>> newPointerItems = new List<List<int>>();
      for (int i = 0; i < diagramItems.Count; i++)
      {
        List<int> pointerRange = new List<int>();
        List<TLevel> diagramValues = diagramItems[i].GetValues();
        for (int pointer = 0; pointer < diagramValues.Count; pointer++)
        {
          if (Math.Abs(diagramValues[pointer].GetZ() - currentLevel) < 1e-12)
          {
            pointerRange.Add(pointer);
          }
          else if (diagramValues[pointer].GetZ() < currentLevel)
          {
            break;
          }
        }
        newPointerItems.Add(pointerRange);
      }
      return newPointerItems;
    }

    public static double GetInterpolatedValue(
      double x,
      double xA, double yA,
      double xB, double yB)
    {
      // Divides by zero when xA equals xB. Example: x 1 between (0, 2) and (2, 6) gives 4.
      return yA + (yB - yA) * (x - xA) / (xB - xA);
    }
  }
}
