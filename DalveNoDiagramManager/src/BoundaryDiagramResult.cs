/*
 * One output level: its Z plus the positive and negative envelope values, each NaN until it is
 * filled in.
 */
namespace DalveNo.DiagramManager
{
  public class BoundaryDiagramResult : IBoundaryDiagramResult
  {
    public double Z { get; set; } = double.NaN;
    public double XPos { get; set; } = double.NaN;
    public double XNeg { get; set; } = double.NaN;
  }
}
