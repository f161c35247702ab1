/*
 * Exercises the diagram envelope pipeline on small hand-made diagrams whose entries are (z, Pos,
 * Neg) triples, with z falling downward. The tests cover each stage in turn: crossing depths found
 * between pairs of diagram segments, merging of those crossings with the diagrams' own depths in
 * downward order, interpolation of every diagram at each depth, and the positive maximum and
 * negative minimum kept there. BoundaryDiagramService is then checked end to end. A jump, written
 * as two consecutive entries at the same z, must stay as two levels carrying the value above and
 * the value below. A last test resamples diagrams on a fixed step through a small
 * UniformDiagramService subclass.
 */
using System.Collections.Generic;
using System.Linq;
using DalveNo.DiagramManager;
using UnitsNet;
using Xunit;

namespace Main.Tests.DalveNo
{
    public class DiagramManagerTests
    {
        /// <summary>
        /// Test entry where Z is the depth and Pos and Neg are the values the services read through
        /// selectors. Neg defaults to NaN when a test needs only Pos, and Pos is settable so the
        /// resampler can write into new entries.
        /// </summary>
        private class Level : IDiagramEntry
        {
            public Level(double z, double pos, double neg = double.NaN)
            {
                Z = z;
                Pos = pos;
                Neg = neg;
            }

            public double Z { get; }
            public double Pos { get; set; }
            public double Neg { get; }
            public double GetZ() => Z;
        }

        /// <summary>
        /// Minimal diagram holding its levels in the order given.
        /// </summary>
        private class Diagram : IDiagram<Level>
        {
            private readonly List<Level> _values;
            public Diagram(params Level[] values) { _values = values.ToList(); }
            public List<Level> GetValues() => _values;
        }

        // A grows from 1 to 3 and B falls from 3 to 1 between z = 0 and z = -2: they cross at z = -1.
        private static List<Diagram> Crossing() => new List<Diagram>
        {
            new Diagram(new Level(0, 1, -1), new Level(-2, 3, -3)),
            new Diagram(new Level(0, 3, -3), new Level(-2, 1, -1)),
        };

        /// <summary>
        /// Depths of a result list in order, so level order and repeated depths can be asserted.
        /// </summary>
        private static double[] Zs(IEnumerable<IBoundaryDiagramResult> levels) => levels.Select(x => x.Z).ToArray();

        [Fact]
        public void BoundaryDiagramService_envelopes_both_sides_with_their_crossing_levels()
        {
            // XPos cross at z = -1; XNeg (A from -1 to -3, B at -1.5) cross at z = -0.5.
            var diagrams = new List<Diagram>
            {
                new Diagram(new Level(0, 1, -1), new Level(-2, 3, -3)),
                new Diagram(new Level(0, 3, -1.5), new Level(-2, 1, -1.5)),
            };

            List<IBoundaryDiagramResult> res = new BoundaryDiagramService<Diagram, Level>(diagrams, x => x.Pos, x => x.Neg).Calculate();

            // Levels are the diagram depths 0 and -2 plus the XPos crossing at -1 and the XNeg
            // crossing at -0.5. At z = -0.5, A gives 1.5 and B 2.5, hence XPos 2.5, while both
            // give -1.5 on the negative side.
            Assert.Equal(new[] { 0.0, -0.5, -1.0, -2.0 }, Zs(res));
            Assert.Equal(new[] { 3.0, 2.5, 2.0, 3.0 }, res.Select(x => x.XPos).ToArray());
            Assert.Equal(new[] { -1.5, -1.5, -2.0, -3.0 }, res.Select(x => x.XNeg).ToArray());
            // An empty set of diagrams yields no levels, and the negative selector may be omitted.
            Assert.Empty(new BoundaryDiagramService<Diagram, Level>(new List<Diagram>(), x => x.Pos).Calculate());

            // A diagram of a single level gives that level.
            res = new BoundaryDiagramService<Diagram, Level>(new List<Diagram> { new Diagram(new Level(0, 2, -1)) }, x => x.Pos, x => x.Neg).Calculate();
            Assert.Equal((0.0, 2.0, -1.0), (Assert.Single(res).Z, res[0].XPos, res[0].XNeg));
        }

        [Fact]
        public void IntersectionLevelsGenerator_tests_each_pair_of_segments_once()
        {
            var pairs = 0;
            // The delegate receives the end entries of one segment of each diagram and returns the
            // depths where they cross. Here d1 = 1 - 3 = -2 and d2 = 3 - 1 = 2 differ in sign, so
            // z = 0 + (-2)(-2)/(-4) = -1.
            var generator = new IntersectionLevelsGenerator<Diagram, Level>((a1, a2, b1, b2) =>
            {
                pairs++;
                double d1 = a1.Pos - b1.Pos, d2 = a2.Pos - b2.Pos;
                return d1 * d2 < 0 ? new List<double> { a1.Z + (a2.Z - a1.Z) * d1 / (d1 - d2) } : new List<double>();
            });

            List<IBoundaryDiagramResult> res = generator.GetIntersectionLevels(Crossing());

            Assert.Equal(new[] { -1.0 }, Zs(res));
            // Each diagram has a single segment, so exactly one pair is tested.
            Assert.Equal(1, pairs);
        }

