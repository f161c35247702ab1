using System;
using System.Collections.Generic;
using System.IO;
using Common;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using NPOI.SS.UserModel;
using SydeNo.Localisation;
using UnitsNet;
using ModelUtils = SydeNo.ModelUtils;

namespace Providers.Excel
{
    /// <summary>
    /// Reads pile torsors from the "Torsors" tab of an xlsx or xls workbook. Each import returns an
    /// empty list plus a localized error when the tab or its first numeric row is missing, and
    /// otherwise an empty error string.
    /// </summary>
    public class ExcelPreliminaryDesignTorsorProvider : IExcelPreliminaryDesignTorsorProvider
    {
        #region Constants

        private const string TorsorSheetName = "Torsors";

        #endregion

        #region Lifecycle

        public ExcelPreliminaryDesignTorsorProvider()
        { }

        #endregion

        #region Methods

        // Import torsors by using the library NPOI to read an xlsx file.
        // Need to add a sheet to the workbook of a Design Check .xlsx file in order for the program to import the forces in it.
        public List<ICircularTorsorPreliminaryDesign> ImportTorsors(string fileName, out string error)
        {
            var toReturn = new List<ICircularTorsorPreliminaryDesign>();
            // The FileStream is opened with FileShare.ReadWrite so the workbook can still be read
            // while the spreadsheet is open elsewhere. The stream is not disposed here.
            IWorkbook wb = WorkbookFactory.Create(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            if (wb.NumberOfSheets ==0)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }
            ISheet torsorSheet = null;
            // The loop stops at the first tab named exactly "Torsors". The name match is
            // case-sensitive.
            for (var i = 0; torsorSheet == null && i < wb.NumberOfSheets; i++)
            {
                if (wb.GetSheetName(i) == TorsorSheetName)
                {
                    torsorSheet = wb.GetSheetAt(i);
                }
            }

            if (torsorSheet == null)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }
            
            var rowIndex = 0;
            //Check when row containing torsors value begins
            while ((torsorSheet.GetRow(rowIndex)?.GetCell(3) == null || !((torsorSheet.GetRow(rowIndex)?.GetCell(3)).ToString()).TryParse(out double d)) && rowIndex < 15)
            {
                rowIndex++;
            }
            // If no numeric row is found in the first 15 rows, the whole import fails rather than
            // reading header text as loads.
            if (rowIndex == 15)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }
            //Check if torsors are in Kn.m or Kp.ft !
            var unitSystem = torsorSheet.GetRow(1)?.GetCell(3)?.ToString().ToLower() == "kp" ? ModelUtils.EnumUnitSystem.Imperial : ModelUtils.EnumUnitSystem.Metric;

