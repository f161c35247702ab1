/*
 * Produces the listing lines of one circular cage element: one line per distinct bar type among
 * its longitudinal bars, then one ring line per transversal zone. Lines are numbered as element
 * number, a dot and a running index in the order they are added.
 */
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using SydeNo.Localisation;
using SydeNo.ModelUtils;

namespace ViewModels.ViewModel.Listing.CircularCage
{
	public class CircularElementListingViewModel
		: ElementListingViewModel<ICircularCageElement, ICircularLongitudinalBar, ICircularTransversalZone>, ICircularElementListingViewModel
	{
		#region Constructors

		public CircularElementListingViewModel(ICircularCageElement element, EnumUnitSystem unitSystem) : base(element, unitSystem)
		{
			_element.GetLongitudinalBarItems().ForEach(n => HandleLongitudinalBars(n));

			_element.GetTransversalZoneItems().ForEach(n => HandleRing(n.Ring, n));
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Bar types are grouped by name and the first of each group is kept, so two bars sharing a
		/// type name produce one line.
		/// </summary>
		private void HandleLongitudinalBars(ICircularLongitudinalBar item)
		{
			IEnumerable<IPositionedBarType> barTypes =
				item.BarItems.GroupBy(x => x.BarType.Name).Select(y => y.First());

			foreach (IPositionedBarType barType in barTypes)
			{
				// The index is taken before adding; for element 3 with two bar types and one zone
				// the lines are 3.1, 3.2 and 3.3.
				Lines.Add(new CircularBarElementListingLine(item, barType.BarType, $"{_element.Number}.{Lines.Count + 1}",
					_unitSystem));
			}
		}

		private void HandleRing(IRing item, ICircularTransversalZone zone)
		{
			// The ring count is levels times bars per level, e.g. 5 levels with 2 bars gives 10.
			Lines.Add(new RingElementListingLine(item, zone.GetTransversalLevels().Count * zone.NumberOfBars, $"{_element.Number}.{Lines.Count + 1}", _unitSystem));
		}

		#endregion

		#region Properties

		/// <summary>
		/// The title uses the element's 1-based position in its parent cage, not its Number.
		/// </summary>
		public override string ListingTitle =>
			string.Format("{0} {1}",
				LocalizationProvider.Get("Element"),
				_element.ParentCircularCage.CageElementItems.IndexOf(_element) +
				1);

		#endregion
	}
}
