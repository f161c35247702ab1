/*
 * Annotation extended with start and end data points that mark where an arrow begins and ends.
 */
using OxyPlot;

namespace SydeNo.GraphWithTable.ViewModel
{
    public class ArrowAnnotation : Annotation
    {
        public DataPoint StartPoint { get; set; }
        public DataPoint EndPoint { get; set; }
    }
}
