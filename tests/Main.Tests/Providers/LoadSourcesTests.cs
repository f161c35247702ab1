/*
 * Checks that each kind of load source is read into phases and level-by-level loads through the
 * provider `PhasageInfosProvider.GetProvider` picks for it. The sources are Excel workbook pairs,
 * a zipped pile-program result (single pile or pile group) and a Krea XML project. Each test
 * writes its input files into its own temporary folder, builds a source from the service locator
 * and calls `ExtractPhases` before asking for loads of a returned phase. It then traces the loads
 * back to the written cell or record values, scaled by width and partial factor. The xUnit
 * collection keeps these tests from running in parallel with the other tests of the "Providers"
 * collection.
 */
using System;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Providers;
using Providers.Excel;
using Providers.Shared;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using UnitsNet;
using Xunit;

namespace Main.Tests.Providers
{
    /// <summary>
    /// Phases and their loads read from each kind of load source, through the provider PhasageInfosProvider chooses for the
    /// source, on small files made here.
    /// </summary>
    [Collection("Providers")]
    public class LoadSourcesTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh folder of its
        /// own.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("load-sources").FullName;

        /// <summary>
        /// The delete is recursive, so the workbooks, zips and XML files a test wrote go with the
        /// folder.
        /// </summary>
        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// One sheet per phase: a title row, the unit marker in A2, then level (A), moment (C), shear (D), axial force (H).
        /// </summary>
        private string NewWorkbook(string name, double factor, string unitMarker = "m")
        {
            // Both phase sheets hold the same rows: for i = 0..3 the level is 0, -2, -4, -6 and
            // the moment is factor × 100, 40, -20, -80. Shear is factor × 40 and axial force
            // factor × 10 on every row. With factor 1.35, row 0 holds a moment of 135.
            var workbook = new XSSFWorkbook();
            foreach (var phaseName in new[] { "Excavation", "Anchoring" })
            {
                var sheet = workbook.CreateSheet(phaseName);
                sheet.CreateRow(0).CreateCell(0).SetCellValue("Level");
                // With a null marker, row 1 is never created, which gives the workbook without a
                // unit marker that the mismatch test needs.
                if (unitMarker != null)
                    sheet.CreateRow(1).CreateCell(0).SetCellValue(unitMarker);
                for (int i = 0; i < 4; i++)
                {
                    var row = sheet.CreateRow(i + 2);
                    row.CreateCell(0).SetCellValue(-2.0 * i);
                    row.CreateCell(2).SetCellValue(factor * (100 - 60 * i));
                    row.CreateCell(3).SetCellValue(factor * 40);
                    row.CreateCell(7).SetCellValue(factor * 10);
                }
            }
            var path = Path.Combine(_folder, name);
            // Disposing the stream before returning flushes the whole workbook to disk before a
            // provider opens the path.
            using (var stream = File.Create(path))
                workbook.Write(stream);
            return path;
        }

        private static IPhaseSource NewSource(EnumPhaseSourceType type)
        {
            // Number 1 is the number behind the "EX1" id the Excel test expects on every phase.
            var source = ServiceLocator.Current.GetInstance<IPhaseSource>();
            source.Number = 1;
            source.PhaseSourceType = type;
            return source;
        }

