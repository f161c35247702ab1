/*
 * Exposes a Foxta source as a single phase whose circular load sections come from
 * Foxta.FoxtaProject. Any exception during that read becomes a localized error plus the exception
 * message, with an empty list. Plain results are not supported.
 */
using CommonServiceLocator;
using Providers.Shared;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Shapes;
using SydeNo.Localisation;
using Path = System.IO.Path;

namespace Providers
{
    public class FoxtaPhasageInfosProvider : IPhasagesInfosProvider
    {
        public FoxtaPhasageInfosProvider(IPhaseSource phaseSource)
        {
            PhaseSource = phaseSource;
        }

        public IPhaseSource PhaseSource { get; set; }

        public bool IsDoubleWall => false;

        /// <summary>
        /// Always one phase per source, with id "FO{number}", name "Foxta {number}" and the source
        /// number as phase number. Levels are never reported as depths.
        /// </summary>
        public IList<IPhase> ExtractPhases(out bool isDepth)
        {
            isDepth = false;
            PhaseSource.PhasesRef.Clear();

            var phase = ServiceLocator.Current.GetInstance<IPhase>();

            phase.PhaseSourceId = $"FO{PhaseSource.Number}";
            phase.Name = $"Foxta {PhaseSource.Number}";
            phase.Number = PhaseSource.Number;

            PhaseSource.PhasesRef.Add(phase);
            return PhaseSource.PhasesRef;
        }

        /// <summary>
        /// Builds a project from the whole source on each call and passes it only maxStep; the
        /// phase serves only to name it in the error message.
        /// </summary>
        public IList<ICircularLoadsSection> GetCircularResults(IPhase phase, UnitsNet.Length multiplicator, UnitsNet.Length maxStep, out string error)
        {
            try
            {
                var instance = new Foxta.FoxtaProject(PhaseSource);

                return instance.GetLoads(maxStep, out error);
            }
            catch (Exception exception)
            {
                error = string.Format(LocalizationProvider.Get("ProblemReadingExcelFilePhase"), phase.Name);
                error += Environment.NewLine + exception.Message;
                return new List<ICircularLoadsSection>();
            }
        }

        /// <summary>
        /// Always throws NotSupportedException; this provider only supplies circular sections
        /// through GetCircularResults.
        /// </summary>
        public IList<ILoadsSection> GetResults(IPhase phase, UnitsNet.Length multiplicator, out string error)
        {
            throw new NotSupportedException();
        }
    }
}
