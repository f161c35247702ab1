/*
 * One bar entry of a synthesis. It has a settable name, plus linear mass, total length and total
 * mass as UnitsNet values, each with a matching text form.
 */
using UnitsNet;

namespace ViewModels.ViewModel.Listing
{
    public interface IBarSynthesis
    {
        string Name { get; set; }

        string LinearMassText { get; }

        string TotalLengthText { get; }

        string TotalMassText { get; }

        Mass LinearMass { get; set; }

        Length TotalLength { get; set; }

        Mass TotalMass { get; set; }
    }
}
