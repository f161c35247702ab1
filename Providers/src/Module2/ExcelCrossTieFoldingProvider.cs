using ScageBusinessLibrary.Module2;

namespace Providers.Module2
{
    /// <summary>
    /// CrossTie foldings of the catalogue sheet "CrossTieFoldings".
    /// </summary>
    public class ExcelCrossTieFoldingProvider : ExcelFoldingProvider<ICrossTieFolding>, ICrossTieFoldingProvider
    {
        public ExcelCrossTieFoldingProvider() : base("CrossTieFoldings", (name, additionalLength, mandrel) => new CrossTieFolding(name, additionalLength, mandrel))
        {
        }
    }
}
