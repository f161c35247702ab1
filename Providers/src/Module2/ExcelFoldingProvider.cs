using NPOI.SS.UserModel;
using ScageBusinessLibrary.SharedCage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core = UnitsNet;

namespace Providers.Module2
{
    /// <summary>
    /// Folding catalogue read once from one named sheet of the spreadsheet beside the executable,
    /// like the bar catalogue of ExcelBarTypeProvider.
    /// </summary>
    public abstract class ExcelFoldingProvider<T> where T : IFolding
    {
        #region private members
        private readonly Dictionary<String, T> _foldings;
        #endregion

        #region constructor
        protected ExcelFoldingProvider(string sheetName, Func<string, Core.Length, Core.Length, T> create)
        {
            _foldings = LoadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"ScageCatalog.xlsx"), sheetName, create);
        }
        #endregion

        #region public methods
        /// <summary>
        /// An unknown name falls back to the first catalogue entry.
        /// </summary>
        public T GetFoldingByName(string name)
        {
            if (name != null && _foldings.ContainsKey(name))
            {
                return _foldings[name];
            }
            else
            {
                return _foldings.First().Value;
            }
        }

        public T GetFirstFolding()
        {
            return _foldings.First().Value;
        }

        public List<string> GetFoldings()
        {
            return _foldings.Keys.ToList();
        }

        /// <summary>
        /// Only the foldings the bar type can be bent to.
        /// </summary>
        public List<string> GetFoldings(IBarType bar)
        {
            return _foldings.Where(n => bar == null || bar.IsFoldingCompatible(n.Value)).Select(n => n.Key).ToList();
        }
        #endregion

        #region private methods
        private Dictionary<String, T> LoadCatalog(string fileName, string sheetName, Func<string, Core.Length, Core.Length, T> create)
        {
            Dictionary<String, T> returnValue = new Dictionary<string, T>();
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                ISheet sheet = WorkbookFactory.Create(file).GetSheet(sheetName);

                // Row 0 is a header: name, additional length (mm), mandrel (mm).
                for (int i = 1; sheet.GetRow(i) != null && (sheet.GetRow(i).GetCell(0)?.ToString() ?? String.Empty) != String.Empty && i < 1000; i++)
                {
                    string name = sheet.GetRow(i).GetCell(0).ToString();
                    double.TryParse(sheet.GetRow(i).GetCell(1).ToString(), out double additionalLength);
                    double.TryParse(sheet.GetRow(i).GetCell(2).ToString(), out double mandrel);

                    returnValue.Add(name, create(name, Core.Length.FromMillimeters(additionalLength), Core.Length.FromMillimeters(mandrel)));
                }
            }
            return returnValue;
        }
        #endregion
    }
}
