/*
 * Builds one listing row for a longitudinal bar of a circular cage. It counts the bar's items
 * whose bar type name matches this row's bar type, and takes one bar's length as the bar's top
 * elevation minus its bottom elevation. Total length and total mass multiply that single length by
 * the count. Text values are formatted for the chosen unit system, and a dash stands in where
 * there is no bar type.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;
using System.Linq;
using SydeNo.ModelUtils;
using SydeNo.Localisation;

namespace ViewModels.ViewModel.Listing.CircularCage
{
    public class CircularBarElementListingLine : IElementListingLine
    {
        private readonly ICircularLongitudinalBar _longitudinalBar;
        private readonly EnumUnitSystem _unitSystem;
        private readonly IBarType _barType;

        public CircularBarElementListingLine(ICircularLongitudinalBar longitudinalBar, IBarType barType, string number, EnumUnitSystem unitSystem)
        {
            Number = number;
            _unitSystem = unitSystem;
            _longitudinalBar = longitudinalBar;
            _barType = barType;
        }

        public string Number { get; private set; }

        public string Type => _barType?.Type ?? "–";

        public string Name => _barType?.Name ?? "–";

        public string ElementType => LocalizationProvider.Get("Bar");

        public string Diameter => _barType == null ? "–" : DataFormater.Formater(_barType.NominalDiameter, EnumDataFormat.MilimeterLength).Get(_unitSystem, "") ?? "–";

        /// <summary>
        /// Items are matched on the bar type Name, not on object identity. A null BarItems gives 0.
        /// For example, 12 items of which 8 share the name gives 8.
        /// </summary>
        private int _amount => _longitudinalBar.BarItems?.Count(x => x.BarType.Name == _barType.Name) ?? 0;
        public string Amount => _amount.ToString() ?? "-";
        /// <summary>
        /// For example, Ztop 6 m and Zbottom 0.5 m give 5.5 m per bar.
        /// </summary>
        private UnitsNet.Length _length => _longitudinalBar.Ztop - _longitudinalBar.Zbottom;
        public string Length => DataFormater.Formater(_length, EnumDataFormat.MeterLength).Get(_unitSystem, "");

        public IEnumerable<string> Dimensions => new List<string>() { $"{LocalizationProvider.Get("Length")} = {Length}" };

        public string Mandrel => "–";

        public string TotalLength => DataFormater.Formater(_length * _amount, EnumDataFormat.MeterLength).Get(_unitSystem, "");

        /// <summary>
        /// The mass is the linear mass times the count times the length in metres. For example, a
        /// linear mass of 2 with 8 bars of 5.5 m gives 88, shown with at most one decimal.
        /// </summary>
        public string TotalMass => DataFormater.Formater(_barType.LinearMass * _amount * _length.Meters, EnumDataFormat.KilogramMass).Get(_unitSystem, "{0:0.#}");
    }
}
