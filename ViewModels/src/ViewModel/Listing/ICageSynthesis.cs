/*
 * Exposes cage totals as preformatted strings: total mass, average diameter, steel to concrete
 * ratio, mass percentages and the unit labels shown beside them.
 */
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.Listing
{
    public interface ICageSynthesis
    {
        string TotalMass { get; }

        string AverageDiameter { get; }

        string SteelConcreteRatio { get; }

        string TransversalMassPercentage { get; }

        string LongitudinalMassPercentage { get; }

        string LengthUnit { get; }

        string MillimeterLengthUnit { get; }

        string MassUnit { get; }
    }
}
