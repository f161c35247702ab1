using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using KReaBusinessLibrary.Resultats;
using SydeNo.Logging;

namespace Providers.Krea
{
    /// <summary>
    /// Opens a project of the wall-design program and gives its result lines in the order the
    /// load sections are built in: from the highest level down.
    /// </summary>
    public static class KreaProjectProvider
    {
        /// <summary>
        /// Null when the file is missing or cannot be read.
        /// </summary>
        public static KReaBusinessLibrary.Project LoadsKreaProject(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return null;

            try
            {
                return KReaBusinessLibrary.Project.Load(fileName);
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error($"Cannot read {fileName}: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Lines with a level, highest first; a line repeating the previous one is dropped. Null
        /// results give null.
        /// </summary>
        public static List<LigneResultatsELU> GetFilteredUlsResults(ResultatsELU results)
        {
            return results?.LignesResultats
                .Where(n => n != null && !double.IsNaN(n.Niveau.Value))
                .OrderByDescending(n => n.Niveau.Value)
                .Aggregate(new List<LigneResultatsELU>(), (list, n) =>
                {
                    var last = list.LastOrDefault();
                    if (last == null || last.Niveau.Value != n.Niveau.Value || last.ValeurCalculMomentFlechissant.Value != n.ValeurCalculMomentFlechissant.Value
                        || last.ValeurCalculEffortTranchant.Value != n.ValeurCalculEffortTranchant.Value || last.ValeurCalculEffortNormal.Value != n.ValeurCalculEffortNormal.Value)
                        list.Add(n);
                    return list;
                });
        }

        public static List<LigneResultatsELS> GetFilteredSlsResults(ResultatsELS results)
        {
            return results?.LignesResultats
                .Where(n => n != null && !double.IsNaN(n.Niveau.Value))
                .OrderByDescending(n => n.Niveau.Value)
                .Aggregate(new List<LigneResultatsELS>(), (list, n) =>
                {
                    var last = list.LastOrDefault();
                    if (last == null || last.Niveau.Value != n.Niveau.Value || last.ValeurCaracteristiqueMomentFlechissant.Value != n.ValeurCaracteristiqueMomentFlechissant.Value
                        || last.ValeurCaracteristiqueEffortTranchant.Value != n.ValeurCaracteristiqueEffortTranchant.Value || last.ValeurCaracteristiqueEffortNormal.Value != n.ValeurCaracteristiqueEffortNormal.Value)
                        list.Add(n);
                    return list;
                });
        }
    }
}
