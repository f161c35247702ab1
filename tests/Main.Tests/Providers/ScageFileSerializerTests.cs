/*
 * Builds a small project of either section type through the service locator and saves it with the
 * file's serializer proxy. It then opens the saved file into a fresh file, the same way the main
 * view model does, and checks chosen values from the settings, loads, cage and results. Finally it
 * saves the reopened file and compares the text with the first save, so any value that is lost or
 * changed on the way through shows up as a difference. The tests run in the "Providers"
 * collection, which supplies the container these resolves go through.
 */
using System.IO;
using System.Linq;
using CommonServiceLocator;
using Providers.Files;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using UnitsNet;
using Xunit;

namespace Main.Tests.Providers
{
    /// <summary>
    /// A project saved to a file and opened again as the main view model does (a new file from the container, its cases
    /// cleared, DeserializeFromFile), then saved again: the second file is the first one.
    /// </summary>
    [Collection("Providers")]
    public class ScageFileSerializerTests
    {
        /// <summary>
        /// Sets both the rectangular and the circular geometry, and both kinds of loads on each
        /// level, whatever the section type. Only the cage of the chosen type is filled, and only
        /// the circular case also gets a calculation result. The round trip therefore covers data
        /// for the type not in use as well.
        /// </summary>
        private static IScageFile NewFile(WallSectionType sectionType)
        {
            // A new file comes from the container with a current case already present, so its
            // project can be filled in place.
            var file = ServiceLocator.Current.GetInstance<IScageFile>();
            file.ProjectInfos.Name = "Quay wall";
            var project = file.ProjectCaseManager.CurrentCase.ScageProject;
            project.CalculationParameters.SectionType = sectionType;
            project.CalculationParameters.RectangularSectionGeometry.Thickness = Length.FromMeters(0.8);
            project.CalculationParameters.RectangularSectionGeometry.Width = Length.FromMeters(2.4);
            project.CalculationParameters.CircularSectionGeometry.Diameter = Length.FromMeters(1.2);
            project.WallMaterial.Concrete.ConcreteName = "C35/45";
            project.WallMaterial.Concrete.Fck = Pressure.FromMegapascals(35);
            project.WallMaterial.Steel.Fyk = Pressure.FromMegapascals(450);

            var source = ServiceLocator.Current.GetInstance<IPhaseSource>();
            source.Number = 1;
            source.PhaseSourceType = EnumPhaseSourceType.Excel;
            project.Phasage.AddPhaseSource(source);
            var envelope = ServiceLocator.Current.GetInstance<IEnvelope>();
            envelope.Name = "Env 1";
            envelope.Number = 1;
            project.Phasage.AddEnvelope(envelope);
            // The phase points at the envelope added above and names its source by id; both links
            // have to survive the read back.
            var phase = ServiceLocator.Current.GetInstance<IPhase>();
            phase.Name = "Excavation";
            phase.Number = 1;
            phase.PhaseSourceId = "EX1";
            phase.RefEnvelope = envelope;
            // Three levels at 0, -1 and -2 m. For i = 2, the ULS MPos is 102 kN·m and the circular
            // SLS Vy is 5 + 2 = 7 kN; these are the values checked after reopening.
            for (int i = 0; i < 3; i++)
            {
                var uls = new Torsor { MPos = Torque.FromKilonewtonMeters(100 + i), MNeg = Torque.Zero, N = Force.FromKilonewtons(10), V = Force.FromKilonewtons(20 + i) };
                var sls = new Torsor { MPos = Torque.FromKilonewtonMeters(70 + i), MNeg = Torque.Zero, N = Force.FromKilonewtons(7), V = Force.FromKilonewtons(14 + i) };
                phase.LoadsSection.Add(new LoadsSection(uls, sls) { Level = Length.FromMeters(-i) });
                var circular = new CircularLoadsSection { Number = i + 1, Level = Length.FromMeters(-i) };
                circular.UlsTorsor.FillWith(0);
                circular.SlsTorsor.FillWith(0);
                circular.UlsTorsor.MxPos = Torque.FromKilonewtonMeters(50 + i);
                circular.SlsTorsor.Vy = Force.FromKilonewtons(5 + i);
                phase.CircularLoadsSection.Add(circular);
            }
            // As the loads of a source are read for the section type.
            phase.FillAvailableBendingModes(sectionType == WallSectionType.Circular);
            project.Phasage.AddPhase(phase);

            if (sectionType == WallSectionType.Rectangular)
            {
                // The element runs from 0 down to -10 m, and the bar from -0.5 to -9.5 m lies
                // inside it.
                var element = new RectangularCageElement(project.Cage) { Number = 1, Ztop = Length.FromMeters(0), Zbottom = Length.FromMeters(-10) };
                project.Cage.AddCageElement(element);
                // Bar types and foldings are looked up by name from the Excel providers. The tests
                // check these names after reopening, so the references must be read back by name.
                var bar = new RectangularLongitudinalBar(element, ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA20"))
                {
                    Ztop = Length.FromMeters(-0.5),
                    Zbottom = Length.FromMeters(-9.5)
                };
                element.AddLongitudinalBar(bar, false);
                var zone = new RectangularTransversalZone(element) { Ztop = Length.FromMeters(-1), Spacing = Length.FromMeters(0.2) };
                zone.HoopItems.Add(new Hoop(project.Cage, ServiceLocator.Current.GetInstance<global::Providers.Module2.IHoopFoldingProvider>().GetFoldingByName("Folding_2"),
                    ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA12")));
                element.AddTransversalZone(zone);
            }
            else
            {
                var element = new CircularCageElement(project.CircularCage) { Number = 1, Ztop = Length.FromMeters(0), Zbottom = Length.FromMeters(-12) };
                project.CircularCage.AddCageElement(element);
                // Twelve HA25 bars, the first at 15°. Laid evenly around the circle they are 360 /
                // 12 = 30° apart, so bar 1 sits at 45°, as the test asserts.
                var wizard = new CircularLongitudinalBarWizard(ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA25"))
                {
                    N = 12,
                    Position = Length.FromMeters(0.07),
                    AlphaZero = Angle.FromDegrees(15)
                };
                var bar = new CircularLongitudinalBar(element, wizard) { Ztop = Length.FromMeters(-0.2), Zbottom = Length.FromMeters(-11.8) };
                // The wizard lays the bars from the circular geometry, whose 1.2 m diameter was
                // set at the top of the method.
                bar.CreateBarsUsingWizard(project.CalculationParameters.CircularSectionGeometry);
                element.AddLongitudinalBar(bar, false);
                var ring = new Ring(project.CircularCage, ServiceLocator.Current.GetInstance<IRingFoldingProvider>().GetFoldingByName("Folding_3"),
                    ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA14"));
                element.AddTransversalZone(new CircularTransversalZone(element, ring) { Ztop = Length.FromMeters(-0.5), Spacing = Length.FromMeters(0.25), NumberOfBars = 2 });

                // A level as a calculation leaves it: its ULS moment capacity and a point of its interaction diagram.
                var result = ServiceLocator.Current.GetInstance<ICircularLoadSectionResult>();
                result.UlsCircularResults.AllowableBending = Torque.FromKilonewtonMeters(123);
                var segment = ServiceLocator.Current.GetInstance<IInteractionDiagramSegment>();
                segment.Points.Add(new ResistantResultantTorsor { N = Force.FromMeganewtons(2), M = Torque.FromMeganewtonMeters(1) });
                result.UlsCircularResults.UlsInteractionDiagram.UlsPositiveInteractionDiagram.Add(segment);
                // The result is only set on the circular side, so only that case exercises the
                // serialization of results and interaction diagrams.
                phase.CircularPhaseResult = new CircularPhaseResult();
                phase.CircularPhaseResult.LoadResults.Add(result);
            }
            return file;
        }

        /// <summary>
        /// Saves to the path and reads the whole file back as text, so that two saves can be
        /// compared as plain strings.
        /// </summary>
        private static string SaveToText(IScageFile file, string path)
        {
            file.GetSerializerProxy().Serialize<ISerializerProxy<IScageFile>, IScageFile>(path);
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Follows the main view model's open sequence. The new file already holds a case, so the
        /// cases are cleared first and the cases read from disk are the only ones left; the test
        /// relies on this when it calls Single().
        /// </summary>
        private static IScageFile Open(string path)
        {
            var file = ServiceLocator.Current.GetInstance<IScageFile>();
            file.ProjectCaseManager.Cases.Clear();
            file.GetSerializerProxy().DeserializeFromFile<ISerializerProxy<IScageFile>, IScageFile>(path);
            return file;
        }

        [Theory]
        [InlineData(WallSectionType.Rectangular)]
        [InlineData(WallSectionType.Circular)]
        public void Project_saved_and_opened_again_is_read_back_equal(WallSectionType sectionType)
        {
            // A random name in the temp folder keeps runs apart, and the section type in the name
            // tells the two theory cases apart.
            var path = Path.Combine(Path.GetTempPath(), $"round-trip-{sectionType}-{Path.GetRandomFileName()}.scg");
            // ChangeExtension replaces only the last extension. For example,
            // "round-trip-Circular-ab12cd34.ef5.scg" becomes
            // "round-trip-Circular-ab12cd34.ef5.again.scg".
            var again = Path.ChangeExtension(path, ".again.scg");
            try
            {
                var saved = SaveToText(NewFile(sectionType), path);
                var opened = Open(path);

                var project = opened.ProjectCaseManager.Cases.Single().ScageProject;
                Assert.Equal("Quay wall", opened.ProjectInfos.Name);
                Assert.Equal(sectionType, project.CalculationParameters.SectionType);
                Assert.Equal("C35/45", project.WallMaterial.Concrete.ConcreteName);
                // The third argument of Assert.Equal is the number of decimal places compared,
                // here 6.
                Assert.Equal(450, project.WallMaterial.Steel.Fyk.Megapascals, 6);
                var phase = project.Phasage.Phases.Single();
                Assert.Equal("Excavation", phase.Name);
                // Index 2 is the level built with i = 2, at -2 m.
                Assert.Equal(102, phase.LoadsSection[2].Uls.MPos.KilonewtonMeters, 6);
                Assert.Equal(7, phase.CircularLoadsSection[2].SlsTorsor.Vy.Kilonewtons, 6);
                if (sectionType == WallSectionType.Rectangular)
                {
                    Assert.Equal("HA20", project.Cage.CageElementItems.Single().GetLongitudinalBarItems().Single().BarType.Name);
                    Assert.Equal("Folding_2", project.Cage.CageElementItems.Single().GetTransversalZoneItems().Single().HoopItems.Single().Folding.Name);
                }
                else
                {
                    var bar = project.CircularCage.CageElementItems.Single().GetLongitudinalBarItems().Single();
                    Assert.Equal(12, bar.BarItems.Count);
                    Assert.Equal(15 + 30, bar.BarItems[1].PolarAngle.Degrees, 6);
                    Assert.Equal("Folding_3", project.CircularCage.CageElementItems.Single().GetTransversalZoneItems().Single().Ring.Folding.Name);
                    var uls = phase.CircularPhaseResult.LoadResults.Single().UlsCircularResults;
                    Assert.Equal(123, uls.AllowableBending.KilonewtonMeters, 6);
                    Assert.Equal(1, uls.UlsInteractionDiagram.UlsPositiveInteractionDiagram.Single().Points.Single().M.MeganewtonMeters, 6);
                }

                // The first save comes from the built file, the second from the reopened one.
                // Equal text means everything written was read back into the same values.
                Assert.Equal(saved, SaveToText(opened, again));
            }
            finally
            {
                // File.Delete does not throw on a missing file, so this cleanup also works if the
                // test failed before a save.
                File.Delete(path);
                File.Delete(again);
            }
        }
    }
}
