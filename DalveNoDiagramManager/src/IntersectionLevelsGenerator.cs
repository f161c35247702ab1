/*
 * Finds every Z where a segment of one diagram crosses a segment of a later diagram, so each pair
 * of diagrams is compared once, with crossings computed by an injected callback. For each source
 * segment, the per-target pointers move to the target entry at the segment's lower Z. Each target
 * segment from the previous pointer to the new one is then passed to the callback. All crossings
 * are gathered, duplicates included, and sorted from the highest Z down.
 */
using System;
using System.Collections.Generic;

namespace DalveNo.DiagramManager
{
  public class IntersectionLevelsGenerator<TContainer, TLevel>
    where TContainer : IDiagram<TLevel>
    where TLevel : class, IDiagramEntry
  {
    private List<TContainer> _diagramItems;
    private Func<TLevel, TLevel, TLevel, TLevel, List<double>> _findIntersectionFunc;

    public IntersectionLevelsGenerator(Func<TLevel, TLevel, TLevel, TLevel, List<double>> findIntersectionFunc)
    {
      _findIntersectionFunc = findIntersectionFunc;
    }

    public List<IBoundaryDiagramResult> GetIntersectionLevels(List<TContainer> diagramsItems)
    {
      _diagramItems = diagramsItems;
      List<IBoundaryDiagramResult> ret = new List<IBoundaryDiagramResult>();

      if (diagramsItems == null || diagramsItems.Count == 0)
      {
        return ret;
      }

      for (int indexSource = 0; indexSource < diagramsItems.Count; indexSource++)
      {
        List<TLevel> sourceDiagramValues = diagramsItems[indexSource].GetValues();
        List<TContainer> targetDiagrams = GetTargetDiagrams(indexSource, diagramsItems);
        List<int> pointerItems = GetInitialPointerItems(targetDiagrams.Count);

        for (int i = 0; i < sourceDiagramValues.Count - 1; i++)
        {
          double initialNextLevel = sourceDiagramValues[i + 1].GetZ();

          // After the first segment, each pointer steps back one, so the target segment ending at
          // the last matched entry is tested again against the new source segment.
          var CurrentDiagramTargetPointerItems = i == 0 ? pointerItems : CalculationTools2D.GetNewPointersByReducingAnIndex(pointerItems);
          // Below lands on the lower entry of a jump. A target with no entry at this Z keeps the
          // start pointer, so only the segment starting there is tried.
          pointerItems = CalculationTools2D.GetNewPointers<TContainer, TLevel>(initialNextLevel, targetDiagrams, CurrentDiagramTargetPointerItems, EnumRelativePosition.Below);

          for (int diagram = 0; diagram < targetDiagrams.Count; diagram++)
          {
            List<TLevel> targetDiagramValues = targetDiagrams[diagram].GetValues();

            for (int s = CurrentDiagramTargetPointerItems[diagram]; s <= pointerItems[diagram]; s++)
            {
              TLevel topSourceDiagram = sourceDiagramValues[i];
              TLevel bottomSourceDiagram = sourceDiagramValues[i + 1];

              // The last target entry starts no segment, so it is skipped.
              if (s + 1 < targetDiagramValues.Count)
              {
                TLevel topTargetDiagram = targetDiagramValues[s];
                TLevel bottomtargetDiagram = targetDiagramValues[s + 1];

                List<double> zInterItems = _findIntersectionFunc(
                  topSourceDiagram,
                  bottomSourceDiagram,
                  topTargetDiagram,
                  bottomtargetDiagram);

                List<IBoundaryDiagramResult> newLevelResults = GetNewLevelDiagramResults(zInterItems);

                ret.AddRange(newLevelResults);
              }
            }
          }
        }
      }
      // Descending Z is the order OrderLevelService merges in.
      ret.Sort((x, y) => y.Z.CompareTo(x.Z));
      return ret;
    }

    private List<IBoundaryDiagramResult> GetNewLevelDiagramResults(List<double> zInterItems)
    {
      List<IBoundaryDiagramResult> ret = new List<IBoundaryDiagramResult>();
      foreach (double zInter in zInterItems)
      {
        // Only Z is set; the X values stay NaN until the envelope pass.
        BoundaryDiagramResult levelResult = new BoundaryDiagramResult { Z = zInter };
        ret.Add(levelResult);
      }
      return ret;
    }

    private List<TContainer> GetTargetDiagrams(int currentDiagramIndex, List<TContainer> diagramsItems)
    {
      List<TContainer> targetDiagrams = new List<TContainer>();
      for (int target = currentDiagramIndex + 1; target < diagramsItems.Count; target++)
      {
        targetDiagrams.Add(diagramsItems[target]);
      }
      return targetDiagrams;
    }

    private List<int> GetInitialPointerItems(int numberOfDiagrams)
    {
      List<int> pointerItems = new List<int>();
      for (int i = 0; i < numberOfDiagrams; i++)
      {
        pointerItems.Add(0);
      }
      return pointerItems;
    }
  }
}
