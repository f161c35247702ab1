using System.Collections.Generic;

namespace SydeNo.GraphWithTable.ViewModel
{
    /// <summary>
    /// The series a graph shows, in drawing order.
    /// </summary>
    public interface ISeriesCollection : IList<ISeries>
    {
    }
}
