/*
 * Builds the listing for one rectangular cage element. It adds one row per longitudinal bar, then
 * rows for hoops, stirrups and cross ties. Those transversal items are grouped by a text key made
 * from the bar type name, the folding name and the rounded axial dimensions. Each group counts one
 * piece per transversal level of every zone holding a matching item. Rows are numbered as element
 * number, a dot and their position in Lines, so the order in which rows are added sets the
 * numbering. The row classes format their fields for the given unit system.
 */
using KReaBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;
using SydeNo.ModelUtils;
using SydeNo.Localisation;
using Providers.DataFormater;

namespace ViewModels.ViewModel.Listing.RectangularCage
{
    public class RectangularElementListingViewModel : ElementListingViewModel<IRectangularCageElement, IRectangularLongitudinalBar, IRectangularTransversalZone>, IRectangularElementListingViewModel
    {
        /// <summary>
        /// Each Counter keeps the first item seen for its key, used as the row's sample, and a
        /// running piece count.
        /// </summary>
        private readonly Dictionary<string, Counter<IHoop>> _hoops;
        private readonly Dictionary<string, Counter<IStirrup>> _stirrups;
        private readonly Dictionary<string, Counter<ICrossTie>> _crossTies;

        public RectangularElementListingViewModel(IRectangularCageElement element, EnumUnitSystem unitSystem) : base(element, unitSystem)
        {
            // The number uses Lines.Count at the moment of adding. Element 3 with two bars gives
            // 3.1 and 3.2, and the first hoop row then becomes 3.3.
            _element.GetLongitudinalBarItems().ForEach(n => Lines.Add(new RectangularBarElementListingLine(n, $"{_element.Number}.{Lines.Count + 1}", unitSystem)));


            _hoops = new Dictionary<string, Counter<IHoop>>();
            _stirrups = new Dictionary<string, Counter<IStirrup>>();
            _crossTies = new Dictionary<string, Counter<ICrossTie>>();
            _element.GetTransversalZoneItems().ForEach(n =>
            {
                // Overlapping hoops and ordinary hoops share one dictionary, so a matching key
                // merges them into a single row.
                n.OverlappingHoopItems.ForEach(h => HandleHoop(h, n));
                n.HoopItems.ForEach(h => HandleHoop(h, n));
                n.StirrupItems.ForEach(s => HandleStirrup(s, n));
                n.CrossTieItems.ForEach(c => HandleCrossTie(c, n));
            });

            // Hoops are added before stirrups and stirrups before cross ties, which fixes their
            // numbering ranges.
            _hoops.ForEach(n => Lines.Add(new HoopElementListingLine(n.Value.Item, n.Value.Count, $"{_element.Number}.{Lines.Count + 1}", unitSystem)));
            _stirrups.ForEach(n => Lines.Add(new StirrupElementListingLine(n.Value.Item, n.Value.Count, $"{_element.Number}.{Lines.Count + 1}", unitSystem)));
            _crossTies.ForEach(n => Lines.Add(new CrossTieElementListingLine(n.Value.Item, n.Value.Count, $"{_element.Number}.{Lines.Count + 1}", unitSystem)));
        }

        private void HandleHoop(IHoop item, IRectangularTransversalZone zone)
        {
            // The parts are joined with no separator. A bar type named HA10 with no folding, width
            // 250.4 mm and height 399.6 mm gives HA10250400. Math.Round uses banker's rounding by
            // default, so 250.5 rounds to 250.
            var key = $"{item.BarType.Name}{item.Folding?.Name ?? ""}{System.Math.Round(item.GetAxialWidth().Millimeters)}{System.Math.Round(item.GetAxialHeight().Millimeters)}";

            if (_hoops.ContainsKey(key))
            {
                // Every level of a zone carries this item, so a zone with 10 levels followed by a
                // matching zone with 5 levels gives 15.
                _hoops[key].Count += zone.GetTransversalLevels().Count;
            }
            else
            {
                // Later items with the same key only add to the count; the row keeps showing this
                // first item's values.
                _hoops.Add(key, new Counter<IHoop>(item) { Count = zone.GetTransversalLevels().Count });
            }
        }

        private void HandleStirrup(IStirrup item, IRectangularTransversalZone zone)
        {
            // Stirrups are keyed by height alone, with no width, so stirrups that differ only in
            // width share one row.
            var key = $"{item.BarType.Name}{item.Folding?.Name ?? ""}{System.Math.Round(item.GetAxialHeight().Millimeters)}";

            if (_stirrups.ContainsKey(key))
            {
                _stirrups[key].Count += zone.GetTransversalLevels().Count;
            }
            else
            {
                _stirrups.Add(key, new Counter<IStirrup>(item) { Count = zone.GetTransversalLevels().Count });
            }
        }

