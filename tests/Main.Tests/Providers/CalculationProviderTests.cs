/*
 * Integration tests of the IScageCalculationProvider that Bootstrap registers, with every model
 * object resolved through the ServiceLocator. Design lines built by NewDesignLine are computed
 * directly by CalculateDesignLines. Whole projects built by NewProject are computed through
 * Calculate and CalculateModule2. Each such project has an Excel phase source written with NPOI,
 * one envelope and a one-element cage. LoadsResultsService is also tested for its refusal of a
 * cage-wide project with no width. Tests in the "Providers" collection do not run in parallel,
 * which matters because they share the locator.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using NPOI.XSSF.UserModel;
using Providers;
using Providers.Calculation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using Xunit;

namespace Main.Tests.Providers
{
    /// <summary>
    /// The calculation provider Bootstrap registers, calling the kernel process (KernelScage) on its ports of 127.0.0.1.
    /// </summary>
    [Collection("Providers")]
    public class CalculationProviderTests
    {
        /// <summary>
        /// Builds one rectangular line at level -2 m with steel 5 cm from each face.
        /// </summary>
        private static IRectangularDesignParameters NewDesignLine(double mUlsKilonewtonMeters)
        {
            var line = ServiceLocator.Current.GetInstance<IRectangularDesignParameters>();
            line.UlsSituation = EnumUlsSituation.Transient;
            line.SlsSituation = EnumSlsSituation.Frequent;
            line.SteelPositionModule1.Dbottom = Length.FromMeters(0.05);
            line.SteelPositionModule1.Dtop = Length.FromMeters(0.05);
            line.LoadSection.Level = Length.FromMeters(-2);
            // The line's own torsors, as its page fills them: the moment left unset is a zero in kN·m.
            line.LoadSection.Uls.MPos = Torque.FromKilonewtonMeters(mUlsKilonewtonMeters);
            line.LoadSection.Uls.V = Force.FromKilonewtons(100);
            // The SLS moment is the ULS one divided by 1.35; for example, 400 kN·m gives about
            // 296.3 kN·m. The SLS shear of 74 kN is close to 100 / 1.35 ≈ 74.07.
            line.LoadSection.Sls.MPos = Torque.FromKilonewtonMeters(mUlsKilonewtonMeters / 1.35);
            line.LoadSection.Sls.V = Force.FromKilonewtons(74);
            return line;
        }

        [Fact]
        public void Design_lines_are_computed_by_the_kernel_with_the_envelope_sls_limits()
        {
            // The envelope has one zone at level 10 m with a 400 MPa limit on both sides. The
            // first assert shows this limit is written onto the lines, which sit at -2 m.
            var envelope = ServiceLocator.Current.GetInstance<IEnvelope>();
            var zone = ServiceLocator.Current.GetInstance<ISigmaSlsZone>();
            zone.Level = Length.FromMeters(10);
            zone.SigmaSlsLeft = Pressure.FromMegapascals(400);
            zone.SigmaSlsRight = Pressure.FromMegapascals(400);
            zone.WkMaxLeft = Length.FromMillimeters(0.3);
            zone.WkMaxRight = Length.FromMillimeters(0.3);
            envelope.SigmaSlsZones.Add(zone);
            var material = ServiceLocator.Current.GetInstance<IWallMaterial>();
            material.Concrete.ConcreteName = "C30/37";
            var input = new DesignCalculationInput
            {
                WallMaterial = material,
                Envelope = envelope,
                Geometry = new RectangularSectionGeometry { Width = Length.FromMeters(1), Thickness = Length.FromMeters(0.5) },
                DesignParameters = new[] { NewDesignLine(200), NewDesignLine(400) }.ToList()
            };

            var results = ServiceLocator.Current.GetInstance<IScageCalculationProvider>().CalculateDesignLines(input);

            // This assert reads the input line, not a result, so it shows the provider writes the
            // envelope's limit back into the lines it was given.
            Assert.Equal(400, input.DesignParameters[0].SlsSigmaLeft.Megapascals, 6);
            Assert.Equal(2, results.Count);
            Assert.True(results[0].Design.Uls.AsLeft.SquareCentimeters > 5);
            // The second line carries twice the moment (400 against 200 kN·m), so it must need
            // more steel at both ULS and SLS.
            Assert.True(results[1].Design.Uls.AsLeft > results[0].Design.Uls.AsLeft);
            Assert.True(results[1].Design.Sls.AsLeft > results[0].Design.Sls.AsLeft);
            Assert.True(results[0].Design.Uls.Shear.VRdc.Kilonewtons > 0);
        }

        /// <summary>
        /// Lines of Mu 400 kN·m/m and the axial force given on a 1.0 × 0.6 m wall with 25 cm² left and 10 cm² right, each
        /// with its equivalent diameters (zero: left unset), computed without envelope (no crack width limit).
        /// </summary>
        private static List<ISectionResults> CalculateLinesWithPracticalSections(double nUlsKilonewtons, params double[] equivalentDiametersMillimeters)
        {
            var material = ServiceLocator.Current.GetInstance<IWallMaterial>();
            material.Concrete.ConcreteName = "C30/37";
            // One line is built per diameter given, so the number of results equals the number of
            // diameters.
            var lines = equivalentDiametersMillimeters.Select(diameter =>
            {
                var line = NewDesignLine(400);
                line.LoadSection.Uls.N = Force.FromKilonewtons(nUlsKilonewtons);
                // The SLS axial force is the ULS one divided by 1.35; for example, 500 kN gives
                // about 370.4 kN.
                line.LoadSection.Sls.N = Force.FromKilonewtons(nUlsKilonewtons / 1.35);
                line.SlsSigmaLeft = Pressure.FromMegapascals(400);
                line.SlsSigmaRight = Pressure.FromMegapascals(400);
                line.PracticalSteelSectionsSet.AsLeft.Section = Area.FromSquareCentimeters(25);
                line.PracticalSteelSectionsSet.AsRight.Section = Area.FromSquareCentimeters(10);
                line.CrackOpeningInputParameters.EquivalentDiametersSet.Left = Length.FromMillimeters(diameter);
                line.CrackOpeningInputParameters.EquivalentDiametersSet.Right = Length.FromMillimeters(diameter);
                return line;
            }).ToList();
            var input = new DesignCalculationInput
            {
                WallMaterial = material,
                Geometry = new RectangularSectionGeometry { Width = Length.FromMeters(1), Thickness = Length.FromMeters(0.6) },
                DesignParameters = lines
            };
            return ServiceLocator.Current.GetInstance<IScageCalculationProvider>().CalculateDesignLines(input);
        }

        [Fact]
        public void A_line_in_bending_with_compression_comes_back_and_gets_no_crack_width_where_unset_or_not_in_tension()
        {
            // Two lines are built, one with 20 mm diameters and one with 0 (unset). Only the first
            // gets crack results: a positive width on the tensioned side and 0 on the other. The
            // unset line's CrackResults stays null.
            var results = CalculateLinesWithPracticalSections(500, 20, 0);

            Assert.Equal(2, results.Count);
            Assert.All(results, x => Assert.True(x.Design.Uls.AsLeft.SquareCentimeters > 5));
            Assert.True(results[0].SlsCheck.CrackResults.Positive.Wk.Millimeters > 0);
            Assert.Equal(0, results[0].SlsCheck.CrackResults.Negative.Wk.Millimeters);
            Assert.Null(results[1].SlsCheck.CrackResults);
        }

        [Fact]
        public void A_line_whose_practical_sections_cover_the_needed_ones_is_valid_without_a_crack_width_limit()
        {
            // With no axial force the line is in plain bending. Single also checks that exactly
            // one result comes back.
            var result = CalculateLinesWithPracticalSections(0, 20).Single();

            Assert.True(result.SlsCheck.CrackResults.Positive.Wk.Millimeters > 0);
            Assert.True(result.IsUlsValid);
            Assert.True(result.IsSlsValid);
        }

        /// <summary>
        /// A rectangular project whose one phase comes from a one-sheet Excel source (level, moment, shear per metre, used
        /// for both states) and belongs to the selected envelope, with a cage of one element as the user builds it.
        /// </summary>
        private static (IScageFile File, IPhase Phase, IEnvelope Envelope) NewProject(string excelPath)
        {
            // The data sits in rows 2 to 5, with levels 0, -2, -4 and -6 m in column A. Column C
            // holds 50, 150, 250 and 350, and column D holds 40 on every row. Column B is left
            // empty.
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Excavation");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Level");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("m");
            for (int i = 0; i < 4; i++)
            {
                var row = sheet.CreateRow(i + 2);
                row.CreateCell(0).SetCellValue(-2.0 * i);
                row.CreateCell(2).SetCellValue(50 + 100 * i);
                row.CreateCell(3).SetCellValue(40);
            }
            // The workbook must be on disk before ExtractPhases runs further down, because the
            // source points at this path.
            using (var stream = File.Create(excelPath))
                workbook.Write(stream);

            var file = ServiceLocator.Current.GetInstance<IScageFile>();
            var project = file.ProjectCaseManager.CurrentCase.ScageProject;
            project.CalculationParameters.SectionType = WallSectionType.Rectangular;
            project.CalculationParameters.RectangularSectionGeometry.Thickness = Length.FromMeters(0.6);
            project.CalculationParameters.RectangularSectionGeometry.Width = Length.FromMeters(1);
            project.WallMaterial.Concrete.ConcreteName = "C30/37";
            project.Phasage.PhasageParameters.Dtop = Length.FromCentimeters(6);
            project.Phasage.PhasageParameters.Dbottom = Length.FromCentimeters(6);
            project.Phasage.PhasageParameters.MaxCalculationStep = Length.FromMeters(1);

            var source = ServiceLocator.Current.GetInstance<IPhaseSource>();
            source.Number = 1;
            source.PhaseSourceType = EnumPhaseSourceType.Excel;
            source.ExcelSlsPhaseSourceFile = excelPath;
            source.ExcelUlsPhaseSourceFile = excelPath;
            project.Phasage.AddPhaseSource(source);
            var envelope = ServiceLocator.Current.GetInstance<IEnvelope>();
            envelope.Number = 1;
            var zone = ServiceLocator.Current.GetInstance<ISigmaSlsZone>();
            zone.Level = Length.FromMeters(10);
            zone.SigmaSlsLeft = Pressure.FromMegapascals(400);
            zone.SigmaSlsRight = Pressure.FromMegapascals(400);
            envelope.SigmaSlsZones.Add(zone);
            project.Phasage.AddEnvelope(envelope);
            // ExtractPhases reads the Excel file and its out error is ignored. Single requires the
            // file to give exactly one phase.
            var phase = PhasageInfosProvider.GetProvider(source).ExtractPhases(out _).Single();
            phase.RefEnvelope = envelope;
            project.Phasage.AddPhase(phase);
            project.Phasage.SelectedEnvelope = envelope;

            var cage = project.Cage;
            cage.CageProperties.Thickness = Length.FromMeters(0.5);
            cage.CageProperties.Width = Length.FromMeters(0.9);
            cage.CageProperties.MaxElementLength = Length.FromMeters(12);
            cage.CageProperties.MaxLongitudinalBarLength = Length.FromMeters(12);
            cage.SetBarItemsCount(2, () => new BarGroupPosition(cage));
            // The element spans 0 to -6 m, the same range as the Excel levels.
            var element = new RectangularCageElement(cage) { Ztop = Length.Zero, Zbottom = Length.FromMeters(-6) };
            cage.AddCageElement(element);
            element.AddTransversalZone(new RectangularTransversalZone(element) { Ztop = Length.Zero, Spacing = Length.FromMeters(0.2) });
            foreach (var code in new[] { "L1-2A", "R1-2A" })
            {
                var bar = new RectangularLongitudinalBar(element, ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA25"))
                    { Ztop = Length.Zero, Zbottom = Length.FromMeters(-6) };
                element.AddLongitudinalBar(bar, false);
                bar.PositionCode = code;
            }
            return (file, phase, envelope);
        }

        [Fact]
        public void Calculate_reloads_the_phase_loads_from_their_source_and_computes_the_selected_envelope()
        {
            // The file gets a unique temporary path and is deleted in finally even if the test
            // fails.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                var (file, phase, envelope) = NewProject(path);

                // Wait blocks until the calculation task ends, so the asserts see its results.
                ServiceLocator.Current.GetInstance<IScageCalculationProvider>().Calculate(true, file).Wait();

                // Four loads, one per Excel data row, show the phase was reloaded from its source.
                Assert.Equal(4, phase.LoadsSection.Count);
                Assert.False(envelope.HasChanged);
                var results = phase.PhaseResult.LoadResults.Cast<ILoadsSectionResultsModule1>().ToList();
                // Only "at least 4" is required, so the results may outnumber the loads.
                Assert.True(results.Count >= 4);
                var top = results.First(r => r.Loads.Level.Meters == 0);
                var bottom = results.First(r => r.Loads.Level.Meters == -6);
                Assert.True(top.RequiredSteelSectionsUls.AsLeft.Section.SquareCentimeters > 0);
                // The bottom row, at -6 m, carries 350 against 50 at level 0, so its ULS steel on
                // the left must be larger.
                Assert.True(bottom.RequiredSteelSectionsUls.AsLeft.Section > top.RequiredSteelSectionsUls.AsLeft.Section);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Loads_of_a_cage_wide_project_without_its_width_are_refused_and_left_unchanged()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                var (file, phase, _) = NewProject(path);
                var project = file.ProjectCaseManager.CurrentCase.ScageProject;
                // The project is switched to the cage work width while its section width is zero.
                project.WorkWidth = EnumWorkWidth.Cage;
                project.CalculationParameters.RectangularSectionGeometry.Width = Length.Zero;
                int loadCount = phase.LoadsSection.Count;

                // Loading is refused with the localised "CheckCageWidth" message, and the phase
                // keeps the loads it had.
                LoadsResultsService.LoadsResults(project, out string error);

                Assert.Equal(global::SydeNo.Localisation.LocalizationProvider.Get("CheckCageWidth"), error);
                Assert.Equal(loadCount, phase.LoadsSection.Count);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CalculateModule2_computes_the_envelopes_then_checks_the_cage()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                var (file, phase, envelope) = NewProject(path);
                var cage = file.ProjectCaseManager.CurrentCase.ScageProject.Cage;

                // After Wait the test checks four things: the phase has results, the envelope has
                // exactly one Module2 result, the cage has results and the cage is no longer
                // marked changed.
                ServiceLocator.Current.GetInstance<IScageCalculationProvider>().CalculateModule2(true, file, true).Wait();

                Assert.NotNull(phase.PhaseResult);
                Assert.Single(envelope.Module2Results);
                Assert.NotNull(cage.CageResults);
                Assert.False(cage.HasChanged);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