            // Rows are read until the first row whose column A cell is missing. A blank pile name
            // in the middle of the table therefore ends the import, and later rows are ignored.
            while (torsorSheet.GetRow(rowIndex)?.GetCell(0) != null)
            {

                var torsor = new CircularTorsorPreliminaryDesign();
                var row = torsorSheet.GetRow(rowIndex);

                #region Pile Name

                if (row?.GetCell(0) != null)
                {
                    try
                    {
                        // Numeric and boolean names are turned into text so that pile numbers such
                        // as 12 are kept. Formula, blank and error cells become "-".
                        switch (row.GetCell(0).CellType)
                        {
                            case CellType.String:
                                torsor.PileName = row.GetCell(0).StringCellValue;
                                break;
                            case CellType.Numeric:
                                torsor.PileName = row.GetCell(0).NumericCellValue.ToString();
                                break;
                            case CellType.Boolean:
                                torsor.PileName = row.GetCell(0).BooleanCellValue.ToString();
                                break;
                            default:
                                torsor.PileName = "-";
                                break;
                        }
                        
                    }
                    catch (Exception)
                    {
                        torsor.PileName = "-";
                    }
                }

                #endregion

                #region Combination (SLS or ULS) (Type)

                if (row?.GetCell(1) != null)
                {
                    try
                    {
                        // Code 1 means ultimate and 2 means serviceability. Any other number, or a
                        // non-numeric cell (NPOI throws on those), leaves the default combination.
                        switch (row.GetCell(1).NumericCellValue)
                        {
                            case 1d:
                                torsor.Combination = EnumSlsUls.Uls;
                                break;
                            case 2d:
                                torsor.Combination = EnumSlsUls.Sls;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Leave to default value
                    }
                }
                #endregion

                #region Situation ULS or SLS (Ps, Acc ...)
                if (row?.GetCell(2) != null)
                {
                    try
                    {
                        // Codes 1 and 2 set the ULS situation, while codes 3 and 4 set the SLS
                        // situation. One column therefore fills only one of the two, and the other
                        // keeps its default.
                        switch (row.GetCell(2).NumericCellValue)
                        {
                            case 1d:
                                torsor.UlsSituation = EnumUlsSituation.Transient;
                                break;
                            case 2d:
                                torsor.UlsSituation = EnumUlsSituation.Accidental;
                                break;
                            case 3d:
                                torsor.SlsSituation = EnumSlsSituation.Frequent;
                                break;
                            case 4d:
                                torsor.SlsSituation = EnumSlsSituation.Permanent;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Leave to default value
                    }
                }

                #endregion

                #region N (vertical normal loads)
                
                if (row?.GetCell(3) != null)
                {
                    try
                    {
                        // A text or otherwise non-numeric cell throws inside NPOI and the catch
                        // sets N to zero. A missing cell leaves N at the constructor default
                        // instead.
                        double value = row.GetCell(3).NumericCellValue;
                        torsor.CircularTorsor.N = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Force.FromKilonewtons(value) : Force.FromKilopoundsForce(value);
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.N = Force.Zero;
                    }
                }

                #endregion

                #region Mx (torsion torque) 

                if (row?.GetCell(4) != null)
                {
                    try
                    {
                        var value = row.GetCell(4).NumericCellValue;
                        // The signed moment is split into a positive and a negative slot, so at
                        // most one of the two is non-zero. The negative slot keeps its sign, for
                        // example -35 kN·m stores MxNeg = -35 kN·m and MxPos = 0.
                        if (value < 0.0)
                        {
                            torsor.CircularTorsor.MxNeg = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MxPos = Torque.Zero;
                        }
                        else if (value > 0.0)
                        {
                            torsor.CircularTorsor.MxPos = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MxNeg = Torque.Zero;
                        }
                        else
                        {
                            torsor.CircularTorsor.MxPos = Torque.Zero;
                            torsor.CircularTorsor.MxNeg = Torque.Zero;
                        }
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.MxPos = Torque.Zero;
                        torsor.CircularTorsor.MxNeg = Torque.Zero;
                    }
                }
                #endregion

                #region My (bending moment)
                if (row?.GetCell(5) != null)
                {
                    try
                    {
                        var value = row.GetCell(5).NumericCellValue;
                        if (value < 0.0)
                        {
                            // The negative value is stored as it is, not as an absolute value, so
                            // MyNeg holds a value of zero or below.
                            torsor.CircularTorsor.MyNeg = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MyPos = Torque.Zero;
                        }
                        else if (value > 0.0)
                        {
                            torsor.CircularTorsor.MyPos = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MyNeg = Torque.Zero;
                        }
                        else
                        {
                            torsor.CircularTorsor.MyPos = Torque.Zero;
                            torsor.CircularTorsor.MyNeg = Torque.Zero;
                        }
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.MyPos = Torque.Zero;
                        torsor.CircularTorsor.MyNeg = Torque.Zero;
                    }
                }
                #endregion
                
                #region Vx (horizontal normal load)

                if (row?.GetCell(6) != null)
                {
                    try
                    {
                        var value = row.GetCell(6).NumericCellValue;
                        // Forces use kilonewtons in metric and kilopounds-force otherwise, to match the
                        // unit label read from row 1.
                        torsor.CircularTorsor.Vx = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Force.FromKilonewtons(value) : Force.FromKilopoundsForce(value);
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.Vx = Force.Zero;
                    }
                }

                #endregion

                #region Vy (horizontal shear)

                if (row?.GetCell(7) != null)
                {
                    try
                    {
                        var value = row.GetCell(7).NumericCellValue;
                        torsor.CircularTorsor.Vy = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Force.FromKilonewtons(value) : Force.FromKilopoundsForce(value);
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.Vy = Force.Zero;
                    }
                }
                #endregion

                toReturn.Add(torsor);
                rowIndex++;
            }

            error = "";
            return toReturn;
        }

        //We do not treat Acc torsors ...
        public List<ICircularTorsorPreliminaryDesign> ImportTorsorsUls(string fileName, out string error)
        {
            var toReturn = new List<ICircularTorsorPreliminaryDesign>();
            IWorkbook wb = WorkbookFactory.Create(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            if (wb.NumberOfSheets == 0)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }
            ISheet torsorSheet = null;
            for (var i = 0; torsorSheet == null && i < wb.NumberOfSheets; i++)
            {
                if (wb.GetSheetName(i) == TorsorSheetName)
                {
                    torsorSheet = wb.GetSheetAt(i);
                }
            }

            if (torsorSheet == null)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }

            var rowIndex = 0;
            // The header scan still tests column D, which in this layout is My. A row with a
            // numeric My marks the start of the data.
            while ((torsorSheet.GetRow(rowIndex)?.GetCell(3) == null || !((torsorSheet.GetRow(rowIndex)?.GetCell(3)).ToString()).TryParse(out double d)) && rowIndex < 15)
            {
                rowIndex++;
            }
            if (rowIndex == 15)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }

