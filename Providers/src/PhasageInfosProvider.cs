/*
 * Picks a reader for each phase source of a project. GetProviders maps the sources one to one, in
 * order, onto GetProvider and keeps null entries. GetProvider tests the source type and file paths
 * and returns a Krea, Excel or Foxta provider. It returns null when nothing fits or when an
 * exception is thrown, after logging the exception's message.
 */
using ScageBusinessLibrary.Phasage;
using SydeNo.Logging;
using CommonServiceLocator;
using System.Collections.Generic;
using System.IO;

namespace Providers
{
    public static class PhasageInfosProvider
    {
        public static List<IPhasagesInfosProvider> GetProviders(List<IPhaseSource> phaseSources)
        {
            List<IPhasagesInfosProvider> phasesInfoProviders = new List<IPhasagesInfosProvider>();
            foreach (IPhaseSource phaseSource in phaseSources)
            {
                phasesInfoProviders.Add(GetProvider(phaseSource));
            }

            return phasesInfoProviders;
        }

        public static IPhasagesInfosProvider GetProvider(IPhaseSource phaseSource)
        {
            try
            {
                // A Krea source needs a companion file whose path is the source path with its last
                // character replaced by "R": for "run.abc" it checks "run.abR". If that file is
                // missing, the source ends as null, since no later test matches its type.
                if (phaseSource.PhaseSourceType == EnumPhaseSourceType.Krea && phaseSource.KreaPhaseSourceFile.Length > 0 && File.Exists(phaseSource.KreaPhaseSourceFile.Substring(0, phaseSource.KreaPhaseSourceFile.Length - 1) + "R"))
                {
                    return new KreaPhasageInfosProvider(phaseSource);
                }

                if (phaseSource.PhaseSourceType == EnumPhaseSourceType.Excel)
                {
                    // Both the SLS and ULS paths must end in .xls or .xlsx, compared in lower
                    // case, so "Loads.XLSX" is accepted.
                    if (phaseSource.ExcelSlsPhaseSourceFile.ToLowerInvariant().EndsWith(".xls") ||
                        phaseSource.ExcelSlsPhaseSourceFile.ToLowerInvariant().EndsWith(".xlsx"))
                    {
                        if (phaseSource.ExcelUlsPhaseSourceFile.ToLowerInvariant().EndsWith(".xls") ||
                            phaseSource.ExcelUlsPhaseSourceFile.ToLowerInvariant().EndsWith(".xlsx"))
                        {
                            return new ExcelPhasageInfosProvider(phaseSource);
                        }
                    }
                }

                // Foxta sources get no file check here.
                if (phaseSource.PhaseSourceType == EnumPhaseSourceType.Foxta)
                {
                    return new FoxtaPhasageInfosProvider(phaseSource);
                }
            }
            catch (System.Exception e)
            {
                // A failure in the tests above, such as a null path, or in a provider's
                // constructor is logged and turned into a null result.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message);
            }

            return null;
        }
    }
}
