/*
 * Exercises three phasage rules. An envelope's stress and crack limits at a level come from the
 * nearest zone at or above it. Empty load levels in a phase are filled by interpolation between
 * the defined ones. Phases are grouped under envelopes, and removing an envelope unassigns its
 * phases. Each test builds its objects directly and reads results back through the public getters.
 */
using System.Linq;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using UnitsNet;
using Xunit;

namespace Main.Tests.ScageBusinessLibrary
{
    public class PhasageTests
    {
        /// <summary>
        /// Each side gets a different value (the right stress is one above the left, the left crack
        /// limit is half the right), so an assertion shows which side the envelope read.
        /// </summary>
        private static SigmaSlsZone Zone(double level, double sigmaLeft, double wkRight) => new SigmaSlsZone
        {
            Level = Length.FromMeters(level),
            SigmaSlsLeft = Pressure.FromMegapascals(sigmaLeft),
            SigmaSlsRight = Pressure.FromMegapascals(sigmaLeft + 1),
            WkMaxLeft = Length.FromMeters(wkRight / 2),
            WkMaxRight = Length.FromMeters(wkRight)
        };

        [Fact]
        public void Envelope_limits_apply_from_the_nearest_zone_at_or_above_the_level()
        {
            var envelope = new Envelope();
            envelope.SigmaSlsZones.Add(Zone(0, 20, 0.0003));
            envelope.SigmaSlsZones.Add(Zone(10, 15, 0.0002));
            // Zones are added out of level order (0, 10, 5), so the lookup cannot rely on
            // insertion order.
            envelope.SigmaSlsZones.Add(Zone(5, 18, 0.0004));

            // At 3 m the nearest zone at or above is the one at 5 m, whose left stress is 18.
            Assert.Equal(18, envelope.GetSigmaSls(Length.FromMeters(3), EnumSide.Left).Megapascals);
            // At 7 m the zone at 10 m applies, and its right stress is 15 + 1 = 16.
            Assert.Equal(16, envelope.GetSigmaSls(Length.FromMeters(7), EnumSide.Right).Megapascals);
            // Below every zone, the lowest one (0 m, left 20) still applies.
            Assert.Equal(20, envelope.GetSigmaSls(Length.FromMeters(-8), EnumSide.Left).Megapascals);
            // A level equal to a zone's own level uses that zone: 5 m gives its right crack limit
            // of 0.0004.
            Assert.Equal(0.0004, envelope.GetWkMax(Length.FromMeters(5), EnumSide.Right).Meters);
            // Above the top zone nothing is allowed.
            Assert.Equal(0, envelope.GetSigmaSls(Length.FromMeters(12), EnumSide.Left).Megapascals);
            Assert.Equal(0, envelope.GetWkMax(Length.FromMeters(12), EnumSide.Left).Meters);
        }

        [Fact]
        public void Load_levels_left_empty_in_a_phase_are_interpolated_between_the_defined_ones()
        {
            var phase = new Phase();
            foreach (var level in new[] { 0.0, -1, -2, -4 })
            {
                phase.LoadsSection.Add(new LoadsSection { Level = Length.FromMeters(level) });
            }
            phase.LoadsSection[0].Uls.N = Force.FromKilonewtons(100);
            // Only levels 0 and -4 get an ULS axial force, and only level -2 gets an SLS moment;
            // every other value stays zero.
            phase.LoadsSection[3].Uls.N = Force.FromKilonewtons(300);
            phase.LoadsSection[2].Sls.MPos = Torque.FromKilonewtonMeters(40);

            // The helper works on the values from GetValues, yet the assertions read
            // phase.LoadsSection, so the sections are updated in place.
            LoadsSectionsHelpers.InterpolateEmptyTorsors(phase.GetValues());

            // By level: -1 lies a quarter of the way from 0 to -4, giving 100 + 0.25 × 200 = 150,
            // and -2 lies halfway, giving 200. Level -2 has its ULS force filled even though its
            // SLS moment was set.
            Assert.Equal(new[] { 100.0, 150, 200, 300 }, phase.LoadsSection.Select(x => x.Uls.N.Kilonewtons).ToArray());
            // Level -1 gets 20, halfway between level 0's zero and level -2's 40, while level -4
            // keeps zero.
            Assert.Equal(new[] { 0.0, 20, 40, 0 }, phase.LoadsSection.Select(x => x.Sls.MPos.KilonewtonMeters).ToArray());
        }

        [Fact]
        public void Phasage_groups_phases_by_envelope_and_frees_them_when_the_envelope_goes()
        {
            var phasage = new Phasage();
            var uls = new Envelope { Name = "ULS" };
            var sls = new Envelope { Name = "SLS" };
            phasage.AddEnvelope(uls);
            phasage.AddEnvelope(sls);
            var p1 = new Phase { Number = 1, RefEnvelope = sls };
            var p2 = new Phase { Number = 2, RefEnvelope = uls };
            var p3 = new Phase { Number = 3, RefEnvelope = uls };
            phasage.AddPhaseRange(new[] { p1, p2, p3 });

            // Phases come back in the order they were added, filtered by their RefEnvelope.
            Assert.Equal(new[] { 2, 3 }, phasage.GetPhasesForEnvelope(uls).Select(p => p.Number).ToArray());
            // Selecting an envelope selects its first phase, unless the selected phase is already one of its.
            phasage.SelectedEnvelope = uls;
            Assert.Same(p2, phasage.SelectedPhase);
            // Once a phase of the envelope is selected by hand, selecting the same envelope again
            // must keep it.
            phasage.SelectedPhase = p3;
            phasage.SelectedEnvelope = uls;
            Assert.Same(p3, phasage.SelectedPhase);

            // Removing an envelope clears RefEnvelope on its phases but keeps the phases in the
            // phasage, where they show up as unassigned.
            phasage.RemoveEnvelope(uls);
            Assert.Null(p2.RefEnvelope);
            Assert.Equal(new[] { 2, 3 }, phasage.GetUnassignedPhases().Select(p => p.Number).ToArray());
            Assert.Same(sls, phasage.Envelopes.Single());
            // The phase of the remaining envelope is left attached.
            Assert.Same(p1, phasage.GetPhasesForEnvelope(sls).Single());
        }
    }
}
