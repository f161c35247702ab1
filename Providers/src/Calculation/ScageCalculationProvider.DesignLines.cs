/*
 * Runs the two design-line calculations. Each returns null when its input list is empty. Otherwise
 * it wraps the input in a caller object, hands that object to the shared kernel caller with a
 * numeric selector, and returns the object's Output. Before the rectangular run, each section's
 * parameters are refreshed in place. The crack-opening flag is recomputed from the SLS moments and
 * the equivalent diameters. The SLS stress and crack-width limits are read from the envelope at
 * the section's level.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Wall;
using CommonServiceLocator;
using SydeNo.Logging;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Results.Design;
using System.Diagnostics;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace Providers.Calculation
{
    public partial class ScageCalculationProvider
    {
        public List<ICircularLoadSectionResult> CalculateCircularLineDesign(ICircularDesignCalculationInput input)
        {
            // An empty load list gives null, not an empty list, so callers must handle null.
            if (input.CircularDesignParameter.Loads.Count == 0)
                return null;

            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            var stopWatch = Stopwatch.StartNew();
            logger.Info("Start circular design calculation");

            var calculationService = new CircularDesignCalculationCaller(input);
      
            // Output is read as soon as this call returns, so this method relies on
            // StartCalculation having filled it by then.
            _kernelCaller.StartCalculation(3, calculationService);

            logger.Info($"End circular design calculation time {stopWatch.ElapsedMilliseconds} ms");

            return calculationService.Output;
        }

        public List<ISectionResults> CalculateDesignLines(IDesignCalculationInput input)
        {
            // As in the circular case, no design sections means null is returned and the kernel is
            // not called.
            if (input.DesignParameters.Count == 0)
                return null;

            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            var stopWatch = Stopwatch.StartNew();
            logger.Info("Start design calculation");

            // The parameters are changed in place before the caller object is built, so the kernel
            // sees the refreshed crack-opening flags and envelope limits.
            foreach (var designLineSection in input.DesignParameters)
            {
                RefreshDesignParameters(input.Envelope, designLineSection);
            }

            var calculationService = new DesignCalculationCaller(input);

            _kernelCaller.StartCalculation(0, calculationService);

            logger.Info($"End design calculation time {stopWatch.ElapsedMilliseconds} ms");

            return calculationService.Output;
        }

        private void RefreshDesignParameters(IEnvelope envelope, IRectangularDesignParameters designParameters)
        {
            // Null entries in the section list are skipped without error.
            if (designParameters == null)
                return;

            // Crack opening is requested only under single-sign SLS bending with a known
            // equivalent diameter on the tensioned side: positive moment uses the left diameter,
            // negative moment uses the right. Mixed signs or an unset (zero) diameter turn it off.
            if (designParameters.LoadSection.Sls.MPos > Torque.Zero
                && designParameters.LoadSection.Sls.MNeg.Value == 0
                && designParameters.CrackOpeningInputParameters.EquivalentDiametersSet.Left.Value != 0)
            {
                designParameters.CrackOpeningInputParameters.CrackOpeningRequested = true;
            }
            else if (designParameters.LoadSection.Sls.MNeg < Torque.Zero
                && designParameters.LoadSection.Sls.MPos.Value == 0
                && designParameters.CrackOpeningInputParameters.EquivalentDiametersSet.Right.Value != 0)
            {
                designParameters.CrackOpeningInputParameters.CrackOpeningRequested = true;
            }
            else
            {
                // Example: MPos 40 with MNeg −10 fails both branches, and so does MPos 40 with a
                // left diameter of 0, so the flag is cleared. Setting false explicitly also resets
                // a flag left true by an earlier refresh.
                designParameters.CrackOpeningInputParameters.CrackOpeningRequested = false;
            }

            // With no envelope, the stress and crack-width limits keep whatever values they
            // already held. With one, both sides are read at the section's own level.
            if (envelope != null)
            {
                designParameters.SlsSigmaLeft = envelope.GetSigmaSls(designParameters.LoadSection.Level, EnumSide.Left);
                designParameters.SlsSigmaRight = envelope.GetSigmaSls(designParameters.LoadSection.Level, EnumSide.Right);
                designParameters.WkMaxLeft = envelope.GetWkMax(designParameters.LoadSection.Level, EnumSide.Left);
                designParameters.WkMaxRight = envelope.GetWkMax(designParameters.LoadSection.Level, EnumSide.Right);
            }
        }
    }
}
