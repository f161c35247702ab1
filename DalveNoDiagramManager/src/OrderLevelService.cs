/*
 * Merges the Z values of all diagram entries with the sorted crossing levels into one top-down
 * list. _pointerIndices keeps one index per diagram plus a last one into the crossing list. Each
 * step takes the highest value under the pointers, emits it, and advances every pointer sitting on
 * that value, so a Z shared by several sources appears once per step. When a source diagram's next
 * entry repeats the emitted Z, an extra copy is added to mark the jump. All inputs are read as
 * already descending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalveNo.DiagramManager
{
  public class OrderLevelService<TContainer, TLevel>
    where TContainer : IDiagram<TLevel>
    where TLevel : class, IDiagramEntry
  {
    private List<int> _pointerIndices;

    public List<IBoundaryDiagramResult> GetOrderedLevels(List<TContainer> diagramItems, List<IBoundaryDiagramResult> intersectionLevels)
    {
      List<IBoundaryDiagramResult> ret = new List<IBoundaryDiagramResult>();

      if (diagramItems == null || diagramItems.Count == 0)
      {
        return ret;
      }

      // Starting at MaxValue makes the stop check fail on the first pass, unless no diagram has
      // entries; then GetBottomLevel also returns MaxValue and the result is empty.
      double referenceLevel = double.MaxValue;
      // The extra slot is the crossing-list pointer, which GetNextValues and GetNewPointers read
      // as the last item.
      _pointerIndices = CalculationTools2D.GetInitialPointerItems(diagramItems.Count + 1);

      double minimumDiagramLevel = GetBottomLevel(diagramItems);
      int counter = 0;
      // Entry and intersection counts cap the loop so it always ends even if tolerance stops
      // the pointers from moving.
      int counterBound = GetCounterBound(diagramItems) + intersectionLevels.Count;
      do
      {
        // This is checked before the next step, so the loop ends right after the lowest diagram Z
        // has been emitted.
        if (CalculationTools2D.IsSameValue(referenceLevel, minimumDiagramLevel))
        {
          break;
        }
        counter++;
        List<double> nextValuesItems = GetNextValues(diagramItems, intersectionLevels, _pointerIndices);
        referenceLevel = nextValuesItems.Max();

        // These are positions in nextValuesItems; IsRepetedLevelInItsDiagram reads them as diagram
        // indices and ignores any at or past the diagram count.
        List<int> sourceDiagramIndexItems = GetSourceDiagram(referenceLevel, nextValuesItems);

        ret.Add(new BoundaryDiagramResult { Z = referenceLevel });
        // Traced on one diagram with Z 10, 5, 5, 0, the output is 10, 5, 5, 5, 0: the repeat adds
        // a copy, then the second 5 is emitted on its own step.
        if (IsRepetedLevelInItsDiagram(referenceLevel, sourceDiagramIndexItems, diagramItems, _pointerIndices))
        {
          ret.Add(new BoundaryDiagramResult { Z = referenceLevel });
        }
        _pointerIndices = GetNewPointers(referenceLevel, diagramItems, intersectionLevels, _pointerIndices);
      } while (referenceLevel >= minimumDiagramLevel && counter <= counterBound);

      return ret;
    }

    private List<int> GetSourceDiagram(double currentLevel, List<double> nextValuesItems)
    {
      List<int> sourceDiagrams = new List<int>();
      for (int i = 0; i < nextValuesItems.Count; i++)
      {
        if (CalculationTools2D.IsSameValue(currentLevel, nextValuesItems[i]))
        {
          sourceDiagrams.Add(i);
        }
      }
      return sourceDiagrams;
    }

    private bool IsRepetedLevelInItsDiagram(double currentLevel, List<int> sourceDiagramIndexItems, List<TContainer> diagramItems, List<int> pointerIndices)
    {
      bool ret = false;
      foreach (int diagramIndex in sourceDiagramIndexItems)
      {
        if (diagramIndex < diagramItems.Count)
        {
          // si l'indice courant +1 est un indice valide dans le diagramme
          List<TLevel> currentDiagram = diagramItems[diagramIndex].GetValues();
          int nextIndex = pointerIndices[diagramIndex] + 1;
          double nextLevel;
          if (nextIndex < currentDiagram.Count)
          {
            nextLevel = currentDiagram[nextIndex].GetZ();
            if (CalculationTools2D.IsSameValue(currentLevel, nextLevel))
            {
              ret = true;
            }
          }
        }
      }
      return ret;
    }

    private int GetCounterBound(List<TContainer> diagramItems)
    {
      int counterBound = 0;
      foreach (TContainer diag in diagramItems)
      {
        List<TLevel> diagramValues = diag.GetValues();
        counterBound += diagramValues.Count;
      }
      return counterBound;
    }

    private double GetBottomLevel(List<TContainer> diagramItems)
    {
      double minimumDiagramLevel = double.MaxValue;
      foreach (TContainer diagram in diagramItems)
      {
        List<TLevel> diagramValues = diagram.GetValues();
        if (diagramValues.Count != 0)
        {
          minimumDiagramLevel = Math.Min(minimumDiagramLevel, diagramValues.Min(x => x.GetZ()));
        }
      }
      return minimumDiagramLevel;
    }

    /// <summary>
    /// A diagram whose pointer is past its end adds nothing, so the list can be shorter than the
    /// diagram count; the crossing value, if any remain, comes last.
    /// </summary>
    private List<double> GetNextValues(List<TContainer> diagramItems, List<IBoundaryDiagramResult> intersectionLevels, List<int> pointerIndices)
    {
      List<double> ret = new List<double>();
      for (int i = 0; i < diagramItems.Count; i++)
      {
        if (pointerIndices[i] < diagramItems[i].GetValues().Count)
        {
          List<TLevel> diagramValues = diagramItems[i].GetValues();
          double z = diagramValues[pointerIndices[i]].GetZ();
          ret.Add(z);
        }
      }
      if (intersectionLevels.Count > 0 && pointerIndices.Last() < intersectionLevels.Count)
      {
        double z = intersectionLevels[pointerIndices.Last()].Z;
        ret.Add(z);
      }
      return ret;
    }

    /// <summary>
    /// Moves each pointer by at most one, only when its current entry equals the emitted level, and
    /// changes the passed list in place.
    /// </summary>
    private static List<int> GetNewPointers(
        double currentLevel,
        List<TContainer> diagramItems,
        List<IBoundaryDiagramResult> intersectionLevels,
        List<int> pointerItems)
    {
      for (int i = 0; i < diagramItems.Count; i++)
      {
        TContainer diagram = diagramItems[i];
        List<TLevel> diagramValues = diagram.GetValues();
        int counter = pointerItems[i];
        if (counter >= diagramValues.Count)
        {
          continue;
        }
        diagramValues[counter].GetZ();
        if (CalculationTools2D.IsSameValue(currentLevel, diagramValues[counter].GetZ()))
        {
          pointerItems[i]++;
        }
      }
      if (intersectionLevels.Count > 0)
      {
        int counter = pointerItems.Last();
        if (counter <= intersectionLevels.Count - 1)
        {
          if (CalculationTools2D.IsSameValue(currentLevel, intersectionLevels[counter].Z))
          {
            pointerItems[pointerItems.Count - 1]++;
          }
        }
      }
      return pointerItems;
    }
  }
}