        [Fact]
        public void Excel_sheets_give_one_phase_each_and_their_uls_and_sls_loads()
        {
            var source = NewSource(EnumPhaseSourceType.Excel);
            source.ExcelSlsPhaseSourceFile = NewWorkbook("sls.xlsx", 1);
            source.ExcelUlsPhaseSourceFile = NewWorkbook("uls.xlsx", 1.35);

            var provider = PhasageInfosProvider.GetProvider(source);
            // The phases passed to `GetResults` below are the ones this call returns.
            var phases = provider.ExtractPhases(out var isDepth);

            Assert.IsType<ExcelPhasageInfosProvider>(provider);
            Assert.False(isDepth);
            Assert.Equal(new[] { "Excavation", "Anchoring" }, phases.Select(p => p.Name));
            Assert.All(phases, p => Assert.Equal("EX1", p.PhaseSourceId));
            // Loads are asked for a 2 m width.
            var loads = provider.GetResults(phases[0], Length.FromMeters(2), out var error);
            Assert.Equal("", error);
            Assert.Equal(new[] { 0.0, -2, -4, -6 }, loads.Select(l => l.Level.Meters));
            // Values per metre times the 2 m width; a negative moment goes to MNeg.
            Assert.Equal(270, loads[0].Uls.MPos.KilonewtonMeters, 6);
            // SLS row 0 is 100 × 2 = 200. SLS row 3 is -80 × 2 = -160. SLS row 2 shear is 40 × 2 =
            // 80. ULS row 1 axial force is 1.35 × 10 × 2 = 27.
            Assert.Equal(200, loads[0].Sls.MPos.KilonewtonMeters, 6);
            Assert.Equal(-160, loads[3].Sls.MNeg.KilonewtonMeters, 6);
            Assert.Equal(80, loads[2].Sls.V.Kilonewtons, 6);
            Assert.Equal(27, loads[1].Uls.N.Kilonewtons, 6);
        }

        [Fact]
        public void A_feet_workbook_gives_its_forces_in_kips()
        {
            var source = NewSource(EnumPhaseSourceType.Excel);
            // One "ft" workbook serves as both the SLS and the ULS file, so the two files match by
            // construction.
            source.ExcelSlsPhaseSourceFile = source.ExcelUlsPhaseSourceFile = NewWorkbook("ft.xlsx", 1, "ft");

            var provider = PhasageInfosProvider.GetProvider(source);
            var loads = provider.GetResults(provider.ExtractPhases(out _)[0], Length.FromFeet(1), out var error);

            Assert.Equal("", error);
            // The shear cell of 40, taken over a 1 ft width, comes back as 40 kips.
            Assert.Equal(40, loads[0].Sls.V.KilopoundsForce, 6);
        }

        [Fact]
        public void An_excel_file_without_its_unit_marker_is_refused_as_not_matching_the_other()
        {
            var source = NewSource(EnumPhaseSourceType.Excel);
            source.ExcelSlsPhaseSourceFile = NewWorkbook("sls.xlsx", 1);
            // Only the ULS workbook lacks the A2 marker, so the two files no longer agree.
            source.ExcelUlsPhaseSourceFile = NewWorkbook("uls.xlsx", 1.35, unitMarker: null);

            // The refusal surfaces from the extraction chain as a typed `FileProviderException`,
            // not as an error string.
            var exception = Assert.Throws<FileProviderException>(() => PhasageInfosProvider.GetProvider(source).ExtractPhases(out _));
            Assert.Equal(FileProviderExceptionType.ExcelFilesNotSynchro, exception.ExceptionType);
        }

        [Fact]
        public void A_pile_torsor_workbook_without_a_unit_marker_reads_in_kilonewtons()
        {
            // A title row, no row 2 (so no marker in D2), then one torsor: pile, ULS, transient, N, Mx.
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Torsors");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Pile");
            // Row index 1 is skipped on purpose, so cell D2 does not exist at all.
            var row = sheet.CreateRow(2);
            row.CreateCell(0).SetCellValue("P1");
            row.CreateCell(1).SetCellValue(1);
            row.CreateCell(2).SetCellValue(1);
            row.CreateCell(3).SetCellValue(500);
            row.CreateCell(4).SetCellValue(-35);
            var path = Path.Combine(_folder, "torsors.xlsx");
            using (var stream = File.Create(path))
                workbook.Write(stream);

            // `Assert.Single` also checks that the single data row gives exactly one torsor.
            var torsor = Assert.Single(new ExcelPreliminaryDesignTorsorProvider().ImportTorsors(path, out var error)).CircularTorsor;

