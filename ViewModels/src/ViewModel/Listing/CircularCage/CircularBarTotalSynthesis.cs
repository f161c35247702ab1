using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ModelUtils;

namespace ViewModels.ViewModel.Listing.CircularCage
{
    /// <summary>
    /// Bar totals for a circular cage: each longitudinal bar counts once, each ring once per
    /// transversal level and ring of that level.
    /// </summary>
    internal class CircularBarTotalSynthesis : BarTotalSynthesis<ICircularCage, ICircularCageElement, ICircularLongitudinalBar, ICircularTransversalZone>, ICircularBarTotalSynthesis
    {
        public CircularBarTotalSynthesis(ICircularCage cage, EnumUnitSystem unitSystem) : base(cage, unitSystem)
        {
        }

        protected override void HandleElement(ICircularCageElement obj)
        {
            obj.GetLongitudinalBarItems().ForEach(x =>
            {
                x.BarItems.ForEach(y => HandleSteelBarObject(y, 1));
            });
            obj.GetTransversalZoneItems().ForEach(n =>
            {
                var amount = n.GetTransversalLevels().Count * n.NumberOfBars;
                // A zone holds NumberOfBars rings at every level, so a zone with 15 levels of two
                // rings contributes 30 rings.
                HandleSteelBarObject(n.Ring, amount);
            });
        }
    }
}
