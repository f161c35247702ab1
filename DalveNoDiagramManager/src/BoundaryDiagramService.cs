/*
 * Computes an envelope over several diagrams in two passes. The first pass builds a top-down list
 * of levels from every diagram entry Z and every Z where segments of two diagrams cross. The
 * second pass fills each level with the largest positive and smallest negative value the diagrams
 * reach there. The constructors connect the crossing search to the level builder and set up the
 * envelope pass, and Calculate runs the level pass first because the envelope pass depends on its
 * ordering.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DalveNo.DiagramManager
{
  public class BoundaryDiagramService<TContainer, TLevel> where TContainer : IDiagram<TLevel> where TLevel : class, IDiagramEntry
  {
    private List<TContainer> _diagramItems;
    private Func<TLevel, double> _getXPos;
    private Func<TLevel, double> _getXNeg;

    private LevelsGenerator<TContainer, TLevel> levelService;
    private EnveloppeValuesGenerator<TContainer, TLevel> enveloppeGenerator;

    public BoundaryDiagramService(List<TContainer> diagramItems, Func<TLevel, double> getXPos, Func<TLevel, double> getXNeg)
    {
      _diagramItems = diagramItems;
      _getXPos = getXPos;
      _getXNeg = getXNeg;

      // The crossing search calls back into FindOneIntersectionLevel, so it uses this instance's
      // getters.
      IntersectionLevelsGenerator<TContainer, TLevel> interService = new IntersectionLevelsGenerator<TContainer, TLevel>(FindOneIntersectionLevel);
      levelService = new LevelsGenerator<TContainer, TLevel>(interService);

      enveloppeGenerator = new EnveloppeValuesGenerator<TContainer, TLevel>(getXPos, getXNeg);
    }

    public BoundaryDiagramService(List<TContainer> diagramItems, Func<TLevel, double> getX)
    {
      _diagramItems = diagramItems;
      _getXPos = getX;
      // A null negative getter makes FindOneIntersectionLevel test only the positive channel.
      _getXNeg = null;

      IntersectionLevelsGenerator<TContainer, TLevel> interService = new IntersectionLevelsGenerator<TContainer, TLevel>(FindOneIntersectionLevel);
      levelService = new LevelsGenerator<TContainer, TLevel>(interService);
      enveloppeGenerator = new EnveloppeValuesGenerator<TContainer, TLevel>(getX);
    }

    public List<IBoundaryDiagramResult> Calculate()
    {
      var timer = Stopwatch.StartNew();
      timer.Start();
      List<IBoundaryDiagramResult> resOrderedDiagram = levelService.GetLevels(_diagramItems);
      // The envelope pass reads the first and last levels, so an empty list, as from no diagrams,
      // is returned directly.
      if (resOrderedDiagram.Count == 0)
      {
        return resOrderedDiagram;
      }

      List<IBoundaryDiagramResult> enveloppes = enveloppeGenerator.GetEnveloppes(_diagramItems, resOrderedDiagram);
      return enveloppes;
    }

    /// <summary>
    /// Returns zero, one or two crossing levels, negative channel first. A crossing counts only
    /// when it lies strictly inside both segments' Z ranges, so endpoints and NaN results are
    /// dropped.
    /// </summary>
    private List<double> FindOneIntersectionLevel(TLevel sectionA1, TLevel sectionA2, TLevel sectionB1, TLevel sectionB2)
    {
      List<double> ret = new List<double>();
      double zinter;

      double zA1 = sectionA1.GetZ();
      double zA2 = sectionA2.GetZ();
      double zB1 = sectionB1.GetZ();
      double zB2 = sectionB2.GetZ();
      if (_getXNeg != null)
      {
        zinter = CalculationTools2D.GetIntersectionLevel(zA1, _getXNeg(sectionA1), zA2, _getXNeg(sectionA2), zB1, _getXNeg(sectionB1), zB2, _getXNeg(sectionB2));
        if (CalculationTools2D.IsLevelInsideInterval(zinter, zA1, zA2, zB1, zB2))
        {
          ret.Add(zinter);
        }
      }
      if (_getXPos != null)
      {
        zinter = CalculationTools2D.GetIntersectionLevel(zA1, _getXPos(sectionA1), zA2, _getXPos(sectionA2), zB1, _getXPos(sectionB1), zB2, _getXPos(sectionB2));
        if (CalculationTools2D.IsLevelInsideInterval(zinter, zA1, zA2, zB1, zB2))
        {
          ret.Add(zinter);
        }
      }

      return ret;
    }
  }
}
