/*
 * Checks the formatters that Formater gives for Length, Pressure and Torque: the text shown in
 * each unit system, the reading of text, and GetDouble. The culture is set to invariant so the
 * decimal separator is "."; it is restored in finally.
 */
using System.Globalization;
using Providers.DataFormater;
using SydeNo.ModelUtils;
using UnitsNet;
using Xunit;

namespace Main.Tests.Providers
{
    public class DataFormaterTests
    {
        [Fact]
        public void Values_are_shown_and_read_in_the_units_of_each_unit_system()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var length = Length.FromMeters(2.5).Formater(EnumDataFormat.MeterLength);
                Assert.Equal("2.50", length.Get(EnumUnitSystem.Metric));
                // 2.5 m / 0.3048 ≈ 8.202 ft, shown with two decimals.
                Assert.Equal("8.20", length.Get(EnumUnitSystem.Imperial));
                Assert.Equal(0.9144, length.FromString("3", EnumUnitSystem.Imperial).Meters, 6);
                Assert.Equal(0, length.FromString("", EnumUnitSystem.Metric).Meters);
                // Empty text reads as zero, while unreadable text leaves the current 2.5 m
                // unchanged.
                Assert.Equal(2.5, length.FromString("not a number", EnumUnitSystem.Metric).Meters);

                var pressure = Pressure.FromMegapascals(25).Formater(EnumDataFormat.MegaPascalPressure);
                Assert.Equal("25.0 MPa", pressure.Get(EnumUnitSystem.Metric) + " " + PressureDataFormater.GetUnit(EnumUnitSystem.Metric));
                // 25 MPa / 47.88 kPa ≈ 522 kips per square foot.
                Assert.Equal("522", pressure.Get(EnumUnitSystem.Imperial));

                var torque = Torque.FromKilonewtonMeters(120).Formater(EnumDataFormat.KiloNewtonMeterTorque);
                Assert.Equal(120, torque.GetDouble(EnumUnitSystem.Metric), 6);
                Assert.Equal(Torque.FromKilonewtonMeters(120).KilopoundForceFeet, torque.GetDouble(EnumUnitSystem.Imperial), 6);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
