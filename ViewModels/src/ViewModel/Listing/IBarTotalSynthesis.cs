/*
 * Holds the list of bar entries making up the total bar synthesis.
 */
using ScageBusinessLibrary;
using System.Collections.Generic;

namespace ViewModels.ViewModel.Listing
{
    public interface IBarTotalSynthesis
    {
        List<IBarSynthesis> BarSynthesis { get; }
    }
}
