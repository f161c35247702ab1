/*
 * Reads per-phase load results from an SLS workbook and a ULS workbook, which may be the same
 * file. Each sheet is one phase, and each row from the first numeric level in column 0 onward is
 * one section. The constructor opens both workbooks. ExtractPhases checks that the two workbooks
 * have matching sheets and level columns, and builds the phase list. GetResults and
 * GetCircularResults look up a sheet by the phase name and read the SLS and ULS rows at the same
 * index into paired torsors. Levels read as depths are turned into elevations from the source's
 * Excel reference level, and sections are returned sorted by descending level.
 */
using Common;
using NPOI.OpenXmlFormats.Dml.Diagram;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Providers.Shared;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using System;
using System.Collections.Generic;
using System.IO;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;
using UnitsNet.Units;

namespace Providers
{
    public class ExcelPhasageInfosProvider : IPhasagesInfosProvider
    {
        /// <summary>
        /// SLS workbook. Every sheet lookup by phase name is done in this one, and the matching ULS
        /// sheet is then taken at the same index.
        /// </summary>
        private IWorkbook _wb;
        /// <summary>
        /// ULS workbook. It is the very same instance as _wb when both source paths are equal, so
        /// both sides of each section then read identical cells.
        /// </summary>
        private IWorkbook _ulsWb;

