using System.Collections.Generic;

namespace SydeNo.GraphWithTable.ViewModel
{
    /// <summary>
    /// The annotations a graph shows over its series.
    /// </summary>
    public interface IAnnotationsCollection : IList<IAnnotation>
    {
    }
}
