/*
 * Checks that CloneService duplicates a case drawn from the service container: the copy is a fresh
 * container instance, filled from the source. The copy keeps top-level values and nested material
 * settings, and a nested value changed on the copy leaves the source untouched.
 */
using CommonServiceLocator;
using Main.Tests.Providers;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using ViewModels.Shared;
using Xunit;

namespace Main.Tests.ViewModels
{
    [Collection("Providers")]
    public class CloneServiceTests
    {
        /// <summary>
        /// The fixture is accepted but not used; the test reaches the container through
        /// ServiceLocator.
        /// </summary>
        public CloneServiceTests(ProvidersFixture fixture)
        {
        }

        [Fact]
        public void Duplicated_case_carries_the_values_and_shares_no_object_with_its_source()
        {
            // As the case manager duplicates a case: a fresh case from the container is filled from the source.
            var source = ServiceLocator.Current.GetInstance<IScageCase>();
            source.Name = "Quay wall";
            source.IsFavorite = true;
            source.ScageProject.WallMaterial.StandardAnnex = StandardAnnexEnum.Belgian;
            source.ScageProject.WallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaC = 1.7;

            // The factory supplies the target object, and Clone copies the source's values into
            // it.
            var copy = CloneService.Clone(source, () => ServiceLocator.Current.GetInstance<IScageCase>());

            Assert.NotSame(source, copy);
            Assert.Equal("Quay wall", copy.Name);
            Assert.True(copy.IsFavorite);
            Assert.Equal(StandardAnnexEnum.Belgian, copy.ScageProject.WallMaterial.StandardAnnex);
            Assert.Equal(1.7, copy.ScageProject.WallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaC);

            // The source still reads 1.7 afterwards, so the partial factor objects under the copy
            // are distinct from the source's.
            copy.ScageProject.WallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaC = 1.2;
            Assert.Equal(1.7, source.ScageProject.WallMaterial.PartialFactors[EnumUlsSituation.Transient].GammaC);
        }
    }
}
