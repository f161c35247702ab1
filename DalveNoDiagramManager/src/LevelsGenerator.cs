/*
 * Builds the full top-down level list: crossing levels from the injected generator are merged with
 * every diagram's own entry levels by the ordering service. The crossings come first because the
 * merge expects them already sorted.
 */
using System.Collections.Generic;

namespace DalveNo.DiagramManager
{
  public class LevelsGenerator<TContainer, TLevel>
    where TContainer : IDiagram<TLevel>
    where TLevel : class, IDiagramEntry
  {
    private IntersectionLevelsGenerator<TContainer, TLevel> _intersectionService;
    private OrderLevelService<TContainer, TLevel> orderService;

    public LevelsGenerator(IntersectionLevelsGenerator<TContainer, TLevel> intersectionLevelGenService)
    {
      _intersectionService = intersectionLevelGenService;
      orderService = new OrderLevelService<TContainer, TLevel>();
    }

    public List<IBoundaryDiagramResult> GetLevels(List<TContainer> _diagramItems)
    {
      List<IBoundaryDiagramResult> intersectionLevelItems = _intersectionService.GetIntersectionLevels(_diagramItems);

      return orderService.GetOrderedLevels(_diagramItems, intersectionLevelItems);
    }
  }
}
