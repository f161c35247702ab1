/*
 * Supplies ring foldings: lists folding names, either all of them or those tied to a given
 * IBarType, returns a folding by name and returns a first folding.
 */
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;

namespace ScageBusinessLibrary.Shared
{
    public interface IRingFoldingProvider
    {
        IRingFolding GetFirstFolding();

        IRingFolding GetFoldingByName(string name);

        List<string> GetFoldings();

        List<string> GetFoldings(IBarType bar);
    }
}
