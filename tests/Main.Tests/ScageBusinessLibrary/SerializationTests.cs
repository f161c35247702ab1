/*
 * Round-trips the three payloads of the program–kernel stream: module 1 rectangular input, a
 * single phase result and a whole cage result. For each, the test writes with the object's
 * Serialize, reads back with the matching BinaryReader extension, and checks the values field by
 * field. The shared RoundTrip helper also asserts that reading consumes every byte written, so a
 * field written but not read, or read but not written, fails the test. Nested objects, empty lists
 * and null members are included, so their encoding is covered as well.
 */
using System;
using System.IO;
using System.Linq;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Serialization;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.CalcParameters;
using UnitsNet;
using Xunit;

namespace Main.Tests.ScageBusinessLibrary
{
    /// <summary>
    /// The binary stream the program and the kernel process exchange: what one side writes the other reads back.
    /// </summary>
    public class SerializationTests
    {
        /// <summary>
        /// Writes the payload and then reads it back from the same in-memory buffer.
        /// </summary>
        private static T RoundTrip<T>(Action<BinaryWriter> write, Func<BinaryReader, T> read)
        {
            using var stream = new MemoryStream();
            // The writer is created with leaveOpen true so that disposing it flushes its bytes
            // without closing the stream the reader still needs. It uses UTF-8, the same default
            // encoding the reader uses.
            using (var writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true))
            {
                write(writer);
            }
            // The stream is rewound so the reader starts at the first byte written.
            stream.Position = 0;
            using var reader = new BinaryReader(stream);
            T result = read(reader);
            // Leftover bytes would mean the reader stopped early; reading past the end would
            // already have thrown.
            Assert.Equal(stream.Length, stream.Position);
            return result;
        }

        /// <summary>
        /// The ULS positive moment is a tenth of the axial force (2500 N gives 250 N·m), so a
        /// swapped field shows as a wrong value. The SLS negative moment is set on its own.
        /// </summary>
        private static LoadsSection Loads(double level, double nUls, double mSls)
        {
            var loads = new LoadsSection { Level = Length.FromMeters(level) };
            loads.Uls.N = Force.FromNewtons(nUls);
            loads.Uls.MPos = Torque.FromNewtonMeters(nUls / 10);
            loads.Sls.MNeg = Torque.FromNewtonMeters(mSls);
            return loads;
        }

        /// <summary>
        /// Every result carries the same loads (1000 N, -200 N·m). The SLS right steel is half the
        /// ULS left steel, so 0.0020 m² reads back as 0.0010 m² for SLS. Only the ULS negative
        /// flexural As2Needed flag is set, which leaves the positive one to prove that false also
        /// survives.
        /// </summary>
        private static LoadsSectionResults LoadResult(double level, double asUls)
        {
            var result = new LoadsSectionResults { Loads = Loads(level, 1000, -200) };
            result.RequiredSteelSectionsUls.AsLeft.Section = Area.FromSquareMeters(asUls);
            result.RequiredSteelSectionsSls.AsRight.Section = Area.FromSquareMeters(asUls / 2);
            result.Results.Design.Uls.NegativeFlexural.As2Needed = true;
            return result;
        }

