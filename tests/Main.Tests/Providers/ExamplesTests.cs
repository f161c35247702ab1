/*
 * Each test case opens one example project shipped with the program from the Exemples folder under
 * AppContext.BaseDirectory, as the program does. It checks the single case's name and section
 * type, the phase count, and that every phase references the same single envelope. It also checks
 * each phase's load count and that some load has a positive ULS moment. A rectangular project is
 * read through LoadsSection and MPos. A circular one is read through CircularLoadsSection and
 * MyPos.
 */
using System;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using Providers.Files;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using Xunit;

namespace Main.Tests.Providers
{
    /// <summary>
    /// The example projects shipped beside the program (Exemples, copied beside the tests as well), opened as the main
    /// view model opens a project: each reads back its case, its section, its phases with their loads and its envelope.
    /// </summary>
    [Collection("Providers")]
    public class ExamplesTests
    {
        [Theory]
        [InlineData("Rectangular wall.scg", WallSectionType.Rectangular, 3, 13)]
        [InlineData("Circular pile.scg", WallSectionType.Circular, 2, 16)]
        public void Shipped_example_opens_with_its_case_its_phases_and_their_envelope(string name, WallSectionType sectionType, int phases, int levels)
        {
            var file = ServiceLocator.Current.GetInstance<IScageFile>();
            // The cases are cleared first, so the Single call below counts only the case read from
            // the file.
            file.ProjectCaseManager.Cases.Clear();
            file.GetSerializerProxy().DeserializeFromFile<ISerializerProxy<IScageFile>, IScageFile>(Path.Combine(AppContext.BaseDirectory, "Exemples", name));

            var scageCase = file.ProjectCaseManager.Cases.Single();
            Assert.Equal("Case 1", scageCase.Name);
            var project = scageCase.ScageProject;
            Assert.Equal(sectionType, project.CalculationParameters.SectionType);
            Assert.Equal(phases, project.Phasage.Phases.Count);
            var envelope = project.Phasage.Envelopes.Single();
            foreach (var phase in project.Phasage.Phases)
            {
                // Assert.Same checks that each phase holds the very envelope instance, not just an
                // equal one.
                Assert.Same(envelope, phase.RefEnvelope);
                if (sectionType == WallSectionType.Rectangular)
                {
                    Assert.Equal(levels, phase.LoadsSection.Count);
                    Assert.Contains(phase.LoadsSection, l => l.Uls.MPos.KilonewtonMeters > 0);
                }
                else
                {
                    Assert.Equal(levels, phase.CircularLoadsSection.Count);
                    Assert.Contains(phase.CircularLoadsSection, l => l.UlsTorsor.MyPos.KilonewtonMeters > 0);
                }
            }
        }
    }
}