            Assert.Equal(500, torsor.N.Kilonewtons, 6);
            // The negative moment of -35 lands in `MxNeg` unchanged.
            Assert.Equal(-35, torsor.MxNeg.KilonewtonMeters, 6);
        }

        /// <summary>
        /// A pile-program source on a single-pile result (variant V1), its ULS partial factor 1.35.
        /// </summary>
        private IPhaseSource NewFoxtaSource()
        {
            // The archive holds one entry, "piecoef/V1.sci". With a pile count of 2, its (2 - 1) ×
            // 3 = 3 data lines give depths 0, 1, 2, moments 120, 80, -40 and shears 30, -20, 10.
            var path = Path.Combine(_folder, "piles.f4p");
            using (var zip = System.IO.Compression.ZipFile.Open(path, System.IO.Compression.ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("piecoef/V1.sci").Open()))
            {
                // Single-head layout: pile count, two header lines, then (count - 1) * 3 lines of depth, -, moment, shear, -, -.
                writer.Write("2\nz\tx\tM\tT\ty\tp\nz\tM\tT\ty\n0\t0\t120\t30\t0\t0\n1\t0\t80\t-20\t0\t0\n2\t0\t-40\t10\t0\t0\n");
            }
            var source = NewSource(EnumPhaseSourceType.Foxta);
            source.FoxtaSlsConfig.PhaseSourceFile = path;
            source.FoxtaUlsConfig.PhaseSourceFile = path;
            // Only the ULS configuration gets a partial factor, so ULS values are the SLS ones ×
            // 1.35.
            source.FoxtaUlsConfig.PartialFactor = 1.35;
            var project = new global::Providers.Foxta.FoxtaProject(source);
            // Each configuration is loaded from the file separately. The test below expects the
            // loading to set the "V1" variant named after the entry.
            project.LoadPhaseSource(source.FoxtaSlsConfig, true);
            project.LoadPhaseSource(source.FoxtaUlsConfig, true);
            return source;
        }

        [Fact]
        public void Foxta_transversal_results_give_the_pile_loads_by_level()
        {
            var source = NewFoxtaSource();
            Assert.Equal("V1", source.FoxtaSlsConfig.DirectionXPiecoefVariant.Name);

            var provider = PhasageInfosProvider.GetProvider(source);
            var phase = provider.ExtractPhases(out _).Single();
            var loads = provider.GetCircularResults(phase, Length.FromMeters(1), Length.FromMeters(10), out var error);

            Assert.Equal("Foxta 1", phase.Name);
            Assert.Equal("", error);
            // Depths 0, 1, 2 come back as levels 0, -1, -2.
            Assert.Equal(new[] { 0.0, -1, -2 }, loads.Select(l => l.Level.Meters));
            Assert.Equal(120, loads[0].SlsTorsor.MyPos.KilonewtonMeters, 6);
            Assert.Equal(-40, loads[2].SlsTorsor.MyNeg.KilonewtonMeters, 6);
            // ULS shear at level -1 is -20 × 1.35 = -27. ULS moment at level 0 is 120 × 1.35 =
            // 162.
            Assert.Equal(-27, loads[1].UlsTorsor.Vx.Kilonewtons, 6);
            Assert.Equal(162, loads[0].UlsTorsor.MxPos.KilonewtonMeters, 6);
        }

        [Fact]
        public void A_foxta_source_whose_file_is_gone_gives_no_loads_and_an_error_naming_the_file()
        {
            var source = NewFoxtaSource();
            var provider = PhasageInfosProvider.GetProvider(source);
            var phase = provider.ExtractPhases(out _).Single();
            // The file is deleted after phases were extracted, so only the load reading meets the
            // missing file.
            File.Delete(source.FoxtaSlsConfig.PhaseSourceFile);

            var loads = provider.GetCircularResults(phase, Length.FromMeters(1), Length.FromMeters(10), out var error);

            Assert.Empty(loads);
            // The expected error is the localized "ProblemReadingExcelFilePhase" text, formatted
            // with the SLS file path.
            Assert.Equal(string.Format(global::SydeNo.Localisation.LocalizationProvider.Get("ProblemReadingExcelFilePhase"), source.FoxtaSlsConfig.PhaseSourceFile), error);
        }

        [Fact]
        public void Foxta_pile_group_results_give_the_loads_of_the_chosen_pile_and_load_case()
        {
            var path = Path.Combine(_folder, "group.f4p");
            using (var zip = System.IO.Compression.ZipFile.Open(path, System.IO.Compression.ZipArchiveMode.Create))
            {
                // Index: load case, -, pile, ..., line count; one block of 3 * 2 records per pile.
                using (var writer = new StreamWriter(zip.CreateEntry("groupie/G1/gp02.sci").Open()))
                    writer.Write("1\t0\t7\t0\t0\t0\t0\t0\t0\t2\n1\t0\t8\t0\t0\t0\t0\t0\t0\t2\n");
                // The binary file repeats, for pile 7 then pile 8, six records of four shorts:
                // load case 1, 0, pile, 0. Each is followed by twelve doubles. For record i this
                // gives level -i, Vx = pile, Mx = 10 × pile - 20 × i, Vy = 2, My = -5 × i and N =
                // 100 × pile.
                using (var writer = new BinaryWriter(zip.CreateEntry("groupie/G1/gp04.sci").Open()))
                {
                    foreach (short pile in new short[] { 7, 8 })
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            writer.Write((short)1);
                            writer.Write((short)0);
                            writer.Write(pile);
                            writer.Write((short)0);
                            // level, Vx, Mx, Vy, My, N, then six spare values
                            foreach (var value in new double[] { -i, pile, 10 * pile - 20 * i, 2, -5 * i, 100 * pile, 0, 0, 0, 0, 0, 0 })
                                writer.Write(value);
                        }
                    }
                }
            }
            var source = NewSource(EnumPhaseSourceType.Foxta);
            // Both configurations read the same group file, list piles "7" and "8", and pick pile
            // 8.
            foreach (IFoxtaPhaseSourceConfig config in new IFoxtaPhaseSourceConfig[] { source.FoxtaSlsConfig, source.FoxtaUlsConfig })
            {
                config.PhaseSourceFile = path;
                config.FoxtaPhaseSourceModelType = EnumFoxtaPhaseSourceModelType.Groupie;
                new global::Providers.Foxta.FoxtaProject(source).LoadPhaseSource(config, true);
                Assert.Equal(new[] { "7", "8" }, config.GroupieVariant.GroupiePiles.Select(p => p.Name));
                config.GroupieVariant.GroupiePile = config.GroupieVariant.GroupiePiles[1];
            }
            // The ULS factor is set after loading, and the ULS values below carry it.
            source.FoxtaUlsConfig.PartialFactor = 1.5;

            var provider = PhasageInfosProvider.GetProvider(source);
            var loads = provider.GetCircularResults(provider.ExtractPhases(out _).Single(), Length.FromMeters(1), Length.FromMeters(10), out var error);

            Assert.Equal("", error);
            Assert.Equal(new[] { 0.0, -1, -2, -3, -4, -5 }, loads.Select(l => l.Level.Meters));
            // N = 800 and Mx = 80 at level 0 can only come from pile 8; pile 7 would give 700 and
            // 70.
            Assert.Equal(800, loads[0].SlsTorsor.N.Kilonewtons, 6);
            Assert.Equal(80, loads[0].SlsTorsor.MxPos.KilonewtonMeters, 6);
            // At record 5, Mx = 80 - 100 = -20, times 1.5 for ULS. My is -5 × 5 = -25. Vx is 8 ×
            // 1.5 = 12 at any level.
            Assert.Equal(-20 * 1.5, loads[5].UlsTorsor.MxNeg.KilonewtonMeters, 6);
            Assert.Equal(-25, loads[5].SlsTorsor.MyNeg.KilonewtonMeters, 6);
            Assert.Equal(12, loads[3].UlsTorsor.Vx.Kilonewtons, 6);
        }

        [Fact]
        public void In_a_circular_project_a_foxta_source_loads_without_a_pile_spacing_while_an_excel_one_is_refused()
        {
            // The project from the service locator is switched to a circular section before the
            // sources are added.
            var project = ServiceLocator.Current.GetInstance<IScageProject>();
            project.CalculationParameters.SectionType = WallSectionType.Circular;
            var excel = NewSource(EnumPhaseSourceType.Excel);
            excel.ExcelSlsPhaseSourceFile = NewWorkbook("sls.xlsx", 1);
            excel.ExcelUlsPhaseSourceFile = NewWorkbook("uls.xlsx", 1.35);
            var foxta = NewFoxtaSource();
            foreach (var source in new[] { excel, foxta })
            {
                project.Phasage.AddPhaseSource(source);
                // Phases are extracted for each source before `LoadsResults`, whose checks below
                // concern those phases.
                PhasageInfosProvider.GetProvider(source).ExtractPhases(out _);
            }

            LoadsResultsService.LoadsResults(project, out string error);

            // The whole run reports the localized "CheckPileSpacing" text. The Excel phases are
            // left without circular loads, while the pile-program phase still gets its loads.
            Assert.Equal(global::SydeNo.Localisation.LocalizationProvider.Get("CheckPileSpacing"), error);
            Assert.All(excel.PhasesRef, p => Assert.Empty(p.CircularLoadsSection));
            Assert.NotEmpty(foxta.PhasesRef.Single().CircularLoadsSection);
        }

        private string NewKreaProject(bool withUls)
        {
            var path = Path.Combine(_folder, "wall.kd");
            // The three lines sit at levels 0, -3, -6 with moment factor × 50, 10, -30, shear
            // factor × 20 and normal force factor × 5. The invariant culture keeps the decimal
            // point in the XML attributes.
            string Lines(double factor) => string.Concat(new[] { 0.0, -3, -6 }.Select((z, i) =>
                FormattableString.Invariant($"<Ligne niveau='{z}' moment='{factor * (50 - 40 * i)}' tranchant='{factor * 20}' normal='{factor * 5}'/>")));
            // Phase 0 has no results. The `<ELU>` block is written only when `withUls` is true.
            File.WriteAllText(path, "<KReaProject typeProjet='PCSeul'><Paroi numero='1'>" +
                                    "<Phase numero='0' nom='Initial'/>" +
                                    $"<Phase numero='1' nom='Excavation' coteButee='ActionDroite'><ELS>{Lines(1)}</ELS>" +
                                    (withUls ? $"<ELU>{Lines(1.35)}</ELU>" : "") + "</Phase></Paroi></KReaProject>");
            // An empty companion file is written whose name is the project path with its last
            // character replaced by "R", that is "wall.kR".
            File.WriteAllText(path.Substring(0, path.Length - 1) + "R", "");
            return path;
        }

        [Fact]
        public void Krea_phases_give_their_loads_times_the_width()
        {
            var source = NewSource(EnumPhaseSourceType.Krea);
            source.KreaPhaseSourceFile = NewKreaProject(withUls: true);

            var provider = PhasageInfosProvider.GetProvider(source);
            // Only the "Excavation" phase comes back, not "Initial".
            var phase = provider.ExtractPhases(out _).Single();
            var loads = provider.GetResults(phase, Length.FromMeters(2), out var error);

            Assert.IsType<KreaPhasageInfosProvider>(provider);
            Assert.Equal("Excavation", phase.Name);
            Assert.Equal("", error);
            // The `coteButee` value "ActionDroite" comes back as the right front side.
            Assert.Equal(global::ScageBusinessLibrary.Shared.EnumSide.Right, phase.FrontSide);
            Assert.Equal(new[] { 0.0, -3, -6 }, loads.Select(l => l.Level.Meters));
            // SLS at level 0 is 50 × 2 = 100. ULS at level -6 is -30 × 1.35 × 2 = -81. ULS shear
            // is 20 × 1.35 × 2 = 54.
            Assert.Equal(100, loads[0].Sls.MPos.KilonewtonMeters, 6);
            Assert.Equal(-81, loads[2].Uls.MNeg.KilonewtonMeters, 6);
            Assert.Equal(54, loads[1].Uls.V.Kilonewtons, 6);
        }

        [Fact]
        public void A_krea_phase_without_uls_results_is_refused()
        {
            var source = NewSource(EnumPhaseSourceType.Krea);
            source.KreaPhaseSourceFile = NewKreaProject(withUls: false);

            var exception = Assert.Throws<FileProviderException>(() => PhasageInfosProvider.GetProvider(source).ExtractPhases(out _));
            // With the `<ELU>` block left out, extraction fails with `NoULSResultsFound`.
            Assert.Equal(FileProviderExceptionType.NoULSResultsFound, exception.ExceptionType);
        }
    }
}
