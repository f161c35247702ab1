/*
 * Looks up a cross-tie folding by name and lists folding names, either all of them or those for a
 * given bar type.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;

namespace Providers.Module2
{
    public interface ICrossTieFoldingProvider
    {
        ICrossTieFolding GetFoldingByName(string name);
        List<string> GetFoldings();
        List<string> GetFoldings(IBarType bar);
    }
}
