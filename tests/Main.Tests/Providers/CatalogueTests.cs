using System.Linq;
using CommonServiceLocator;
using Providers.Module2;
using ScageBusinessLibrary.Shared;
using Xunit;

namespace Main.Tests.Providers
{
    /// <summary>
    /// Bar types and foldings read from ScageCatalog.xlsx beside the program by the providers Bootstrap registers.
    /// </summary>
    [Collection("Providers")]
    public class CatalogueTests
    {
        [Fact]
        public void Bar_types_and_foldings_come_from_the_catalogue()
        {
            var barTypes = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
            Assert.Equal(new[] { "HA6", "HA8", "HA10", "HA12", "HA14", "HA16", "HA20", "HA25", "HA32", "HA40" }, barTypes.GetBarTypes());
            var ha16 = barTypes.GetBarTypeByName("HA16");
            Assert.Equal(16, ha16.NominalDiameter.Millimeters, 6);
            Assert.Equal(2.011, ha16.NominalSection.SquareCentimeters, 3);
            Assert.Equal(1.578, ha16.LinearMass.Kilograms, 3);
            Assert.Equal(64, ha16.MinimalMandrel.Millimeters, 6);
            // An unknown name gives the first bar type.
            Assert.Equal("HA6", barTypes.GetBarTypeByName("HA99").Name);

            var hoops = ServiceLocator.Current.GetInstance<IHoopFoldingProvider>();
            Assert.Equal(new[] { "Folding_1", "Folding_2", "Folding_3", "Folding_4" }, hoops.GetFoldings());
            Assert.Equal(160, hoops.GetFoldingByName("Folding_2").Mandrel.Millimeters, 6);
            // Only the foldings whose mandrel is at least the bar's minimal one (140 mm for HA20).
            Assert.Equal(new[] { "Folding_2", "Folding_3", "Folding_4" }, hoops.GetFoldings(barTypes.GetBarTypeByName("HA20")));
            Assert.Equal(4, ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>().GetFoldings().Count);
            Assert.Equal(50, ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>().GetFoldingByName("Folding_1").AdditionalLength.Millimeters, 6);
            Assert.Equal("Folding_1", ServiceLocator.Current.GetInstance<IRingFoldingProvider>().GetFirstFolding().Name);
        }
    }
}
