using ScageBusinessLibrary.Module2;

namespace Providers.Module2
{
    /// <summary>
    /// Hoop foldings of the catalogue sheet "HoopFoldings".
    /// </summary>
    public class ExcelHoopFoldingProvider : ExcelFoldingProvider<IHoopFolding>, IHoopFoldingProvider
    {
        public ExcelHoopFoldingProvider() : base("HoopFoldings", (name, additionalLength, mandrel) => new HoopFolding(name, additionalLength, mandrel))
        {
        }
    }
}
