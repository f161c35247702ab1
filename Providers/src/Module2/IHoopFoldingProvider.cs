/*
 * Looks up a hoop folding by name and lists folding names, either all of them or only those
 * matching one bar type.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;

namespace Providers.Module2
{
    public interface IHoopFoldingProvider
    {
        IHoopFolding GetFoldingByName(string name);
        List<string> GetFoldings();
        List<string> GetFoldings(IBarType bar);
    }
}
