/*
 * Presents one ring entry of a circular cage listing as display strings, formatted through
 * DataFormater in the given unit system. The count passed in is the number of identical rings; the
 * totals multiply the single-ring length and mass by it, so 2.5 m per ring with 10 rings is 25 m
 * before formatting.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using SydeNo.Localisation;
using SydeNo.ModelUtils;

namespace ViewModels.ViewModel.Listing.CircularCage
{
    public class RingElementListingLine : IElementListingLine
    {
        private readonly IRing _ring;
        private readonly int _count;
        private readonly EnumUnitSystem _unitSystem;

        public RingElementListingLine(IRing ring, int count, string number, EnumUnitSystem unitSystem)
        {
            Number = number;
            _unitSystem = unitSystem;
            _ring = ring;
            _count = count;
        }

        public string Number { get; }

        /// <summary>
        /// Type, name and diameter fall back to an en dash when the ring has no bar type.
        /// </summary>
        public string Type => _ring.BarType?.Type ?? "–";

        public string Name => _ring.BarType?.Name ?? "–";

        public string ElementType => LocalizationProvider.Get("Ring");

        public string Diameter =>
            _ring.BarType == null ? "–" :
            DataFormater.Formater(_ring.BarType.NominalDiameter, EnumDataFormat.D2MilimeterLength).Get(_unitSystem) ?? "–";

        public string Amount => _count.ToString();

        public string Length =>
            DataFormater.Formater(_ring.GetTotalNeededBarLength(), EnumDataFormat.MeterLength).Get(_unitSystem);

        public IEnumerable<string> Dimensions => null;

        /// <summary>
        /// Empty rather than a dash when the ring has no folding.
        /// </summary>
        public string Mandrel =>
            _ring.Folding == null ? "" :
            DataFormater.Formater(_ring.Folding.Mandrel, EnumDataFormat.D2MilimeterLength).Get(_unitSystem) ?? "";

        public string TotalLength =>
            DataFormater.Formater(_ring.GetTotalNeededBarLength() * _count, EnumDataFormat.MeterLength)
                .Get(_unitSystem);

        /// <summary>
        /// The mass is shown with at most one decimal, so 12.34 appears as 12.3.
        /// </summary>
        public string TotalMass =>
            DataFormater.Formater(_ring.GetMass() * _count, EnumDataFormat.KilogramMass).Get(_unitSystem, "{0:0.#}");
    }
}