        [Fact]
        public void OrderLevelService_merges_levels_downward_and_repeats_a_jump()
        {
            var diagrams = new List<Diagram>
            {
                new Diagram(new Level(0, 1), new Level(-1, 1), new Level(-1, 5), new Level(-3, 5)),
                new Diagram(new Level(-0.5, 2), new Level(-2, 2)),
            };
            var intersections = new List<IBoundaryDiagramResult> { new BoundaryDiagramResult { Z = -2.5 } };

            List<IBoundaryDiagramResult> res = new OrderLevelService<Diagram, Level>().GetOrderedLevels(diagrams, intersections);

            // The expected depths merge 0, -1 and -3 from the first diagram, -0.5 and -2 from the
            // second, and the crossing at -2.5.
            Assert.Equal(new[] { 0.0, -0.5, -1.0, -2.0, -2.5, -3.0 }, Zs(res).Distinct().ToArray());
            // The jump at z = -1 must survive as at least two entries, so the values above and
            // below it can both be kept.
            Assert.True(Zs(res).Count(z => z == -1.0) >= 2);

            // More crossings than diagram levels: every one is kept.
            intersections = new[] { -0.5, -1, -1.5, -2 }.Select(z => (IBoundaryDiagramResult)new BoundaryDiagramResult { Z = z }).ToList();
            res = new OrderLevelService<Diagram, Level>().GetOrderedLevels(new List<Diagram> { new Diagram(new Level(0, 0), new Level(-3, 0)) }, intersections);
            Assert.Equal(new[] { 0.0, -0.5, -1.0, -1.5, -2.0, -3.0 }, Zs(res).Distinct().ToArray());
        }

        [Fact]
        public void LevelsGenerator_adds_the_crossings_found_to_the_diagram_levels()
        {
            // This stub reports -1.5 for any segment pair, so only its merging with the diagram
            // depths 0 and -2 is checked.
            var intersections = new IntersectionLevelsGenerator<Diagram, Level>((a1, a2, b1, b2) => new List<double> { -1.5 });

            List<IBoundaryDiagramResult> res = new LevelsGenerator<Diagram, Level>(intersections).GetLevels(Crossing());

            Assert.Equal(new[] { 0.0, -1.5, -2.0 }, Zs(res));
        }

        [Fact]
        public void ExtremeValuesGenerator_interpolates_each_diagram_and_keeps_zero_in_the_envelope()
        {
            var levels = new List<IBoundaryDiagramResult>
            {
                new BoundaryDiagramResult { Z = 0 },
                new BoundaryDiagramResult { Z = -0.5 },
                new BoundaryDiagramResult { Z = -2 },
            };

            List<IBoundaryDiagramResult> res = new ExtremeValuesGenerator<Diagram, Level>(x => x.Pos, x => x.Neg).GenerateExtremeValues(Crossing(), levels);

            // At z = -0.5, A interpolates to 1.5 and B to 2.5 on Pos, and to -1.5 and -2.5 on Neg.
            Assert.Equal(new[] { 3.0, 2.5, 3.0 }, res.Select(x => x.XPos).ToArray());
            Assert.Equal(new[] { -3.0, -2.5, -3.0 }, res.Select(x => x.XNeg).ToArray());

            // Values all below zero: the positive envelope stays at 0.
            var negative = new List<Diagram> { new Diagram(new Level(0, -4), new Level(-1, -2)) };
            var twoLevels = new List<IBoundaryDiagramResult> { new BoundaryDiagramResult { Z = 0 }, new BoundaryDiagramResult { Z = -1 } };
            // Pos values of -4 and -2 never exceed zero, so the positive envelope stays 0 at both
            // levels.
            Assert.Equal(new[] { 0.0, 0.0 }, new ExtremeValuesGenerator<Diagram, Level>(x => x.Pos).GenerateExtremeValues(negative, twoLevels).Select(x => x.XPos).ToArray());
        }