        private void HandleCrossTie(ICrossTie item, IRectangularTransversalZone zone)
        {
            // Cross ties use the same height-only key as stirrups, but in their own dictionary.
            var key = $"{item.BarType.Name}{item.Folding?.Name ?? ""}{System.Math.Round(item.GetAxialHeight().Millimeters)}";

            if (_crossTies.ContainsKey(key))
            {
                _crossTies[key].Count += zone.GetTransversalLevels().Count;
            }
            else
            {
                _crossTies.Add(key, new Counter<ICrossTie>(item) { Count = zone.GetTransversalLevels().Count });
            }
        }
        /// <summary>
        /// The title uses the element's 1-based position in its parent cage's list, not
        /// _element.Number.
        /// </summary>
        public override string ListingTitle => $"{LocalizationProvider.Get("Element")} {_element.ParentRectangularCage.CageElementItems.IndexOf(_element) + 1}";
    }

    /// <summary>
    /// One row for a group of identical hoops. Each per-piece length and mass is multiplied by the
    /// group count for the totals.
    /// </summary>
    public class HoopElementListingLine : IElementListingLine
    {
        private readonly IHoop _hoop;
        private readonly int _count;
        private readonly EnumUnitSystem _unitSystem;

        public HoopElementListingLine(IHoop hoop, int count, string number, EnumUnitSystem unitSystem)
        {
            Number = number;
            _unitSystem = unitSystem;
            _hoop = hoop;
            _count = count;
        }

        public string Number { get; private set; }

        public string Type => _hoop.BarType?.Type ?? "–";

        public string Name => _hoop.BarType?.Name ?? "–";

        public string ElementType => LocalizationProvider.Get("Hoop");

        public string Diameter => DataFormater.Formater(_hoop.BarType.NominalDiameter, EnumDataFormat.MilimeterLength).Get(_unitSystem, "") ?? "–";

        public string Amount => _count.ToString();

        public string Length => DataFormater.Formater(_hoop.GetTotalNeededBarLength(), EnumDataFormat.MeterLength).Get(_unitSystem, "");

        /// <summary>
        /// Width and height use the metre format, while the diameter and mandrel use the millimetre
        /// format.
        /// </summary>
        public IEnumerable<string> Dimensions => new List<string>() { $"{LocalizationProvider.Get("Width")} = {DataFormater.Formater(_hoop.GetAxialWidth(), EnumDataFormat.MeterLength).Get(_unitSystem, "")}", $"{LocalizationProvider.Get("Height")} = {DataFormater.Formater(_hoop.GetAxialHeight(), EnumDataFormat.MeterLength).Get(_unitSystem, "")}" };

        /// <summary>
        /// With no folding the mandrel shows an empty string, not the dash used for a missing bar
        /// type.
        /// </summary>
        public string Mandrel => _hoop.Folding == null ? "" : DataFormater.Formater(_hoop.Folding.Mandrel, EnumDataFormat.MilimeterLength).Get(_unitSystem, "") ?? "";

        public string TotalLength => DataFormater.Formater(_hoop.GetTotalNeededBarLength() * _count, EnumDataFormat.MeterLength).Get(_unitSystem, "");

        public string TotalMass => DataFormater.Formater(_hoop.GetMass() * _count, EnumDataFormat.KilogramMass).Get(_unitSystem, "{0:0.#}");
    }

    /// <summary>
    /// Same layout as the hoop row, but its dimensions list only the height, matching the
    /// height-only grouping key.
    /// </summary>
    public class StirrupElementListingLine : IElementListingLine
    {
        private readonly IStirrup _stirrup;
        private readonly int _count;
        private readonly EnumUnitSystem _unitSystem;

        public StirrupElementListingLine(IStirrup stirrup, int count, string number, EnumUnitSystem unitSystem)
        {
            Number = number;
            _unitSystem = unitSystem;
            _stirrup = stirrup;
            _count = count;
        }

        public string Number { get; private set; }

        public string Type => _stirrup.BarType?.Type ?? "–";

        public string Name => _stirrup.BarType?.Name ?? "–";

        public string ElementType => LocalizationProvider.Get("Stirrup");

        public string Diameter => DataFormater.Formater(_stirrup.BarType.NominalDiameter, EnumDataFormat.MilimeterLength).Get(_unitSystem, "");

        public string Amount => _count.ToString();

        public string Length => DataFormater.Formater(_stirrup.GetTotalNeededBarLength(), EnumDataFormat.MeterLength).Get(_unitSystem, "");

        public IEnumerable<string> Dimensions => new List<string>() { $"{ LocalizationProvider.Get("Height")} = {DataFormater.Formater(_stirrup.GetAxialHeight(), EnumDataFormat.MeterLength).Get(_unitSystem, "")}" };

        public string Mandrel => _stirrup.Folding == null ? "" : DataFormater.Formater(_stirrup.Folding.Mandrel, EnumDataFormat.MilimeterLength).Get(_unitSystem, "") ?? "";

        public string TotalLength => DataFormater.Formater(_stirrup.GetTotalNeededBarLength() * _count, EnumDataFormat.MeterLength).Get(_unitSystem, "");

        public string TotalMass => DataFormater.Formater(_stirrup.GetMass() * _count, EnumDataFormat.KilogramMass).Get(_unitSystem, "{0:0.#}");
    }
}
