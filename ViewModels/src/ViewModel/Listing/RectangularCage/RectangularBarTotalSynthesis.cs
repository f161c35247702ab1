/*
 * Supplies the rectangular cage walk that the generic bar total synthesis calls once per element.
 */
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ModelUtils;

namespace ViewModels.ViewModel.Listing.RectangularCage
{
    public class RectangularBarTotalSynthesis:BarTotalSynthesis<IRectangularCage, IRectangularCageElement, IRectangularLongitudinalBar,
        IRectangularTransversalZone>, IRectangularBarTotalSynthesis
    {
        public RectangularBarTotalSynthesis(IRectangularCage cage, EnumUnitSystem unitSystem) : base(cage, unitSystem)
        {
        }

        /// <summary>
        /// Each longitudinal bar counts once. Every overlapping hoop, hoop, stirrup and cross-tie
        /// in a transversal zone counts once per transversal level of that zone. For example, in a
        /// zone with 5 levels, a stirrup needing 1.2 m adds 6 m to its bar type's total.
        /// </summary>
        protected override void HandleElement(IRectangularCageElement obj)
        {
            obj.GetLongitudinalBarItems().ForEach(n => {
                HandleSteelBarObject(n, 1);
            });
            obj.GetTransversalZoneItems().ForEach(n => {
                // The level count is read once per zone and used as the multiplier for all four
                // bar groups of that zone.
                int nbSections = n.GetTransversalLevels().Count;
                n.OverlappingHoopItems.ForEach(h => {
                    HandleSteelBarObject(h, nbSections);
                });
                n.HoopItems.ForEach(h => {
                    HandleSteelBarObject(h, nbSections);
                });
                n.StirrupItems.ForEach(s => {
                    HandleSteelBarObject(s, nbSections);
                });
                n.CrossTieItems.ForEach(c => {
                    HandleSteelBarObject(c, nbSections);
                });
            });
        }
    }
}
