/*
 * Two listing rows for a rectangular cage element: one for a longitudinal bar and one for a
 * cross-tie, each giving the IElementListingLine columns as strings. Every value is computed from
 * the wrapped object on each read and formatted in the unit system given at construction. When the
 * bar type is absent, the type, name and diameter columns show a dash.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using System;
using System.Collections.Generic;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace ViewModels.ViewModel.Listing.RectangularCage
{
    public class RectangularBarElementListingLine: IElementListingLine
    {
        public RectangularBarElementListingLine(IRectangularLongitudinalBar longitudinalBar, string number, EnumUnitSystem unitSystem)
        {
            Number = number;
            _unitSystem = unitSystem;
            _longitudinalBar = longitudinalBar;
        }
        private readonly IRectangularLongitudinalBar _longitudinalBar;
        private readonly EnumUnitSystem _unitSystem;

        public string Number { get; }
        /// <summary>
        /// BarType may be null, and the dash keeps the column filled.
        /// </summary>
        public string Type => _longitudinalBar.BarType?.Type ?? "–";
        public string Name => _longitudinalBar.BarType?.Name ?? "–";
        public string ElementType => LocalizationProvider.Get($"Bar");
        public string Diameter => _longitudinalBar.BarType?.NominalDiameter.Formater(EnumDataFormat.MilimeterLength).Get(_unitSystem) ?? "–";
        /// <summary>
        /// Amount is the number of bar items in this longitudinal bar; a null item collection shows
        /// "-".
        /// </summary>
        public string Amount => _longitudinalBar.BarItems?.Count.ToString() ?? "-";
        /// <summary>
        /// Length is the vertical span Ztop minus Zbottom, while TotalLength below comes from
        /// GetTotalNeededBarLength instead.
        /// </summary>
        public string Length => (_longitudinalBar.Ztop - _longitudinalBar.Zbottom).Formater(EnumDataFormat.MeterLength).Get(_unitSystem);
        public IEnumerable<string> Dimensions => new List<string> { $"{LocalizationProvider.Get("Length")} = {Length}" };
        public string Mandrel => $"–";
        public string TotalLength => _longitudinalBar.GetTotalNeededBarLength().Formater(EnumDataFormat.MeterLength).Get(_unitSystem);
        /// <summary>
        /// Mass is shown with the "{0:0.#}" pattern, at most one decimal, as in the bar synthesis
        /// totals.
        /// </summary>
        public string TotalMass => _longitudinalBar.GetMass().Formater(EnumDataFormat.KilogramMass).Get(_unitSystem, "{0:0.#}");
    }

    public class CrossTieElementListingLine : IElementListingLine
    {
        /// <summary>
        /// count is how many identical cross-ties this row stands for; it scales TotalLength and
        /// TotalMass but not Length.
        /// </summary>
        public CrossTieElementListingLine(ICrossTie crossTie, int count, string number, EnumUnitSystem unitSystem)
        {
            Number = number;
            _unitSystem = unitSystem;
            _crossTie = crossTie;
            _count = count;
        }

        private readonly ICrossTie _crossTie;
        private readonly int _count;
        private readonly EnumUnitSystem _unitSystem;

        public string Number { get; }
        public string Type => _crossTie.BarType?.Type ?? "–";
        public string Name => _crossTie.BarType?.Name ?? "–";
        public string ElementType => LocalizationProvider.Get("CrossTie");
        public string Diameter => _crossTie.BarType?.NominalDiameter.Formater(EnumDataFormat.MilimeterLength).Get(_unitSystem) ?? "–";
        public string Amount => _count.ToString();
        /// <summary>
        /// This is the needed length of a single cross-tie. With count 4 and 0.8 m each,
        /// TotalLength shows 3.2 m.
        /// </summary>
        public string Length => _crossTie.GetTotalNeededBarLength().Formater(EnumDataFormat.MeterLength).Get(_unitSystem);
        /// <summary>
        /// The only dimension listed is the cross-tie's axial height, labelled with the localized
        /// "Height" text.
        /// </summary>
        public IEnumerable<string> Dimensions => new List<string> { $"{LocalizationProvider.Get("Height")} = {_crossTie.GetAxialHeight().Formater(EnumDataFormat.MeterLength).Get(_unitSystem)}"
        };
        /// <summary>
        /// With no folding, the mandrel column is empty instead of showing a dash.
        /// </summary>
        public string Mandrel => _crossTie.Folding?.Mandrel.Formater(EnumDataFormat.MilimeterLength).Get(_unitSystem) ?? "";
        public string TotalLength => (_crossTie.GetTotalNeededBarLength() * _count).Formater(EnumDataFormat.MeterLength).Get(_unitSystem);
        /// <summary>
        /// The mass of one cross-tie is multiplied by count before formatting, and shown with at
        /// most one decimal.
        /// </summary>
        public string TotalMass => (_crossTie.GetMass() * _count).Formater(EnumDataFormat.KilogramMass).Get(_unitSystem, "{0:0.#}");

    }
}
