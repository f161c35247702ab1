/*
 * Sets up value extraction with one or two getters and hands it the ordered levels; the returned
 * level objects are the ones passed in, with their X values filled.
 */
using System;
using System.Collections.Generic;

namespace DalveNo.DiagramManager
{
  public class EnveloppeValuesGenerator<TContainer, TLevel>
    where TContainer : IDiagram<TLevel>
    where TLevel : class, IDiagramEntry
  {
    private double InitialTopLevel { get; set; }
    private double InitialBottomLevel { get; set; }
    private ExtremeValuesGenerator<TContainer, TLevel> extremeValuesService;

    public EnveloppeValuesGenerator(Func<TLevel, double> getXPos, Func<TLevel, double> getXNeg)
    {
      extremeValuesService = new ExtremeValuesGenerator<TContainer, TLevel>(getXPos, getXNeg);
    }

    public EnveloppeValuesGenerator(Func<TLevel, double> getX)
    {
      extremeValuesService = new ExtremeValuesGenerator<TContainer, TLevel>(getX);
    }

    public List<IBoundaryDiagramResult> GetEnveloppes(List<TContainer> originalDiagramItems, List<IBoundaryDiagramResult> resOrderedDiagram)
    {
      // Indexing the first and last entries throws on an empty list, which is why the service
      // returns early when there are no levels.
      InitialTopLevel = resOrderedDiagram[0].Z;
      InitialBottomLevel = resOrderedDiagram[resOrderedDiagram.Count - 1].Z;
      return extremeValuesService.GenerateExtremeValues(originalDiagramItems, resOrderedDiagram);
    }
  }
}