        [Fact]
        public void Module1_rectangular_input_is_read_back_as_written()
        {
            // The material is built from just a concrete name and a steel yield strength; its
            // derived design parameters are compared after reading.
            var material = new WallMaterial(new Concrete { ConcreteName = "C30/37" }, new Steel { Fyk = Pressure.FromMegapascals(550) });
            var input = new Module1RectangularInput
            {
                RecalculateShiftedDiagrams = true,
                OffsetLength = Length.FromMeters(0.5),
                MaxCalculationStep = Length.FromMeters(0.25),
                UlsSituation = EnumUlsSituation.Accidental,
                SlsSituation = EnumSlsSituation.Permanent,
                WallMaterial = material,
                RectangularSection = new RectangularSectionGeometry { Thickness = Length.FromMeters(0.6), Width = Length.FromMeters(2.4) },
                SteelPosition = new SteelPositions { Dtop = Length.FromMeters(0.05), Dbottom = Length.FromMeters(0.07) },
            };
            // Two phases of different sizes (2 and 1 sections) check that section counts and phase
            // order are kept.
            var phase1 = new Phase();
            phase1.LoadsSection.Add(Loads(0, 1500, 300));
            phase1.LoadsSection.Add(Loads(-4, 2500, -700));
            var phase2 = new Phase();
            phase2.LoadsSection.Add(Loads(-2, 800, 100));
            input.PhasesItems.Add(phase1);
            input.PhasesItems.Add(phase2);
            // Only the left stress and the right crack limit are set, so each side is read from
            // its own field.
            input.SigmaSlsZones.Add(new SigmaSlsZone { Level = Length.FromMeters(-3), SigmaSlsLeft = Pressure.FromMegapascals(18), WkMaxRight = Length.FromMeters(0.0003) });

            // Serialize is passed as a method group matching Action<BinaryWriter>, and the reader
            // call is an extension method on BinaryReader.
            var read = RoundTrip(input.Serialize, r => r.DeSerializeModule1Input());

            Assert.True(read.RecalculateShiftedDiagrams);
            // RecalculateSteelSections is never set, so it must come back false rather than take
            // another flag's value.
            Assert.False(read.RecalculateSteelSections);
            Assert.Equal(0.5, read.OffsetLength.Meters);
            Assert.Equal(0.25, read.MaxCalculationStep.Meters);
            Assert.Equal(EnumUlsSituation.Accidental, read.UlsSituation);
            Assert.Equal("C30/37", read.WallMaterial.Concrete.ConcreteName);
            // The derived design strength must agree to nine decimal places, whether it is written
            // out or recomputed from the concrete name.
            Assert.Equal(material.ConcreteDesignParameters.FckStar.Value.Megapascals, read.WallMaterial.ConcreteDesignParameters.FckStar.Value.Megapascals, 9);
            Assert.Equal(550, read.WallMaterial.Steel.Fyk.Megapascals, 9);
            Assert.Equal(2.4, read.RectangularSection.Width.Meters);
            Assert.Equal(0.07, read.SteelPosition.Dbottom.Meters);
            Assert.Equal(new[] { 2, 1 }, read.PhasesItems.Select(p => p.LoadsSection.Count).ToArray());
            // The second section of the first phase is the one written at -4 m with 2500 N.
            ILoadsSection deep = read.PhasesItems[0].LoadsSection[1];
            Assert.Equal(-4, deep.Level.Meters);
            Assert.Equal(2500, deep.Uls.N.Newtons);
            Assert.Equal(250, deep.Uls.MPos.NewtonMeters);
            Assert.Equal(-700, deep.Sls.MNeg.NewtonMeters);
            // The stress zones and the situations reach the phases through their shared envelope.
            IEnvelope envelope = read.PhasesItems[1].RefEnvelope;
            Assert.Same(envelope, read.PhasesItems[0].RefEnvelope);
            Assert.Equal(EnumSlsSituation.Permanent, envelope.SlsSituation);
            // At -3.5 m the only zone, at -3 m, is at or above the level, so its limits apply.
            Assert.Equal(18, envelope.GetSigmaSls(Length.FromMeters(-3.5), EnumSide.Left).Megapascals, 9);
            Assert.Equal(0.0003, envelope.GetWkMax(Length.FromMeters(-3.5), EnumSide.Right).Meters, 12);
        }

        [Fact]
        public void Phase_result_is_read_back_as_written()
        {
            var phaseResult = new PhaseResult();
            phaseResult.LoadResults.Add(LoadResult(0, 0.0012));
            phaseResult.LoadResults.Add(LoadResult(-3, 0.0020));

            IPhaseResult read = RoundTrip(phaseResult.Serialize, r => r.DeSerializePhaseResult());

            // The sections keep their written order, read through GetValues and their level.
            Assert.Equal(new[] { 0.0, -3.0 }, read.GetValues().Select(x => x.GetZ()).ToArray());
            ILoadsSectionResults second = read.LoadResults[1];
            Assert.Equal(0.0020, second.RequiredSteelSectionsUls.AsLeft.Section.SquareMeters);
            Assert.Equal(0.0010, second.RequiredSteelSectionsSls.AsRight.Section.SquareMeters);
            Assert.Equal(1000, second.Loads.Uls.N.Newtons);
            Assert.True(second.Results.Design.Uls.NegativeFlexural.As2Needed);
            // The positive flag was left false by the helper, so this checks that false survives
            // next to a true flag.
            Assert.False(second.Results.Design.Uls.PositiveFlexural.As2Needed);
        }

