using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Shared;

namespace Providers.Module2
{
    /// <summary>
    /// Ring foldings of the catalogue sheet "RingFoldings".
    /// </summary>
    public class ExcelRingFoldingProvider : ExcelFoldingProvider<IRingFolding>, IRingFoldingProvider
    {
        public ExcelRingFoldingProvider() : base("RingFoldings", (name, additionalLength, mandrel) => new RingFolding(name, additionalLength, mandrel))
        {
        }
    }
}