            var unitSystem = torsorSheet.GetRow(1)?.GetCell(3)?.ToString().ToLower() == "kp" ? ModelUtils.EnumUnitSystem.Imperial : ModelUtils.EnumUnitSystem.Metric;

            // The data loop ends at the first missing cell in column A, which here is the
            // situation code rather than a pile name.
            while (torsorSheet.GetRow(rowIndex)?.GetCell(0) != null)
            {

                var torsor = new CircularTorsorPreliminaryDesign();
                var row = torsorSheet.GetRow(rowIndex);

                #region ULS Situation (Ps, Acc ...)

                if (row?.GetCell(0) != null)
                {
                    try
                    {
                        // Only codes 1 (normal) and 2 (earthquake) are recognized. Any other code
                        // leaves the default ULS situation.
                        switch (row.GetCell(0).NumericCellValue)
                        {
                            case 1d:
                                torsor.UlsSituation = EnumUlsSituation.Transient;
                                break;
                            case 2d:
                                torsor.UlsSituation = EnumUlsSituation.Accidental;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Leave to default value
                    }
                }

                #endregion

                #region N (vertical normal loads)

                if (row?.GetCell(1) != null)
                {
                    try
                    {
                        double value = row.GetCell(1).NumericCellValue;
                        torsor.CircularTorsor.N = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Force.FromKilonewtons(value) : Force.FromKilopoundsForce(value);
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.N = Force.Zero;
                    }
                }

                #endregion

                #region Mx (torsion torque) 
                if (row?.GetCell(2) != null)
                {
                    try
                    {
                        var value = row.GetCell(2).NumericCellValue;
                        if (value < 0.0)
                        {
                            torsor.CircularTorsor.MxNeg = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MxPos = Torque.Zero;
                        }
                        else if (value > 0.0)
                        {
                            torsor.CircularTorsor.MxPos = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MxNeg = Torque.Zero;
                        }
                        else
                        {
                            torsor.CircularTorsor.MxPos = Torque.Zero;
                            torsor.CircularTorsor.MxNeg = Torque.Zero;
                        }
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.MxPos = Torque.Zero;
                        torsor.CircularTorsor.MxNeg = Torque.Zero;
                    }
                }
                #endregion

                #region My (bending moment)
                if (row?.GetCell(3) != null)
                {
                    try
                    {
                        var value = row.GetCell(3).NumericCellValue;
                        if (value < 0.0)
                        {
                            torsor.CircularTorsor.MyNeg = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MyPos = Torque.Zero;
                        }
                        else if (value > 0.0)
                        {
                            torsor.CircularTorsor.MyPos = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MyNeg = Torque.Zero;
                        }
                        else
                        {
                            torsor.CircularTorsor.MyPos = Torque.Zero;
                            torsor.CircularTorsor.MyNeg = Torque.Zero;
                        }
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.MyPos = Torque.Zero;
                        torsor.CircularTorsor.MyNeg = Torque.Zero;
                    }
                }
                #endregion
                
                toReturn.Add(torsor);
                rowIndex++;
            }

            error = "";
            return toReturn;
        }

        // SLS torsors
        public List<ICircularTorsorPreliminaryDesign> ImportTorsorsSls(string fileName, out string error)
        {
            var toReturn = new List<ICircularTorsorPreliminaryDesign>();
            IWorkbook wb = WorkbookFactory.Create(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));