        /// <summary>
        /// The files are opened at construction with FileMode.Open, so a missing file throws here
        /// and not at extraction. FileShare.ReadWrite lets a workbook be read while it is still
        /// open for writing elsewhere.
        /// </summary>
        public ExcelPhasageInfosProvider(IPhaseSource phaseSource)
        {
            PhaseSource = phaseSource;
            var fs = new FileStream(PhaseSource.ExcelSlsPhaseSourceFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            _wb = WorkbookFactory.Create(fs);
            // A plain string comparison of the two paths. Equal paths share one workbook instead
            // of opening the file twice.
            if (PhaseSource.ExcelSlsPhaseSourceFile == PhaseSource.ExcelUlsPhaseSourceFile)
            {
                _ulsWb = _wb;
            }
            else
            {
                var fu = new FileStream(PhaseSource.ExcelUlsPhaseSourceFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                _ulsWb = WorkbookFactory.Create(fu);
            }
        }

        public IPhaseSource PhaseSource { get; }
        public bool IsDoubleWall => false;

        /// <summary>
        /// Builds one phase per sheet after checking that both workbooks agree, then decides from
        /// the first sheet whether levels are depths. It throws FileProviderException instead of
        /// returning an error string.
        /// </summary>
        public IList<IPhase> ExtractPhases(out bool isDepth)
        {

            // Clearing first keeps repeated calls from appending a second copy of every phase to
            // the shared PhasesRef list.
            PhaseSource.PhasesRef.Clear();
            // A workbook with no sheets is rejected along with mismatched sheet counts, which also
            // guarantees that GetSheetAt(0) below exists.
            if (_wb.NumberOfSheets != _ulsWb.NumberOfSheets || _wb.NumberOfSheets == 0)
            {
                throw new FileProviderException(FileProviderExceptionType.ExcelFilesNotSynchro);
            }
            for (var i = 0; i < _wb.NumberOfSheets; i++)
            {
                var sheet = _wb.GetSheetAt(i);
                var ulsSheet = _ulsWb.GetSheetAt(i);
                // Any sheet pair whose unit label or level column differs aborts the whole
                // extraction, not just that phase.
                if (!CheckSheetsSynchro(sheet, ulsSheet))
                {
                    throw new FileProviderException(FileProviderExceptionType.ExcelFilesNotSynchro);
                }

                var phase = CommonServiceLocator.ServiceLocator.Current.GetInstance<IPhase>();

                // Example: for source number 3, the first sheet becomes phase "EX3" with number 1,
                // the second "EX3" with number 2; the name is the sheet name that later lookups
                // match on.
                phase.PhaseSourceId = $"EX{PhaseSource.Number}";
                phase.Name = sheet.SheetName;
                phase.Number = i + 1;

                PhaseSource.PhasesRef.Add(phase);
            }

            // Only the first sheet decides between depth and elevation, and the result applies to
            // every phase of the source.
            var s = _wb.GetSheetAt(0);
            var j = 0;
            // Scans rows 0 to 14 for the first column 0 cell that parses as a number; reaching 15
            // means no level was found.
            while ((s.GetRow(j)?.GetCell(0) == null || !StringExtension.TryParse(s.GetRow(j).GetCell(0).ToString(), out var val)) && j < 15)
            {
                j++;
            }

            if (j == 15)
            {
                throw new FileProviderException(FileProviderExceptionType.ExcelFilesNotSynchro);
            }
            // Three consecutive levels are needed to judge the direction, so a sheet with fewer
            // than three level rows throws NoLoadFound.
            if (s.GetRow(j)?.GetCell(0) == null || !StringExtension.TryParse(s.GetRow(j).GetCell(0).ToString(), out var a0))
            {
                throw new FileProviderException(FileProviderExceptionType.NoLoadFound);
            }
            if (s.GetRow(j + 1)?.GetCell(0) == null || !StringExtension.TryParse(s.GetRow(j + 1).GetCell(0).ToString(), out var a1))
            {
                throw new FileProviderException(FileProviderExceptionType.NoLoadFound);
            }
            if (s.GetRow(j + 2)?.GetCell(0) == null || !StringExtension.TryParse(s.GetRow(j + 2).GetCell(0).ToString(), out var a2))
            {
                throw new FileProviderException(FileProviderExceptionType.NoLoadFound);
            }
            // Example: levels 0, 2, 4 rise row by row and are read as depths; levels 10, 8, 6 fall
            // and are read as elevations. A single rising step among the first three is enough.
            if (a0 < a1 || a1 < a2)
            {
                isDepth = true;
                // Depths can only be turned into elevations with a reference level, so a NaN one
                // is rejected here, at extraction time.
                if (double.IsNaN(PhaseSource.ExcelRefLevel.Value))
                {
                    throw new FileProviderException(FileProviderExceptionType.NoRefLevelFound);
                }
            }
            else
            {
                isDepth = false;
            }

            return PhaseSource.PhasesRef;
        }

        /// <summary>
        /// Méthode permettant de vérifier qu'une feuille d'un classeur Excel est correctement renseignée
        /// </summary>
        /// <param name="sheet">Feuille à tester</param>
        /// <param name="ulsSheet">Feuille ELU correspondante</param>
        /// <returns>True si la feuille est correctement renseignée sinon False</returns>
        private bool CheckSheetsSynchro(ISheet sheet, ISheet ulsSheet)
        {
            var i = 0;
            // Row 1, column 0 holds the unit label that the result readers compare with "ft". It
            // must be present and non-empty in both sheets, and identical text.
            if (sheet.GetRow(1)?.GetCell(0) == null || string.IsNullOrEmpty(sheet.GetRow(1)?.GetCell(0).ToString()) ||
                ulsSheet.GetRow(1)?.GetCell(0) == null || string.IsNullOrEmpty(ulsSheet.GetRow(1)?.GetCell(0).ToString()) ||
                sheet.GetRow(1).GetCell(0).ToString() != ulsSheet.GetRow(1)?.GetCell(0).ToString())
            {
                return false;
            }
            // Same search as in ExtractPhases: the first row within rows 0 to 14 whose column 0
            // parses as a number.
            while ((sheet.GetRow(i)?.GetCell(0) == null || !StringExtension.TryParse(sheet.GetRow(i).GetCell(0).ToString(), out var val)) && i < 15)
            {
                i++;
            }

            if (i == 15)
            {
                return false;
            }

            // Walks down from the first level until the SLS cell is missing or empty, and requires
            // the ULS cell in the same row to have the same text. ULS rows past that point are not
            // checked.
            while (sheet.GetRow(i)?.GetCell(0) != null && !string.IsNullOrEmpty(sheet.GetRow(i)?.GetCell(0).ToString()))
            {
                if (ulsSheet.GetRow(i)?.GetCell(0) == null || string.IsNullOrEmpty(ulsSheet.GetRow(i)?.GetCell(0).ToString()) ||
                    ulsSheet.GetRow(i)?.GetCell(0).ToString() != sheet.GetRow(i)?.GetCell(0).ToString())
                {
                    return false;
                }
                i++;
            }

            return true;
        }

        /// <summary>
        /// Méthode permettant de récupérer la valeur des sollicitations des feuilles qui composent un classeur Excel
        /// </summary>
        /// <param name="phase">Phase dont les sollicitations doivent être extraites</param>
        /// <param name="lengthMultiplicator">Coefficient multiplicateur appliqué aux sollicitations</param>
        /// <param name="maxStep">Pas maximal entre deux sections</param>
        /// <param name="error">Message d'erreur éventuel</param>
        /// <returns>Collection des sollicitations extraites des feuilles Excel</returns>
        public IList<ICircularLoadsSection> GetCircularResults(IPhase phase, Length lengthMultiplicator, Length maxStep, out string error)
        {
            // All failures here return an empty list with a localized message in error instead of
            // throwing.
            if (_wb == null)
            {
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                return new List<ICircularLoadsSection>();
            }
            var i = 0;
            // Takes the first sheet whose name equals the phase name, as set by ExtractPhases.
            while (i < _wb.NumberOfSheets && _wb.GetSheetAt(i).SheetName != phase.Name)
            {
                i++;
            }

            if (i == _wb.NumberOfSheets)
            {
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                return new List<ICircularLoadsSection>();
            }

            var sheet = _wb.GetSheetAt(i);
            // The ULS sheet is taken by index, which relies on the identical sheet order checked
            // in ExtractPhases.
            var ulsSheet = _ulsWb.GetSheetAt(i);

            // Only the exact text "ft", ignoring case, selects imperial units; any other label,
            // including "m" or a typo, falls back to metric.
            var unitSystem = sheet.GetRow(1).GetCell(0).ToString().ToLower() == "ft" ? EnumUnitSystem.Imperial : EnumUnitSystem.Metric;
            // The length multiplicator is expressed in the sheet's unit. Example: 2.5 m gives 2.5
            // on a metric sheet and about 8.2 on an "ft" sheet.
            var multiplicator = unitSystem == EnumUnitSystem.Metric ? lengthMultiplicator.Meters : lengthMultiplicator.Feet;

            // On cherche la première ligne ayant une cote de niveau
            var j = 0;
            while (!((sheet.GetRow(j)?.GetCell(0) != null) && StringExtension.TryParse(sheet.GetRow(j).GetCell(0).ToString(), out var val)) && j < 15)
            {
                j++;
            }

            if (j == 15)
            {
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                return new List<ICircularLoadsSection>();
            }

            var updatedSheet = new List<ICircularLoadsSection>();

            // Reads consecutive rows until column 0 has no cell. A cell that is present but holds
            // text makes NumericCellValue throw, which the catch below turns into an error.
            while (sheet.GetRow(j)?.GetCell(0) != null)
            {
                // Both torsors are read before the levels are validated; a missing ULS row gives
                // an all-zero torsor and is then rejected by the null check.
                var slsTorsor = GetCircularTorsor(sheet.GetRow(j), unitSystem, multiplicator);
                var ulsTorsor = GetCircularTorsor(ulsSheet.GetRow(j), unitSystem, multiplicator);
                var section = new CircularLoadsSection()
                {
                    UlsTorsor = ulsTorsor,
                    SlsTorsor = slsTorsor,
                };
                if (sheet.GetRow(j)?.GetCell(0) != null)
                {
                    try
                    {
                        if (ulsSheet.GetRow(j)?.GetCell(0) == null)
                        {
                            error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                            return new List<ICircularLoadsSection>();
                        }
                        var val = sheet.GetRow(j).GetCell(0).NumericCellValue;
                        // The SLS and ULS levels must be exactly equal as doubles; any difference
                        // fails the whole phase.
                        if (ulsSheet.GetRow(j).GetCell(0).NumericCellValue != val)
                        {
                            error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                            return new List<ICircularLoadsSection>();
                        }

                        section.Level = unitSystem == EnumUnitSystem.Metric ? Length.FromMeters(val) : Length.FromFeet(val);
                    }
                    catch (Exception)
                    {
                        error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                        return new List<ICircularLoadsSection>();
                    }
                }
                else
                {
                    section.Level = Length.Zero;
                }

                updatedSheet.Add(section);
                j++;
            }

            // Runs on the sections in file order and with levels as read, before any depth
            // conversion or sorting.
            LoadsSectionsHelpers.InterpolateEmptyTorsors(updatedSheet);

            // The depth test runs only with at least four sections, so a sheet of three or fewer
            // levels is never converted, unlike in ExtractPhases.
            if (updatedSheet.Count > 3)
            {
                if (updatedSheet[0].Level < updatedSheet[1].Level || updatedSheet[1].Level < updatedSheet[2].Level)
                {
                    if (double.IsNaN(PhaseSource.ExcelRefLevel.Value))
                    {
                        error = LocalizationProvider.Get("ExcelRefLevelShouldBeProvided");
                        return new List<ICircularLoadsSection>();
                    }
                    // Example: with a reference level of 10 m, depths 0, 2 and 4 m become
                    // elevations 10, 8 and 6 m.
                    updatedSheet.ForEach(x => x.Level = PhaseSource.ExcelRefLevel - x.Level);
                }
            }

            // Sorts by descending level, so the highest section comes first whether the file held
            // depths or elevations.
            updatedSheet.Sort((x, y) => y.Level.CompareTo(x.Level));

            error = "";
            return updatedSheet;
        }

        /// <summary>
        /// Same flow as GetCircularResults, but builds plain sections from GetTorsor and its single
        /// moment and shear columns.
        /// </summary>
        public IList<ILoadsSection> GetResults(IPhase phase, Length multiplicator, out string error)
        {
            if (_wb == null)
            {
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                return new List<ILoadsSection>();
            }
            var i = 0;
            while (i < _wb.NumberOfSheets && _wb.GetSheetAt(i).SheetName != phase.Name)
            {
                i++;
            }

            if (i == _wb.NumberOfSheets)
            {
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                return new List<ILoadsSection>();
            }

            var sheet = _wb.GetSheetAt(i);
            var ulsSheet = _ulsWb.GetSheetAt(i);

            // Same unit rule: only "ft" in row 1, column 0 selects imperial units.
            var unitSystem = sheet.GetRow(1).GetCell(0).ToString().ToLower() == "ft" ? EnumUnitSystem.Imperial : EnumUnitSystem.Metric;
            var unitMultiplicator = unitSystem == EnumUnitSystem.Metric ? multiplicator.Meters : multiplicator.Feet;

            // On recherche la première ligne ayant une cote de sollicitation
            var j = 0;
            // Same search as in GetCircularResults: the first row within rows 0 to 14 whose column
            // 0 parses as a number.
            while (!((sheet.GetRow(j)?.GetCell(0) != null) && StringExtension.TryParse(sheet.GetRow(j).GetCell(0).ToString(), out var val)) && j < 15)
            {
                j++;
            }

            if (j == 15)
            {
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                return new List<ILoadsSection>();
            }

            var updatedSheet = new List<ILoadsSection>();
            while (sheet.GetRow(j)?.GetCell(0) != null)
            {
                var slsTorsor = GetTorsor(sheet.GetRow(j), unitSystem, unitMultiplicator);
                var ulsTorsor = GetTorsor(ulsSheet.GetRow(j), unitSystem, unitMultiplicator);
                var section = new LoadsSection(ulsTorsor, slsTorsor);
                if (sheet.GetRow(j)?.GetCell(0) != null)
                {
                    try
                    {
                        if (ulsSheet.GetRow(j)?.GetCell(0) == null)
                        {
                            error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                            return new List<ILoadsSection>();
                        }
                        var val = sheet.GetRow(j).GetCell(0).NumericCellValue;
                        if (ulsSheet.GetRow(j).GetCell(0).NumericCellValue != val)
                        {
                            error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                            return new List<ILoadsSection>();
                        }

                        section.Level = unitSystem == EnumUnitSystem.Metric ? Length.FromMeters(val) : Length.FromFeet(val);
                    }
                    catch (Exception)
                    {
                        error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                        return new List<ILoadsSection>();
                    }
                }
                else
                {
                    section.Level = Length.Zero;
                }

                updatedSheet.Add(section);
                j++;
            }

            LoadsSectionsHelpers.InterpolateEmptyTorsors(updatedSheet);

            // As in GetCircularResults, fewer than four sections skips the depth conversion.
            if (updatedSheet.Count > 3)
            {
                if (updatedSheet[0].Level < updatedSheet[1].Level || updatedSheet[1].Level < updatedSheet[2].Level)
                {
                    if (double.IsNaN(PhaseSource.ExcelRefLevel.Value))
                    {
                        error = LocalizationProvider.Get("ExcelRefLevelShouldBeProvided");
                        return new List<ILoadsSection>();
                    }
                    updatedSheet.ForEach(x => x.Level = PhaseSource.ExcelRefLevel - x.Level);
                }
            }

            updatedSheet.Sort((x, y) => y.Level.CompareTo(x.Level));

            error = "";
            return updatedSheet;
        }

        /// <summary>
        /// Maps one row to a circular torsor: moments from columns 2 and 3, shears from columns 4
        /// and 5, normal force from column 7. A missing row, a missing cell or an unreadable cell
        /// gives zero for that component.
        /// </summary>
        private ICircularTorsor GetCircularTorsor(IRow row, EnumUnitSystem unitSystem, double multiplicator)
        {
            var returned = new CircularTorsor();
            // Column 2 is split by sign: only one of MxNeg and MxPos is non-zero, and MxNeg keeps
            // its negative sign.
            if (row?.GetCell(2) != null)
            {
                try
                {
                    var val = row.GetCell(2).NumericCellValue;
                    // Example: -40 with a multiplicator of 2 on a metric sheet gives MxNeg = -80
                    // kN·m and MxPos = 0; on an "ft" sheet it gives -80 kip·ft.
                    if (val < 0)
                    {
                        returned.MxNeg = unitSystem == EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(val * multiplicator) : Torque.FromKilopoundForceFeet(val * multiplicator);
                        returned.MxPos = Torque.Zero;
                    }
                    else if (val > 0)
                    {
                        returned.MxPos = unitSystem == EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(val * multiplicator) : Torque.FromKilopoundForceFeet(val * multiplicator);
                        returned.MxNeg = Torque.Zero;
                    }
                    else
                    {
                        returned.MxPos = Torque.Zero;
                        returned.MxNeg = Torque.Zero;
                    }
                }
                catch (Exception)
                {
                    returned.MxPos = Torque.Zero;
                    returned.MxNeg = Torque.Zero;
                }
            }
            else
            {
                returned.MxPos = Torque.Zero;
                returned.MxNeg = Torque.Zero;
            }

            if (row?.GetCell(3) != null)
            {
                try
                {
                    // Column 3 follows the same sign split as column 2, into MyNeg and MyPos.
                    var val = row.GetCell(3).NumericCellValue;
                    if (val < 0)
                    {
                        returned.MyNeg = unitSystem == EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(val * multiplicator) : Torque.FromKilopoundForceFeet(val * multiplicator);
                        returned.MyPos = Torque.Zero;
                    }
                    else if (val > 0)
                    {
                        returned.MyPos = unitSystem == EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(val * multiplicator) : Torque.FromKilopoundForceFeet(val * multiplicator);
                        returned.MyNeg = Torque.Zero;
                    }
                    else
                    {
                        returned.MyPos = Torque.Zero;
                        returned.MyNeg = Torque.Zero;
                    }
                }
                catch (Exception)
                {
                    returned.MyPos = Torque.Zero;
                    returned.MyNeg = Torque.Zero;
                }
            }
            else
            {
                returned.MyPos = Torque.Zero;
                returned.MyNeg = Torque.Zero;
            }

            // Shears are not split by sign; they keep their sign and are only scaled and given kN
            // or kip units.
            if (row?.GetCell(4) != null)
            {
                try
                {
                    var val = row.GetCell(4).NumericCellValue;
                    returned.Vx = unitSystem == EnumUnitSystem.Metric ? Force.FromKilonewtons(val * multiplicator) : Force.FromKilopoundsForce(val * multiplicator);
                }
                catch (Exception)
                {
                    returned.Vx = Force.Zero;
                }
            }
            else
            {
                returned.Vx = Force.Zero;
            }

            if (row?.GetCell(5) != null)
            {
                try
                {
                    var val = row.GetCell(5).NumericCellValue;
                    returned.Vy = unitSystem == EnumUnitSystem.Metric ? Force.FromKilonewtons(val * multiplicator) : Force.FromKilopoundsForce(val * multiplicator);
                }
                catch (Exception)
                {
                    returned.Vy = Force.Zero;
                }
            }
            else
            {
                returned.Vy = Force.Zero;
            }

            // Column 6 is not read; the normal force comes from column 7.
            if (row?.GetCell(7) != null)
            {
                try
                {
                    var val = row.GetCell(7).NumericCellValue;
                    returned.N = unitSystem == EnumUnitSystem.Metric ? Force.FromKilonewtons(val * multiplicator) : Force.FromKilopoundsForce(val * multiplicator);
                }
                catch (Exception)
                {
                    returned.N = Force.Zero;
                }
            }
            else
            {
                returned.N = Force.Zero;
            }
            return returned;
        }

        /// <summary>
        /// Maps one row to a plain torsor: the moment in column 2 split by sign into MNeg and MPos,
        /// the shear in column 3 and the normal force in column 7, each zero when missing or
        /// unreadable.
        /// </summary>
        private ITorsor GetTorsor(IRow row, EnumUnitSystem unitSystem, double multiplicator)
        {
            var returned = new Torsor();
            if (row?.GetCell(2) != null)
            {
                try
                {
                    var val = row.GetCell(2).NumericCellValue;
                    if (val < 0)
                    {
                        returned.MNeg = unitSystem == EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(val * multiplicator) : Torque.FromKilopoundForceFeet(val * multiplicator);
                        returned.MPos = Torque.Zero;
                    }
                    else if (val > 0)
                    {
                        returned.MPos = unitSystem == EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(val * multiplicator) : Torque.FromKilopoundForceFeet(val * multiplicator);
                        returned.MNeg = Torque.Zero;
                    }
                    else
                    {
                        returned.MNeg = Torque.Zero;
                        returned.MPos = Torque.Zero;
                    }
                }
                catch (Exception)
                {
                    returned.MNeg = Torque.Zero;
                    returned.MPos = Torque.Zero;
                }
            }
            else
            {
                returned.MNeg = Torque.Zero;
                returned.MPos = Torque.Zero;
            }

            // Here column 3 is the single shear V, whereas in the circular layout the same column
            // is the moment My.
            if (row?.GetCell(3) != null)
            {
                try
                {
                    var val = row.GetCell(3).NumericCellValue;
                    returned.V = unitSystem == EnumUnitSystem.Metric ? Force.FromKilonewtons(val * multiplicator) : Force.FromKilopoundsForce(val * multiplicator);
                }
                catch (Exception)
                {
                    returned.V = Force.Zero;
                }
            }
            else
            {
                returned.V = Force.Zero;
            }

            // Normal force uses column 7, as in the circular layout.
            if (row?.GetCell(7) != null)
            {
                try
                {
                    var val = row.GetCell(7).NumericCellValue;
                    returned.N = unitSystem == EnumUnitSystem.Metric ? Force.FromKilonewtons(val * multiplicator) : Force.FromKilopoundsForce(val * multiplicator);
                }
                catch (Exception)
                {
                    returned.N = Force.Zero;
                }
            }
            else
            {
                returned.N = Force.Zero;
            }
            return returned;
        }
    }
}
