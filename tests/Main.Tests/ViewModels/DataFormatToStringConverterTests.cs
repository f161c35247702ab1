using System;
using Providers.DataFormater;
using SydeNo.ModelUtils;
using ViewModels.Shared;
using Xunit;

namespace Main.Tests.ViewModels
{
    public class DataFormatToStringConverterTests
    {
        [Fact]
        public void Chart_unit_labels_follow_the_format_and_the_unit_system()
        {
            Assert.Equal("m", DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, EnumUnitSystem.Metric));
            Assert.Equal("ft", DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, EnumUnitSystem.Imperial));
            // Steel per metre is built from the area and length labels.
            Assert.Equal("cm²/m", DataFormatToStringConverter.Convert(EnumDataFormat.SquareCentimeterAreaPerMeter, EnumUnitSystem.Metric));
            Assert.Equal("%", DataFormatToStringConverter.Convert(EnumDataFormat.RatioSafety, EnumUnitSystem.Metric));
            Assert.Equal("", DataFormatToStringConverter.Convert(EnumDataFormat.Percent, EnumUnitSystem.Metric));
            // A format the converter has no label for is refused rather than shown without a unit.
            Assert.Throws<ArgumentOutOfRangeException>(() => DataFormatToStringConverter.Convert(EnumDataFormat.KilogramMass, EnumUnitSystem.Metric));
        }
    }
}