            if (wb.NumberOfSheets == 0)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }
            ISheet torsorSheet = null;
            for (var i = 0; torsorSheet == null && i < wb.NumberOfSheets; i++)
            {
                if (wb.GetSheetName(i) == TorsorSheetName)
                {
                    torsorSheet = wb.GetSheetAt(i);
                }
            }

            if (torsorSheet == null)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }

            var rowIndex = 0;
            while ((torsorSheet.GetRow(rowIndex)?.GetCell(3) == null || !(torsorSheet.GetRow(rowIndex)?.GetCell(3).ToString()).TryParse(out double d)) && rowIndex < 15)
            {
                rowIndex++;
            }
            if (rowIndex == 15)
            {
                error = LocalizationProvider.Get("ProblemReadingExcelTorsorFile");
                return new List<ICircularTorsorPreliminaryDesign>();
            }

            var unitSystem = torsorSheet.GetRow(1)?.GetCell(3)?.ToString().ToLower() == "kp" ? ModelUtils.EnumUnitSystem.Imperial : ModelUtils.EnumUnitSystem.Metric;
            
            while (torsorSheet.GetRow(rowIndex)?.GetCell(0) != null)
            {
                var torsor = new CircularTorsorPreliminaryDesign();
                var row = torsorSheet.GetRow(rowIndex);

                #region SLS Situation (Ps, Acc ...)

                if (row?.GetCell(0) != null)
                {
                    try
                    {
                        // Codes 3 and 4 match the SLS codes in the combined layout's situation
                        // column. Values 1 and 2 are ignored here.
                        switch (row.GetCell(0).NumericCellValue)
                        {
                            case 3d:
                                torsor.SlsSituation = EnumSlsSituation.Frequent;
                                break;
                            case 4d:
                                torsor.SlsSituation = EnumSlsSituation.Permanent;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Leave to default value
                    }
                }
                #endregion

                #region N (vertical normal loads)
                if (row?.GetCell(1) != null)
                {
                    try
                    {
                        var value = row.GetCell(1).NumericCellValue;
                        torsor.CircularTorsor.N = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Force.FromKilonewtons(value) : Force.FromKilopoundsForce(value);
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.N = Force.Zero;
                    }
                }
                #endregion

                #region Mx (torsion torque) 

                if (row?.GetCell(2) != null)
                {
                    try
                    {
                        var value = row.GetCell(2).NumericCellValue;
                        if (value < 0.0)
                        {
                            torsor.CircularTorsor.MxNeg = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MxPos = Torque.Zero;
                        }
                        else if (value > 0.0)
                        {
                            torsor.CircularTorsor.MxPos = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MxNeg = Torque.Zero;
                        }
                        else
                        {
                            torsor.CircularTorsor.MxPos = Torque.Zero;
                            torsor.CircularTorsor.MxNeg = Torque.Zero;
                        }
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.MxPos = Torque.Zero;
                        torsor.CircularTorsor.MxNeg = Torque.Zero;
                    }
                }
                #endregion

                #region My (bending moment)

                if (row?.GetCell(3) != null)
                {
                    try
                    {
                        var value = row.GetCell(3).NumericCellValue;
                        if (value < 0.0)
                        {
                            torsor.CircularTorsor.MyNeg = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MyPos = Torque.Zero;
                        }
                        else if (value > 0.0)
                        {
                            torsor.CircularTorsor.MyPos = unitSystem == ModelUtils.EnumUnitSystem.Metric ? Torque.FromKilonewtonMeters(value) : Torque.FromKilopoundForceFeet(value);
                            torsor.CircularTorsor.MyNeg = Torque.Zero;
                        }
                        else
                        {
                            torsor.CircularTorsor.MyPos = Torque.Zero;
                            torsor.CircularTorsor.MyNeg = Torque.Zero;
                        }
                    }
                    catch (Exception)
                    {
                        torsor.CircularTorsor.MyPos = Torque.Zero;
                        torsor.CircularTorsor.MyNeg = Torque.Zero;
                    }
                }
                #endregion
                toReturn.Add(torsor);
                rowIndex++;
            }

            error = "";
            return toReturn;
        }
        #endregion
    }
}
