/*
 * Runs every kernel calculation end to end through the shared KernelProcessFixture, which one
 * instance of the class serves to all tests. Each test builds an input with the static helpers,
 * wraps it in the caller or service for that calculation and hands it to _kernel.Run with a number
 * from 0 to 6, then checks the returned results. The rectangular helpers build torsors, design
 * parameters and single-phase lists of loads. The circular helpers build bar types, a bar-and-hoop
 * reinforcement, a cage holding it, and load sections whose SLS moments are the ULS ones divided
 * by 1.35. One test skips the calculation objects: it writes raw integers to the fixture's first
 * port over TCP and reads the reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Providers.Calculation;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using Xunit;

namespace Main.Tests.Kernel
{
    /// <summary>
    /// Each of the seven calculations of the kernel process, asked through the kernel caller on its port.
    /// </summary>
    public class KernelProcessTests : IClassFixture<KernelProcessFixture>
    {
        /// <summary>
        /// The one fixture instance xUnit shares across the class, so every test uses the same
        /// kernel process and its ports.
        /// </summary>
        private readonly KernelProcessFixture _kernel;

        public KernelProcessTests(KernelProcessFixture kernel)
        {
            _kernel = kernel;
        }

        /// <summary>
        /// Builds one rectangular section's parameters for the transient ULS and frequent SLS
        /// situations, with 400 MPa allowed on each face. The SLS torsor is the ULS one with its
        /// moment divided by 1.35: 200 kN·m gives 148.1 kN·m.
        /// </summary>
        private static RectangularDesignParameters NewRectangularDesignParameters(double mUlsKilonewtonMeters)
        {
            var designParameters = new RectangularDesignParameters()
            {
                UlsSituation = EnumUlsSituation.Transient,
                SlsSituation = EnumSlsSituation.Frequent,
                SlsSigmaLeft = Pressure.FromMegapascals(400),
                SlsSigmaRight = Pressure.FromMegapascals(400)
            };
            // Steel lies 5 cm from the bottom face and from the top face.
            designParameters.SteelPositionModule1.Dbottom = Length.FromMeters(0.05);
            designParameters.SteelPositionModule1.Dtop = Length.FromMeters(0.05);
            designParameters.LoadSection.Uls = NewTorsor(mUlsKilonewtonMeters);
            designParameters.LoadSection.Sls = NewTorsor(mUlsKilonewtonMeters / 1.35);
            return designParameters;
        }

        private static ITorsor NewTorsor(double mPosKilonewtonMeters)
        {
            var torsor = new Torsor();
            // Zeroes every component first, so only the moments and shear set below carry load.
            torsor.FillWith(0);
            torsor.MPos = Torque.FromKilonewtonMeters(mPosKilonewtonMeters);
            // The negative moment is a quarter of the positive one with the opposite sign: 200
            // kN·m gives -50 kN·m.
            torsor.MNeg = Torque.FromKilonewtonMeters(-mPosKilonewtonMeters / 4);
            // The shear stays at 100 kN whatever the moment.
            torsor.V = Force.FromKilonewtons(100);
            return torsor;
        }

        /// <summary>
        /// One set of design parameters per moment given, all on the same 1 m wide, 0.5 m thick
        /// section.
        /// </summary>
        private DesignCalculationInput NewDesignCalculationInput(params double[] mUlsKilonewtonMeters)
        {
            return new DesignCalculationInput()
            {
                WallMaterial = KernelProcessFixture.NewWallMaterial(),
                Geometry = new RectangularSectionGeometry() { Width = Length.FromMeters(1), Thickness = Length.FromMeters(0.5) },
                DesignParameters = mUlsKilonewtonMeters.Select(x => (IRectangularDesignParameters)NewRectangularDesignParameters(x)).ToList()
            };
        }

        [Fact]
        public void A_request_of_another_protocol_version_is_refused_with_status_minus_two()
        {
            // The kernel is started by a first calculation, as the program does.
            Assert.NotNull(_kernel.Run(0, new DesignCalculationCaller(NewDesignCalculationInput(200))));

            // Connects on the loopback address to the first port the fixture exposes, which the
            // first calculation has started.
            using var client = new TcpClient("127.0.0.1", _kernel.Ports[0]);
            var stream = client.GetStream();
            // Sends the 4-byte integer 99 in the machine's byte order in place of the expected
            // protocol version.
            stream.Write(BitConverter.GetBytes(99));
            var reader = new BinaryReader(stream);
            // The reply is two 32-bit integers: first 2, then the status -2.
            Assert.Equal(2, reader.ReadInt32());
            Assert.Equal(-2, reader.ReadInt32());
        }

        /// <summary>
        /// Builds a single phase in compound bending that points to envelope 1, whose one SLS zone
        /// sits at level 10 m with 400 MPa and 0.3 mm crack widths on both faces.
        /// </summary>
        private static List<IPhase> NewRectangularPhases(params double[] mUlsKilonewtonMeters)
        {
            var envelope = new Envelope() { Number = 1 };
            envelope.SigmaSlsZones.Add(new SigmaSlsZone()
            {
                Level = Length.FromMeters(10),
                SigmaSlsLeft = Pressure.FromMegapascals(400),
                SigmaSlsRight = Pressure.FromMegapascals(400),
                WkMaxLeft = Length.FromMillimeters(0.3),
                WkMaxRight = Length.FromMillimeters(0.3)
            });
            var phase = new Phase() { RefEnvelope = envelope, BendingMode = EnumBendingMode.Compound };
            // The i-th moment goes to level -i m, so moments (100, 300) give loads at 0 m and -1
            // m.
            for (int i = 0; i < mUlsKilonewtonMeters.Length; i++)
            {
                // As in NewRectangularDesignParameters, the SLS moment is the ULS one divided by
                // 1.35.
                var loads = new LoadsSection() { Level = Length.FromMeters(-i), Uls = NewTorsor(mUlsKilonewtonMeters[i]), Sls = NewTorsor(mUlsKilonewtonMeters[i] / 1.35) };
                phase.LoadsSection.Add(loads);
            }
            return new List<IPhase>() { phase };
        }

        /// <summary>
        /// Steel 5 cm from each face, the same positions the design parameters use.
        /// </summary>
        private static SteelPositions NewSteelPositions() => new SteelPositions() { Dbottom = Length.FromMeters(0.05), Dtop = Length.FromMeters(0.05) };

        [Fact]
        public void Rectangular_module_1_shifts_the_moments_and_gives_each_level_the_steel_its_moment_needs()
        {
            // Loads of 100 kN·m at 0 m and 300 kN·m at -1 m.
            var phases = NewRectangularPhases(100, 300);
            var input = new Module1RectangularInput()
            {
                RecalculateSteelSections = true,
                RecalculateShiftedDiagrams = true,
                UlsSituation = EnumUlsSituation.Transient,
                SlsSituation = EnumSlsSituation.Frequent,
                OffsetLength = Length.FromMeters(0.5),
                MaxCalculationStep = Length.FromMeters(1),
                WallMaterial = KernelProcessFixture.NewWallMaterial(),
                RectangularSection = new RectangularSectionGeometry() { Width = Length.FromMeters(1), Thickness = Length.FromMeters(0.5) },
                SteelPosition = NewSteelPositions(),
                PhasesItems = phases,
                SigmaSlsZones = phases[0].RefEnvelope.SigmaSlsZones.ToList()
            };

            // Calculation 1 is rectangular module 1.
            var results = _kernel.Run(1, new Module1CalculationService(input));

            var loadResults = Assert.Single(results).LoadResults;
            // One load result per load level of the single phase.
            Assert.Equal(2, loadResults.Count);
            // Results keep the order of the loads, so the second one stays at -1 m.
            Assert.Equal(-1, loadResults[1].Loads.Level.Meters, 6);
            // Shifted by 0.5 m, the moment at level 0 is the one found 0.5 m below: halfway from 100 to 300 kN·m.
            Assert.Equal(200, loadResults[0].Loads.Uls.MPos.KilonewtonMeters, 6);
            // The bottom level keeps its own 300 kN·m.
            Assert.Equal(300, loadResults[1].Loads.Uls.MPos.KilonewtonMeters, 6);
            Assert.True(loadResults[0].RequiredSteelSectionsUls.AsLeft.Section.SquareCentimeters > 0);
            // A larger moment needs more left steel, at ULS and at SLS alike.
            Assert.True(loadResults[1].RequiredSteelSectionsUls.AsLeft.Section > loadResults[0].RequiredSteelSectionsUls.AsLeft.Section);
            Assert.True(loadResults[1].RequiredSteelSectionsSls.AsLeft.Section > loadResults[0].RequiredSteelSectionsSls.AsLeft.Section);
        }

        [Fact]
        public void Rectangular_cage_results_check_each_level_against_the_cage()
        {
            // The same geometry is shared by the input and the cage built from it.
            var geometry = new RectangularSectionGeometry() { Width = Length.FromMeters(1), Thickness = Length.FromMeters(0.5) };
            var phases = NewRectangularPhases(100, 300);
            var input = new Module2RectangularInput()
            {
                OffsetLength = Length.FromMeters(0.2),
                MaxCalculationStep = Length.FromMeters(1),
                WallMaterial = KernelProcessFixture.NewWallMaterial(),
                RectangularSection = geometry,
                SteelPosition = NewSteelPositions(),
                PhasesItems = phases,
                Cage = new RectangularCage(geometry)
            };
            // Each tuple gives an envelope number, its ULS and SLS situations and its SLS zones.
            // Envelope 1 takes the phase's own zones.
            input.SigmaSlsZones.Add(Tuple.Create(1, EnumUlsSituation.Transient, EnumSlsSituation.Frequent, phases[0].RefEnvelope.SigmaSlsZones.ToList()));
            // An envelope that no phase uses yet is sent too.
            input.SigmaSlsZones.Add(Tuple.Create(2, EnumUlsSituation.Transient, EnumSlsSituation.Frequent, new List<ISigmaSlsZone>()));

            // Calculation 2 is rectangular module 2.
            var results = _kernel.Run(2, new Module2CalculationService(input));

            // The offset given in the input comes back unchanged.
            Assert.Equal(0.2, results.OffsetLength.Meters, 6);
            var loadResults = Assert.Single(results.PhaseResults).LoadResults;
            // The required steel still grows with the moment, as in module 1.
            Assert.True(loadResults[1].RequiredSteelSectionsUls.AsLeft.Section > loadResults[0].RequiredSteelSectionsUls.AsLeft.Section);
            // Two validity domains, as many as the envelopes sent.
            Assert.Equal(2, results.EnvelopeResults.SectionValidityDomain.Count);
            // A cage without bars resists the shear with its concrete only, and no bending.
            var domain = results.EnvelopeResults.SectionValidityDomain[0];
            // The resistant shear is above the 100 kN that every torsor carries.
            Assert.True(domain.Uls.ResistantShear.Kilonewtons > 100);
            Assert.Equal(0, domain.Uls.ResistantBending.Positive.KilonewtonMeters, 6);
            // The allowed steel stress is the 400 MPa given in the SLS zones.
            Assert.Equal(400, domain.Sls.SteelAllowedStresses.Positive.Megapascals, 6);
        }

        /// <summary>
        /// Builds a bar type named "HA" plus its diameter. The area is πd²/4, which gives 3.14 cm²
        /// for 20 mm, and the mass value is 7850 times that area in m².
        /// </summary>
        private static BarType NewBarType(double diameterMillimeters)
        {
            var diameter = Length.FromMillimeters(diameterMillimeters);
            return new BarType("HA" + diameterMillimeters, "HA", diameter, diameter * 1.15, diameter * 4,
                Area.FromSquareMeters(Math.PI * Math.Pow(diameter.Meters, 2) / 4), Mass.FromKilograms(7850 * Math.PI * Math.Pow(diameter.Meters, 2) / 4));
        }

        /// <summary>
        /// Twelve 20 mm bars (or the bars given) 7 cm from the edge of a 1 m pile, from 0 down to -10 m, and 10 mm hoops
        /// every 20 cm.
        /// </summary>
        private static (ICircularLongitudinalBar, ICircularTransversalZone) NewCircularReinforcement(ICircularSectionGeometry geometry, ICircularCage cage, ICircularCageElement element,
            int barCount = 12, double barDiameterMillimeters = 20)
        {
            // The longitudinal bar spans 0 m down to -10 m. The element and cage passed in may be
            // null, as in the circular design test.
            var longitudinalBar = new CircularLongitudinalBar(element, null) { Ztop = Length.Zero, Zbottom = Length.FromMeters(-10) };
            // The bars are spread evenly round the circle: 12 bars are 30° apart, at 0°, 30° and
            // so on up to 330°.
            for (int i = 0; i < barCount; i++)
            {
                longitudinalBar.BarItems.Add(new PositionedBarType(geometry, cage, longitudinalBar, NewBarType(barDiameterMillimeters))
                {
                    EdgeDistance = Length.FromMeters(0.07),
                    PolarAngle = Angle.FromDegrees(360.0 / barCount * i)
                });
            }
            // The hoops are 10 mm rings, one bar every 0.2 m from level 0 down.
            var transversalZone = new CircularTransversalZone(element, new Ring(cage, null, NewBarType(10)))
            {
                Ztop = Length.Zero,
                Spacing = Length.FromMeters(0.2),
                NumberOfBars = 1
            };
            return (longitudinalBar, transversalZone);
        }

        /// <summary>
        /// Builds loads at one level with the same axial force and 100 kN of Vx in both torsors,
        /// and equal but opposite positive and negative Mx.
        /// </summary>
        private static CircularLoadsSection NewCircularLoads(double level, double nMeganewtons, double mxMeganewtonMeters)
        {
            var loads = new CircularLoadsSection() { Level = Length.FromMeters(level) };
            // The array holds the section's own torsor objects, so setting their properties here
            // sets the section's.
            foreach (var torsor in new[] { loads.UlsTorsor, loads.SlsTorsor })
            {
                torsor.N = Force.FromMeganewtons(nMeganewtons);
                torsor.Vx = Force.FromKilonewtons(100);
                torsor.Vy = Force.Zero;
                torsor.MxPos = Torque.FromMeganewtonMeters(mxMeganewtonMeters);
                torsor.MxNeg = Torque.FromMeganewtonMeters(-mxMeganewtonMeters);
                torsor.MyPos = Torque.Zero;
                torsor.MyNeg = Torque.Zero;
            }
            // Only the SLS moments are divided by 1.35: 0.6 MN·m becomes 0.444 MN·m, while N stays
            // the same.
            loads.SlsTorsor.MxPos /= 1.35;
            loads.SlsTorsor.MxNeg /= 1.35;
            return loads;
        }

        [Fact]
        public void Circular_design_lines_load_the_section_more_under_a_larger_moment()
        {
            var geometry = new CircularSectionGeometry() { Diameter = Length.FromMeters(1) };
            // No cage or element is needed, since the design parameters carry the bar and the hoop
            // zone directly.
            var (longitudinalBar, transversalZone) = NewCircularReinforcement(geometry, null, null);
            var designParameters = new CircularDesignParameters(null, null)
            {
                UlsSituation = EnumUlsSituation.Transient,
                SlsSituation = EnumSlsSituation.Frequent,
                SlsSigma = Pressure.FromMegapascals(400),
                PhiEq = Length.FromMillimeters(20),
                MinimalDistanceWithWall = Length.FromMeters(0.07),
                LongitudinalBar = longitudinalBar,
                TransversalZone = transversalZone
            };
            // 1 MN of compression at both levels, with 0.3 MN·m at 0 m and 0.6 MN·m at -1 m.
            designParameters.Loads.Add(NewCircularLoads(0, 1, 0.3));
            designParameters.Loads.Add(NewCircularLoads(-1, 1, 0.6));
            var input = new CircularDesignCalculationInput() { WallMaterial = KernelProcessFixture.NewWallMaterial(), Geometry = geometry, CircularDesignParameter = designParameters };

            // Calculation 3 is the circular design.
            var results = _kernel.Run(3, new CircularDesignCalculationCaller(input));

            // One result per load level.
            Assert.Equal(2, results.Count);
            // The allowable bending is above the larger of the two moments, 0.6 MN·m.
            Assert.True(results[0].UlsCircularResults.AllowableBending.MeganewtonMeters > 0.6);
            Assert.True(results[1].UlsCircularResults.MobilizationRateOfBendingStrength > results[0].UlsCircularResults.MobilizationRateOfBendingStrength);
            Assert.True(results[1].UlsCircularResults.IsValid);
            Assert.NotEmpty(results[0].SlsCircularResults.SlsInteractionDiagram.SlsPositiveInteractionDiagram.Points);
            // The steel limit the SLS stress chart labels comes back as entered.
            Assert.Equal(400, results[0].SlsCircularResults.SteelAllowableStress.Megapascals, 6);

            // 10 mm hoops every metre give 1.6 cm²/m, below the minimum: not valid, as their rate over 100 % shows.
            transversalZone.Spacing = Length.FromMeters(1);
            // The input still refers to the same transversal zone, so changing its spacing changes
            // this second run.
            var shear = _kernel.Run(3, new CircularDesignCalculationCaller(input))[0].UlsCircularResults.UlsShearResults;
            Assert.True(shear.MobilizationRateOfShearStrength > 100);
            Assert.False(shear.IsValidShearReinforcementArea);

            // Crack widths, which the screens show for the quasi-permanent situation, are computed for it.
            designParameters.SlsSituation = EnumSlsSituation.Permanent;
            // Same input again, now with the permanent SLS situation.
            Assert.True(_kernel.Run(3, new CircularDesignCalculationCaller(input))[0].SlsCircularResults.IsThereSlsCrackSideResults);
        }

        /// <summary>
        /// Circular module 1's input for one phase against the cage of NewCircularReinforcement's bars, from 0 down to -10 m.
        /// </summary>
        private static Module1CircularInput NewModule1CircularInput(IPhase phase, int barCount = 12, double barDiameterMillimeters = 20)
        {
            // Builds a cage of one element from 0 m to -10 m and attaches the bar and the hoop
            // zone to that element before adding it to the cage.
            var geometry = new CircularSectionGeometry() { Diameter = Length.FromMeters(1) };
            var cage = new CircularCage(geometry);
            var element = new CircularCageElement(cage) { Ztop = Length.Zero, Zbottom = Length.FromMeters(-10) };
            var (longitudinalBar, transversalZone) = NewCircularReinforcement(geometry, cage, element, barCount, barDiameterMillimeters);
            element.AddLongitudinalBar(longitudinalBar, false);
            element.AddTransversalZone(transversalZone);
            cage.AddCageElement(element);
            var input = new Module1CircularInput()
            {
                UlsSituation = EnumUlsSituation.Transient,
                SlsSituation = EnumSlsSituation.Frequent,
                DoReinforcedConcreteCalculation = true,
                OffsetLength = Length.Zero,
                MaxCalculationStep = Length.FromMeters(1),
                WallMaterial = KernelProcessFixture.NewWallMaterial(),
                CircularSection = geometry,
                PhasesItems = new List<IPhase>() { phase },
                CircularCage = cage
            };
            // One SLS zone at level 0 with 400 MPa and 0.3 mm on both faces.
            input.SigmaSlsZones.Add(new SigmaSlsZone() { Level = Length.Zero, SigmaSlsLeft = Pressure.FromMegapascals(400), SigmaSlsRight = Pressure.FromMegapascals(400),
                WkMaxLeft = Length.FromMillimeters(0.3), WkMaxRight = Length.FromMillimeters(0.3) });
            return input;
        }

        [Fact]
        public void Circular_module_1_checks_each_load_against_the_cage_at_its_level()
        {
            var phase = new Phase() { BendingMode = EnumBendingMode.CombinedBiaxialFlexion };
            // Both loads lie inside the cage, at -4 m and -5 m, with 0.3 and 0.6 MN·m.
            phase.CircularLoadsSection.Add(NewCircularLoads(-4, 1, 0.3));
            phase.CircularLoadsSection.Add(NewCircularLoads(-5, 1, 0.6));

            // Calculation 4 is circular module 1.
            var results = _kernel.Run(4, new Module1CircularCalculationService(NewModule1CircularInput(phase)));

            var loadResults = Assert.Single(results.CircularPhaseResults).LoadResults;
            // The load with the larger moment mobilises more of the bending strength.
            Assert.True(loadResults[1].UlsCircularResults.MobilizationRateOfBendingStrength > loadResults[0].UlsCircularResults.MobilizationRateOfBendingStrength);
            // Twelve 20 mm bars: 37.7 cm² at each level of the cage; 25 cm² minimum for a 0.79 m² pile.
            Assert.Equal(37.7, results.CircularCageResults.PracticalSteelSections.LongitudinalDiagram.Diagram[0].Section.SquareCentimeters, 1);
            Assert.Equal(25, results.CircularCageResults.MinimalLongitudinalSteelSection.SquareCentimeters, 6);
            // The cage results hold two section validity domains.
            Assert.Equal(2, results.CircularCageResults.EnvelopeResult.SectionValidityDomains.Count);

            // Below the cage, no bar carries the loads: the ULS check fails, and the SLS stresses are still given.
            var below = new Phase() { BendingMode = EnumBendingMode.CombinedBiaxialFlexion };
            below.CircularLoadsSection.Add(NewCircularLoads(-12, 1, 0.3));
            var belowInput = NewModule1CircularInput(below);
            // The permanent situation is set, the one for which crack results are otherwise given.
            belowInput.SlsSituation = EnumSlsSituation.Permanent;
            // One phase and one load level, so both Single checks must pass.
            var belowResult = Assert.Single(Assert.Single(_kernel.Run(4, new Module1CircularCalculationService(belowInput)).CircularPhaseResults).LoadResults);
            Assert.False(belowResult.UlsCircularResults.IsValid);
            Assert.False(belowResult.SlsCircularResults.IsThereSlsCrackSideResults);
        }

        [Fact]
        public void Circular_module_1_gives_results_for_one_signed_moments_from_the_cage_top_down()
        {
            // Excel loads: positive Mx and My only (their negative parts zero, so the inversed torsor is N alone), N 2 MN,
            // the first level at the cage top.
            var phase = new Phase() { BendingMode = EnumBendingMode.CombinedBiaxialFlexion };
            // Levels 0, -1 and -2 m carry Mx of 0.3, 0.4 and 0.5 MN·m, with a constant 0.1 MN·m of
            // My.
            for (int i = 0; i < 3; i++)
            {
                var loads = new CircularLoadsSection() { Level = Length.FromMeters(-i) };
                foreach (var torsor in new[] { loads.UlsTorsor, loads.SlsTorsor })
                {
                    torsor.N = Force.FromMeganewtons(2);
                    torsor.Vx = Force.FromKilonewtons(100);
                    torsor.Vy = Force.FromKilonewtons(50);
                    torsor.MxPos = Torque.FromMeganewtonMeters(0.3 + 0.1 * i);
                    torsor.MxNeg = Torque.Zero;
                    torsor.MyPos = Torque.FromMeganewtonMeters(0.1);
                    torsor.MyNeg = Torque.Zero;
                }
                phase.CircularLoadsSection.Add(loads);
            }

            // Uses 16 bars of 25 mm in place of the default twelve 20 mm bars.
            var results = _kernel.Run(4, new Module1CircularCalculationService(NewModule1CircularInput(phase, 16, 25)));

            var loadResults = Assert.Single(results.CircularPhaseResults).LoadResults;
            Assert.Equal(3, loadResults.Count);
            // Every level, the top one included, gives a nonzero mobilisation rate.
            Assert.All(loadResults, x => Assert.True(x.UlsCircularResults.MobilizationRateOfBendingStrength > 0));
        }

        [Fact]
        public void Circular_module_1_gives_a_result_at_every_level_of_shifted_one_signed_moments_below_a_pile_head_without_moment()
        {
            // Excel loads in kN·m: the pile head at level 0 with N 2000 kN and no moment, then Mx 250 to 600 kN·m and
            // My = Mx / 3 every 2 m below, in the combined biaxial mode and in the default mode (simple flexion about X, no
            // N: the opposite moments give a torsor with no load).
            var phases = new[] { EnumBendingMode.CombinedBiaxialFlexion, EnumBendingMode.SimpleFlexionX }.Select(mode => new Phase() { BendingMode = mode }).ToList();
            // Five levels 2 m apart, from 0 m to -8 m. My is a third of Mx, so 600 kN·m gives 200
            // kN·m.
            var moments = new[] { 0, 250, 366, 483, 600 };
            foreach (var phase in phases)
            {
                for (int i = 0; i < moments.Length; i++)
                {
                    var loads = new CircularLoadsSection() { Level = Length.FromMeters(-2 * i) };
                    foreach (var torsor in new[] { loads.UlsTorsor, loads.SlsTorsor })
                    {
                        torsor.N = Force.FromKilonewtons(2000);
                        torsor.Vx = Force.Zero;
                        torsor.Vy = Force.Zero;
                        torsor.MxPos = Torque.FromKilonewtonMeters(moments[i]);
                        torsor.MxNeg = Torque.Zero;
                        torsor.MyPos = Torque.FromKilonewtonMeters(moments[i] / 3.0);
                        torsor.MyNeg = Torque.Zero;
                    }
                    phase.CircularLoadsSection.Add(loads);
                }
            }
            // The input is built round the first phase, and the second phase is appended to the
            // same list.
            var input = NewModule1CircularInput(phases[0], 16, 25);
            input.PhasesItems.Add(phases[1]);
            // The diagrams shifted by 0.5 m come back in kN·m, their zero moments included.
            input.OffsetLength = Length.FromMeters(0.5);
            input.RecalculateShiftedDiagrams = true;

            var results = _kernel.Run(4, new Module1CircularCalculationService(input));

            // One set of results per phase, in both bending modes.
            Assert.Equal(2, results.CircularPhaseResults.Count);
            foreach (var loadResults in results.CircularPhaseResults.Select(x => x.LoadResults))
            {
                Assert.Equal(moments.Length, loadResults.Count);
                // Level -8 m, at 600 kN·m, is more mobilised than level -2 m, at 250 kN·m.
                Assert.True(loadResults[4].UlsCircularResults.MobilizationRateOfBendingStrength > loadResults[1].UlsCircularResults.MobilizationRateOfBendingStrength);
            }
        }

        /// <summary>
        /// Research parameters with user-set ratios of 1 % and 2 %, two ratio values and a single 1
        /// m diameter.
        /// </summary>
        private static IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters NewInteractionDiagramResearchParameters()
        {
            return new InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters()
            {
                MinimumLongitudinalSteelRatioType = EnumSteelRatioType.Personalized,
                MaximumLongitudinalSteelRatioType = EnumSteelRatioType.Personalized,
                // Ratios are given in percent, and come back in percent.
                MinRatio = 1,
                MaxRatio = 2,
                RatioSteelNumberOfValues = 2,
                SteelPositionFromEdge = Length.FromMeters(0.07),
                SteelSlsAllowedStress = Pressure.FromMegapascals(400),
                DiameterItems = new List<IDiameter>() { new Diameter() { Value = Length.FromMeters(1) } }
            };
        }

        [Fact]
        public void Interaction_diagrams_reach_a_larger_moment_with_more_steel()
        {
            var input = new Module1CircularInteractionDiagramInput() { WallMaterial = KernelProcessFixture.NewWallMaterial(), ResearchParameters = NewInteractionDiagramResearchParameters() };

            // Calculation 6 builds the interaction diagrams.
            var results = _kernel.Run(6, new CircularInteractionDiagramCalculationService(input));

            var ratios = Assert.Single(results.DiameterAnalysisResultItems).SteelRatioAnalysisResults;
            // One analysis per ratio, returned as 1 and 2 in the same percent units as given.
            Assert.Equal(new[] { 1.0, 2.0 }, ratios.Select(x => Math.Round(x.SteelRatio, 6)));
            // The largest moment reached over all points of all segments of a diagram.
            double MaxMoment(List<IInteractionDiagramSegment> diagram) => diagram.SelectMany(x => x.Points).Max(x => x.M.MeganewtonMeters);
            Assert.True(MaxMoment(ratios[1].UlsTransientInteractionDiagram) > MaxMoment(ratios[0].UlsTransientInteractionDiagram));
            // At the same ratio the accidental diagram reaches further than the transient one.
            Assert.True(MaxMoment(ratios[0].UlsAccidentalInteractionDiagram) > MaxMoment(ratios[0].UlsTransientInteractionDiagram));
            Assert.True(MaxMoment(ratios[1].SlsFrequentInteractionDiagram) > 0);
        }

        /// <summary>
        /// One ULS transient torsor per pile, of N 1 MN and the moment given, at level 0.
        /// </summary>
        private static Module1CircularPreliminaryDesignInput NewPreliminaryDesignInput(ICircularPreliminaryDesignResearchParameters researchParameters,
            params (string PileName, double MxMeganewtonMeters)[] piles)
        {
            // Only the ULS torsor of NewCircularLoads is used: level 0, N 1 MN and the Mx given.
            var input = new Module1CircularPreliminaryDesignInput() { WallMaterial = KernelProcessFixture.NewWallMaterial(), ResearchParameters = researchParameters };
            foreach (var (pileName, moment) in piles)
            {
                input.CircularTorsorItems.Add(new CircularTorsorPreliminaryDesign()
                {
                    CircularTorsor = NewCircularLoads(0, 1, moment).UlsTorsor,
                    Combination = EnumSlsUls.Uls,
                    PileName = pileName,
                    UlsSituation = EnumUlsSituation.Transient,
                    SlsSituation = EnumSlsSituation.Frequent
                });
            }
            return input;
        }

        [Fact]
        public void Preliminary_design_finds_a_larger_pile_for_a_larger_moment_within_the_users_ratios()
        {
            // User ratios: 1 % to 2 % longitudinal in two values, with a minimum of 0.1 %
            // transversal, over five diameters from 0.6 m to 1.5 m.
            var researchParameters = new CircularPreliminaryDesignResearchParameters()
            {
                MinimumLongitudinalSteelRatioType = EnumSteelRatioType.Personalized,
                MaximumLongitudinalSteelRatioType = EnumSteelRatioType.Personalized,
                MinimumTransversalSteelRatioType = EnumSteelRatioType.Personalized,
                // Ratios are given in percent.
                LongitudinalRatioSteelMin = 1,
                LongitudinalRatioSteelMax = 2,
                TransversalRatioMin = 0.1,
                RatioSteelNumberOfValues = 2,
                SteelPositionFromEdge = Length.FromMeters(0.07),
                SteelSlsAllowedStress = Pressure.FromMegapascals(400),
                DiameterItems = new[] { 0.6, 0.8, 1.0, 1.2, 1.5 }.Select(x => (IDiameter)new Diameter() { Value = Length.FromMeters(x) }).ToList()
            };

            // Calculation 5 is the preliminary design. P1 carries 0.3 MN·m and P2 carries 2.0
            // MN·m.
            var results = _kernel.Run(5, new CircularPreliminaryDesignCalculationService(NewPreliminaryDesignInput(researchParameters, ("P1", 0.3), ("P2", 2.0))));

            Assert.Equal(2, results.PileAnalysisResultItems.Count);
            // Results are read in the order the piles were given.
            var (small, large) = (results.PileAnalysisResultItems[0], results.PileAnalysisResultItems[1]);
            Assert.True(small.IsThereASolution && large.IsThereASolution);
            Assert.True(large.MinimumDiameter > small.MinimumDiameter);
            // The ratio comes back as a fraction, 0.01 or 0.02, not in percent.
            Assert.Contains(Math.Round(small.LongitudinalMinimumSteelRatio, 6), new[] { 0.01, 0.02 });
            // One transient torsor in gives two persistent resultant torsors out.
            Assert.Equal(2, small.UlsPersistentResultantTorsorItems.Count);
            Assert.NotEmpty(small.UlsTransientInteractionDiagram);
        }

        [Fact]
        public void Preliminary_design_of_a_new_project_uses_the_ratios_of_NF_P94_262()
        {
            // A new project's parameters: every ratio of type NFP94262, the user's values unset.
            var researchParameters = new CircularPreliminaryDesignResearchParameters()
            {
                DiameterItems = new[] { 0.8, 1.0, 1.2, 1.5 }.Select(x => (IDiameter)new Diameter() { Value = Length.FromMeters(x) }).ToList()
            };

            // One pile with the smaller moment, 0.3 MN·m.
            var results = _kernel.Run(5, new CircularPreliminaryDesignCalculationService(NewPreliminaryDesignInput(researchParameters, ("P1", 0.3))));

            var pile = Assert.Single(results.PileAnalysisResultItems);
            Assert.True(pile.IsThereASolution);
            // The smallest diameter offered, 0.8 m, is enough.
            Assert.Equal(0.8, pile.MinimumDiameter.Meters, 6);
            // A 0.8 m pile (0.50 m²) needs at least 25 cm², its first ratio.
            Assert.Equal(25, pile.LongitudinalMinimumSteelSection.SquareCentimeters, 6);
            // No transversal steel is returned for this pile.
            Assert.Equal(0, pile.TransversalSteelSection.SquareCentimeters, 6);
        }
    }
}
