/*
 * Builds a catalog of bar types from the first sheet of ScageCatalog.xlsx in the application base
 * directory and serves it from memory. The constructor reads the file once into a dictionary keyed
 * by the text in the first column. Lookups and the name list are then answered from that
 * dictionary without touching the file again. A lookup for an unknown name falls back to the first
 * loaded entry.
 */
using NPOI.SS.UserModel;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core = UnitsNet;

namespace Providers.Module2
{
    public class ExcelBarTypeProvider : IBarTypeProvider
    {
        #region private members
        private readonly Dictionary<String, IBarType> _bartypes;
        #endregion

        #region constructor
        public ExcelBarTypeProvider()
        {
            // The catalog is loaded eagerly, so a missing or locked file makes the FileStream
            // constructor throw and construction fails.
            _bartypes = LoadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"ScageCatalog.xlsx"));
        }
        #endregion

        #region public methods
        public IBarType GetBarTypeByName(string name)
        {
            if(_bartypes.ContainsKey(name))
            {
                return _bartypes[name];
            }
            else
            {
                // An unknown name returns the first entry in dictionary enumeration order. If the
                // sheet had no data rows, First() throws InvalidOperationException.
                return _bartypes.First().Value;
            }
        }

        public List<string> GetBarTypes()
        {
            List<string> barTypes = new List<string>();
            foreach (var bartype in _bartypes)
            {
                barTypes.Add(bartype.Key);
            }
            return barTypes;
        }
        #endregion

        #region private methods
        private Dictionary<String, IBarType> LoadCatalog(string fileName)
        {
            FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            ISheet sheet = WorkbookFactory.Create(file).GetSheetAt(0);
            Dictionary<String, IBarType> returnValue = new Dictionary<string, IBarType>();
            
            // Row 0 is skipped as a header. Reading stops at the first missing row or the first
            // row whose first cell is missing or empty. The i < 1000 bound caps the data at rows 1
            // to 999.
            for (int i = 1; sheet.GetRow(i)!=null && (sheet.GetRow(i).GetCell(0)?.ToString() ?? String.Empty)!= String.Empty &&  i < 1000 ; i++)
            {
                string name = sheet.GetRow(i).GetCell(0).ToString();
                string description = sheet.GetRow(i).GetCell(1).ToString();
                // A cell that fails to parse under the current culture leaves its value at 0
                // instead of throwing, so a bad number becomes a zero dimension.
                double.TryParse(sheet.GetRow(i).GetCell(2).ToString(), out double diameter);
                double.TryParse(sheet.GetRow(i).GetCell(3).ToString(), out double innerDiameter);
                double.TryParse(sheet.GetRow(i).GetCell(4).ToString(), out double area);
                double.TryParse(sheet.GetRow(i).GetCell(5).ToString(), out double weight);
                double.TryParse(sheet.GetRow(i).GetCell(6).ToString(), out double outerDiameter);

                // Diameters are read as millimetres, area as square centimetres and weight as
                // kilograms. The outer diameter from column 6 is passed before the area, not in
                // column order. A repeated name makes Add throw ArgumentException.
                returnValue.Add(name, new BarType(name, description,Core.Length.FromMillimeters(diameter), Core.Length.FromMillimeters(innerDiameter), Core.Length.FromMillimeters(outerDiameter), Core.Area.FromSquareCentimeters(area),Core.Mass.FromKilograms(weight)));
            }
            return returnValue;
        }
        #endregion
    }
}
