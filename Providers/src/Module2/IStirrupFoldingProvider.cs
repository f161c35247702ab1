/*
 * Looks up a stirrup folding by name and lists folding names, in full or restricted to one bar
 * type.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;

namespace Providers.Module2
{
    public interface IStirrupFoldingProvider
    {
        IStirrupFolding GetFoldingByName(string name);
        List<string> GetFoldings();
        List<string> GetFoldings(IBarType bar);
    }
}
