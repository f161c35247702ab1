/*
 * One calculation phase. It holds rectangular and circular loads sections, results of both kinds,
 * an optional envelope reference and a bending mode. FillAvailableBendingModes sets the allowed
 * modes for a circular or rectangular wall. If BendingMode is not among them, it is moved to the
 * first allowed mode.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Phasage
{
    public class Phase : IPhase
    {
        public Phase()
        {
            LoadsSection = new List<ILoadsSection>();
            CircularLoadsSection = new List<ICircularLoadsSection>();
        }

        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }

        public EnumBendingMode BendingMode { get; set; }

        public IEnvelope RefEnvelope { get; set; }

        public List<ILoadsSection> LoadsSection { get; set; }

        public List<ICircularLoadsSection> CircularLoadsSection { get; set; }

        /// <summary>
        /// A value of -1 means no combination number, and GetComputedName then leaves out the C
        /// part.
        /// </summary>
        public int CombinaisonNumber { get; set; } = -1;

        public string PhaseSourceId { get; set; } = string.Empty;

        public string Color { get; set; }

        public IPhaseResult PhaseResult { get; set; }

        public ICircularPhaseResult CircularPhaseResult { get; set; }

        /// <summary>
        /// Returns the live rectangular list, not a copy; circular loads are not included.
        /// </summary>
        public List<ILoadsSection> GetValues()
        {
            return LoadsSection;
        }

        public string GetComputedName()
        {
            // Example: source id "S1", number 2 and combination 3 give "S1 - P2 C3 " with a
            // trailing space. With no combination the result is "S1 - P2".
            return $"{PhaseSourceId} - P{Number}{(CombinaisonNumber != -1 ? $" C{CombinaisonNumber} " : "")}";
        }

        public List<EnumBendingMode> AvailableBendingModes { get; private set; } = new List<EnumBendingMode>();
        public ScageBusinessLibrary.Shared.EnumSide FrontSide { get; set; } = ScageBusinessLibrary.Shared.EnumSide.Right;

        public void FillAvailableBendingModes(bool isCircular)
        {
            // The list is rebuilt on each call, so repeated calls do not add duplicate entries.
            AvailableBendingModes.Clear();
            if (isCircular)
            {
                AvailableBendingModes.Add(EnumBendingMode.SimpleFlexionX);
                AvailableBendingModes.Add(EnumBendingMode.SimpleFlexionY);
                AvailableBendingModes.Add(EnumBendingMode.CompoundFlexionX);
                AvailableBendingModes.Add(EnumBendingMode.CompoundFlexionY);
                AvailableBendingModes.Add(EnumBendingMode.BiaxialFlexion);
                AvailableBendingModes.Add(EnumBendingMode.CombinedBiaxialFlexion);
            }
            else
            {
                AvailableBendingModes.Add(EnumBendingMode.Simple);
                AvailableBendingModes.Add(EnumBendingMode.Compound);
            }
            // Example: a phase left in Compound mode that is switched to circular becomes
            // SimpleFlexionX.
            if (!AvailableBendingModes.Contains(BendingMode) && AvailableBendingModes.Count > 0)
            {
                BendingMode = AvailableBendingModes[0];
            }
        }
    }
}
