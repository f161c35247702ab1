/*
 * Writes pile preliminary-design results to a semicolon-separated text file: a localized header
 * row, then a unit row, then one row per non-null result holding the pile name, minimum diameter,
 * longitudinal steel ratio as a percentage and transversal steel section. A result without a
 * solution keeps its name but gets "-" in each of the three value columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Providers.DataFormater;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;

namespace Providers.Excel
{
    public class ExcelPreliminaryDesignSynthesisTableProvider : IExcelPreliminaryDesignSynthesisTableProvider
    {
        public void Export(string fileName, List<ICircularPreliminaryDesignPileAnalysisResults> results, EnumUnitSystem unitSystem)
        {
            using (var writer = new StreamWriter(fileName))
            {
                // Each of the first three labels is followed by ";", so the fourth label completes
                // the row. Only that last label falls back to an empty cell when it is missing.
                writer.Write(LocalizationProvider.Get("Pile") + ";" + LocalizationProvider.Get("DiameterNoAccent") + ";" + LocalizationProvider.Get("LongitudinalSteelRatio") + ";");
                writer.WriteLine(LocalizationProvider.Get("TransversalSteelSectionText") ?? "");
                // The leading ";" leaves the pile-name column without a unit, so each unit sits
                // under its value column.
                writer.WriteLine($";{MeterLengthDataFormater.GetUnit(unitSystem)};%;{SquareCentimeterAreaDataFormater.GetUnit(unitSystem)}");

                foreach (var item in results)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    writer.Write(item.PileName);
                    writer.Write(";");
                    writer.Write(item.IsThereASolution ? DataFormater.DataFormater.Formater(item.MinimumDiameter, EnumDataFormat.MeterLength).Get(unitSystem) : "-");
                    writer.Write(";");
                    // The ratio is scaled to a percent and rounded to two decimals to match the
                    // "%" unit cell, e.g. 0.012345 becomes 1.2345 and then 1.23.
                    writer.Write(item.IsThereASolution ? DataFormater.DataFormater.Getter(Math.Round(item.LongitudinalMinimumSteelRatio * 100, 2)) : "-");
                    writer.Write(";");
                    writer.Write(item.IsThereASolution ? DataFormater.DataFormater.Formater(item.TransversalSteelSection, EnumDataFormat.SquareCentimeterArea).Get(unitSystem) : "-");
                    writer.WriteLine();
                }
            }
        }
    }
}