        [Fact]
        public void EnveloppeValuesGenerator_takes_the_upper_and_lower_value_at_a_jump()
        {
            var diagrams = new List<Diagram> { new Diagram(new Level(0, 1), new Level(-1, 1), new Level(-1, 5), new Level(-2, 5)) };
            var levels = new List<IBoundaryDiagramResult>
            {
                new BoundaryDiagramResult { Z = 0 },
                new BoundaryDiagramResult { Z = -1 },
                new BoundaryDiagramResult { Z = -1 },
                new BoundaryDiagramResult { Z = -2 },
            };

            List<IBoundaryDiagramResult> res = new EnveloppeValuesGenerator<Diagram, Level>(x => x.Pos).GetEnveloppes(diagrams, levels);

            // The first of the two -1 levels takes the value above the jump (1), and the second
            // takes the value below it (5).
            Assert.Equal(new[] { 1.0, 1.0, 5.0, 5.0 }, res.Select(x => x.XPos).ToArray());
        }

        [Fact]
        public void BoundaryDiagramService_keeps_a_plain_entry_at_the_depth_of_another_diagram_s_jump()
        {
            // A jumps from 1 to 2 at z = -1, where B has a plain entry of 5: the envelope is 5 on both
            // sides of the jump.
            var diagrams = new List<Diagram>
            {
                new Diagram(new Level(0, 1), new Level(-1, 1), new Level(-1, 2), new Level(-2, 2)),
                new Diagram(new Level(0, 0), new Level(-1, 5), new Level(-2, 0)),
            };

            List<IBoundaryDiagramResult> res = new BoundaryDiagramService<Diagram, Level>(diagrams, x => x.Pos).Calculate();

            // B's plain entry of 5 at z = -1 must apply to both jump entries there, not to just
            // one of them.
            Assert.All(res.Where(x => x.Z == -1.0), x => Assert.Equal(5.0, x.XPos));
        }

        [Fact]
        public void IntersectionLevelsGenerator_handles_a_later_diagram_without_the_source_levels()
        {
            // B has no entry at z = -1; A and B cross at z = -1.5.
            var diagrams = new List<Diagram>
            {
                new Diagram(new Level(0, 0), new Level(-1, 1), new Level(-2, 3)),
                new Diagram(new Level(0, 2), new Level(-2, 2)),
            };

            List<IBoundaryDiagramResult> res = new BoundaryDiagramService<Diagram, Level>(diagrams, x => x.Pos).Calculate();

            // B's single segment spans both of A's segments. A rises from 1 to 3 between -1 and -2
            // and meets B's constant 2 halfway, at -1.5.
            Assert.Equal(new[] { 0.0, -1.0, -1.5, -2.0 }, Zs(res));
        }

        /// <summary>
        /// New entries start with a NaN Pos, matching entries copy Pos, other levels interpolate
        /// linearly in z, and any entry with Pos 30 counts as an extremum.
        /// </summary>
        private class UniformService : UniformDiagramService<Level>
        {
            protected override Level CreateLine(Length level) => new Level(level.Meters, double.NaN);
            protected override void SetValues(Level resLoad, Level refLoad) => resLoad.Pos = refLoad.Pos;
            protected override void SetInterpolatedValues(Level load1, Level load2, Level resLoad) =>
                resLoad.Pos = load1.Pos + (load2.Pos - load1.Pos) * (resLoad.Z - load1.Z) / (load2.Z - load1.Z);
            protected override bool IsExtremum(List<Level> loadList, int index) => loadList[index].Pos == 30;
        }

        [Fact]
        public void UniformDiagramService_resamples_every_diagram_on_the_same_levels()
        {
            var lists = new List<List<Level>>
            {
                new List<Level> { new Level(0, 0), new Level(-4, 4) },
                new List<Level> { new Level(-1, 10), new Level(-3, 30) },
                new List<Level> { new Level(-1, 7) },
            };

            List<IList<Level>> res = new UniformService().GetUniformDiagrams(lists, Length.FromMeters(2), out string error);

            Assert.Equal("", error);
            // The one-level third list is removed from the caller's list itself, not only left out
            // of the result.
            Assert.Equal(2, lists.Count);
            Assert.Equal(2, res.Count);
            // A 2 m step from 0 to -4 gives 0, -2 and -4. The depth -3 is added because the second
            // diagram's entry there has Pos 30, while its plain entry at -1 is not kept.
            Assert.All(res, d => Assert.Equal(new[] { 0.0, -2.0, -3.0, -4.0 }, d.Select(x => x.Z).ToArray()));
            Assert.Equal(new[] { 0.0, 2.0, 3.0, 4.0 }, res[0].Select(x => x.Pos).ToArray());
            // The second diagram at -2 interpolates between 10 at -1 and 30 at -3, giving 20.
            Assert.Equal(new[] { 20.0, 30.0 }, res[1].Skip(1).Take(2).Select(x => x.Pos).ToArray());

            // A zero step is reported through the error output.
            new UniformService().GetUniformDiagrams(new List<List<Level>> { new List<Level> { new Level(0, 0), new Level(-1, 1) }, new List<Level> { new Level(0, 0), new Level(-1, 1) } }, Length.Zero, out error);
            Assert.Equal("CalculationStepNotDefined", error);
        }
    }
}
