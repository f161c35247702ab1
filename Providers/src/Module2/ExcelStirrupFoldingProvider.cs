using ScageBusinessLibrary.Module2;

namespace Providers.Module2
{
    /// <summary>
    /// Stirrup foldings of the catalogue sheet "StirrupFoldings".
    /// </summary>
    public class ExcelStirrupFoldingProvider : ExcelFoldingProvider<IStirrupFolding>, IStirrupFoldingProvider
    {
        public ExcelStirrupFoldingProvider() : base("StirrupFoldings", (name, additionalLength, mandrel) => new StirrupFolding(name, additionalLength, mandrel))
        {
        }
    }
}
