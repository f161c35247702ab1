/*
 * Contract for a settable result pairing one Z with positive and negative X values.
 */
namespace DalveNo.DiagramManager
{
    public interface IBoundaryDiagramResult
    {
        double Z { get; set; }
        double XPos { get; set; }
        double XNeg { get; set; }
    }
}
