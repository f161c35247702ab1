/*
 * Holds one bar type's listing row: its name, mass per length, and running totals of length and
 * mass. Each value is kept as a UnitsNet quantity and also exposed as text in the unit system
 * fixed at construction; the texts are recomputed on every read, so they follow later changes to
 * the totals.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;
using WPFLocalizeExtension.Extensions;

namespace ViewModels.ViewModel.Listing
{
    public class BarSynthesis : IBarSynthesis
    {
        private readonly EnumUnitSystem _unitSystem;

        public BarSynthesis(EnumUnitSystem unitSystem)
        {
            _unitSystem = unitSystem;
        }

        public string Name { get; set; }

        public string LinearMassText
        {
            get { return DataFormater.Formater(LinearMass, EnumDataFormat.KilogramMass).Get(_unitSystem); }
        }

        public string TotalLengthText
        {
            get { return DataFormater.Formater(TotalLength, EnumDataFormat.MeterLength).Get(_unitSystem); }
        }

        public string TotalMassText
        {
            // Only total mass uses the "{0:0.#}" pattern, which shows at most one decimal.
            get { return DataFormater.Formater(TotalMass, EnumDataFormat.KilogramMass).Get(_unitSystem, "{0:0.#}"); }
        }

        public Mass LinearMass { get; set; }

        public Length TotalLength { get; set; }

        public Mass TotalMass { get; set; }
    }
}