        [Fact]
        public void Cage_result_is_read_back_as_written()
        {
            var cageResult = new RectangularCageResults { OffsetLength = Length.FromMeters(0.3) };
            // Only the left longitudinal diagram and the transversal diagram get points; the right
            // diagram stays empty, to check that an empty list survives.
            cageResult.PracticalSteelSections.LongitudinalDiagramLeft.Add(Tuple.Create(Length.FromMeters(-1), Area.FromSquareMeters(0.004)));
            cageResult.PracticalSteelSections.TransversalDiagram.Add(Tuple.Create(Length.FromMeters(-2), Area.FromSquareMeters(0.001)));
            // Each limit is given only for one sign or one state, so every value read back comes
            // from a distinct field.
            cageResult.EnvelopeResults.SectionValidityDomain.Add(new SectionValidityDomain
            {
                Level = Length.FromMeters(-1.5),
                Uls = new SectionValidityDomainUls
                {
                    ResistantShear = Force.FromNewtons(4.0E5),
                    ResistantBending = new ResistantBending { Positive = Torque.FromNewtonMeters(9.0E5), Negative = Torque.FromNewtonMeters(-7.0E5) }
                },
                Sls = new SectionValidityDomainSls
                {
                    ResistantBending = new ResistantBending { Positive = Torque.FromNewtonMeters(6.0E5) },
                    SteelAllowedStresses = new Stresses { Positive = Pressure.FromPascals(4.0E8) },
                    ConcreteAllowedStresses = new Stresses { Negative = Pressure.FromPascals(1.8E7) },
                    AllowedCrackOpening = new AllowedCrackOpening { Positive = Length.FromMeters(0.0002) }
                }
            });
            var loadResult = LoadResult(-1.5, 0.003);
            // Only the positive SLS flexural check is set; the negative check and the crack
            // results stay unset.
            loadResult.Results.SlsCheck.PositiveFlexural = new SectionCheckResultsSlsFlexural { SigmaC = Pressure.FromPascals(1.2E7), SigmaS2 = Pressure.FromPascals(2.1E8) };
            var phaseResult = new PhaseResult();
            phaseResult.LoadResults.Add(loadResult);
            cageResult.PhaseResults.Add(phaseResult);

            IRectangularCageResults read = RoundTrip(cageResult.Serialize, r => r.DeSerializeCageResult());

            Assert.Equal(0.3, read.OffsetLength.Meters);
            Assert.Equal(0.004, read.PracticalSteelSections.LongitudinalDiagramLeft.Single().Item2.SquareMeters);
            Assert.Empty(read.PracticalSteelSections.LongitudinalDiagramRight);
            Assert.Equal(-2, read.PracticalSteelSections.TransversalDiagram.Single().Item1.Meters);
            ISectionValidityDomain domain = read.EnvelopeResults.SectionValidityDomain.Single();
            Assert.Equal(4.0E5, domain.Uls.ResistantShear.Newtons);
            Assert.Equal(-7.0E5, domain.Uls.ResistantBending.Negative.NewtonMeters);
            Assert.Equal(6.0E5, domain.Sls.ResistantBending.Positive.NewtonMeters);
            Assert.Equal(4.0E8, domain.Sls.SteelAllowedStresses.Positive.Pascals);
            Assert.Equal(1.8E7, domain.Sls.ConcreteAllowedStresses.Negative.Pascals);
            Assert.Equal(0.0002, domain.Sls.AllowedCrackOpening.Positive.Meters);
            ILoadsSectionResults load = read.PhaseResults.Single().LoadResults.Single();
            Assert.Equal(0.003, load.RequiredSteelSectionsUls.AsLeft.Section.SquareMeters);
            Assert.Equal(2.1E8, load.Results.SlsCheck.PositiveFlexural.SigmaS2.Pascals);
            // Unset members come back null, not as default objects.
            Assert.Null(load.Results.SlsCheck.NegativeFlexural);
            Assert.Null(load.Results.SlsCheck.CrackResults);
        }
    }
}
