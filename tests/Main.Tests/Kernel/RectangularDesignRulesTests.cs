/*
 * Checks the rectangular design rules by calling the design services directly, without going
 * through the kernel process. Input builds one section's input with identical ULS and SLS torsors
 * that carry only N and a positive moment. Design passes that input to RectangularDesignService
 * and returns its section results, and each test then reads the ULS or SLS positive flexural
 * design, or the SLS check. Two tests go lower: one checks the steel law of SteelDesign directly,
 * and one runs the SLS simple bending service on its own, calling Calculate before GetResults.
 */
using KernelReinforcedConcrete.Rectangular;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using Xunit;

namespace Main.Tests.Kernel
{
    /// <summary>
    /// The branches of the rectangular design: the status of the section under its loads chooses the design.
    /// 1 m wide, 0.5 m thick, steel 5 cm from each face, C30/37 and B500 steel.
    /// </summary>
    public class RectangularDesignRulesTests
    {
        /// <summary>
        /// Designs the section for the given N in MN and positive moment in kN·m, with optional
        /// changes to the left SLS stress limit, the bottom steel depth and the practical left and
        /// right sections.
        /// </summary>
        private static ISectionResults Design(double nMeganewtons, double mPosKilonewtonMeters, double slsSigmaLeftMegapascals = 400, double dbottomMeters = 0.05,
            double asLeftSquareCentimeters = 0, double asRightSquareCentimeters = 0)
        {
            return new RectangularDesignService().Calculate(Input(nMeganewtons, mPosKilonewtonMeters, slsSigmaLeftMegapascals, dbottomMeters, asLeftSquareCentimeters, asRightSquareCentimeters));
        }

        /// <summary>
        /// Both torsors are zeroed and then get the same N and MPos, with no 1.35 reduction at SLS.
        /// Only the left stress limit varies, and the right one stays at 400 MPa.
        /// </summary>
        private static DesignRectangularSectionInput Input(double nMeganewtons, double mPosKilonewtonMeters, double slsSigmaLeftMegapascals = 400, double dbottomMeters = 0.05,
            double asLeftSquareCentimeters = 0, double asRightSquareCentimeters = 0)
        {
            var wallMaterial = KernelProcessFixture.NewWallMaterial();
            var designParameters = new RectangularDesignParameters()
            {
                UlsSituation = EnumUlsSituation.Transient,
                SlsSituation = EnumSlsSituation.Frequent,
                SlsSigmaLeft = Pressure.FromMegapascals(slsSigmaLeftMegapascals),
                SlsSigmaRight = Pressure.FromMegapascals(400)
            };
            designParameters.SteelPositionModule1.Dbottom = Length.FromMeters(dbottomMeters);
            designParameters.SteelPositionModule1.Dtop = Length.FromMeters(0.05);
            // The practical sections default to zero and are used only by the SLS check test.
            designParameters.PracticalSteelSectionsSet.AsLeft.Section = Area.FromSquareCentimeters(asLeftSquareCentimeters);
            designParameters.PracticalSteelSectionsSet.AsRight.Section = Area.FromSquareCentimeters(asRightSquareCentimeters);
            foreach (var torsor in new[] { designParameters.LoadSection.Uls, designParameters.LoadSection.Sls })
            {
                torsor.FillWith(0);
                torsor.N = Force.FromMeganewtons(nMeganewtons);
                torsor.MPos = Torque.FromKilonewtonMeters(mPosKilonewtonMeters);
            }
            var input = new DesignRectangularSectionInput()
            {
                PartialFactorsGetter = wallMaterial.PartialFactors,
                RectangularSection = new RectangularSectionGeometry() { Width = Length.FromMeters(1), Thickness = Length.FromMeters(0.5) },
                DesignMaterials = DesignMaterialsProvider.GetDesignMaterials(wallMaterial, EnumUlsSituation.Transient, EnumSlsSituation.Frequent),
                DesignParameters = designParameters
            };
            return input;
        }

        [Fact]
        public void Bending_without_axial_load_is_partially_compressed_and_needs_bottom_steel_only()
        {
            // 300 kN·m of pure bending.
            var uls = Design(0, 300).Design.Uls.PositiveFlexural;

            Assert.Equal(EnumCompoundBendingStatus.PartiallyCompressedOnTop, uls.CompoundBendingStatus);
            // The bottom steel is expected to fall between 10 and 25 cm².
            Assert.True(uls.AsBottom.SquareCentimeters > 10 && uls.AsBottom.SquareCentimeters < 25);
            Assert.Equal(0, uls.AsTop.SquareCentimeters, 6);
        }

        [Fact]
        public void A_large_compression_with_a_small_moment_is_fully_compressed()
        {
            // 12 MN of compression against only 100 kN·m.
            var uls = Design(12, 100).Design.Uls.PositiveFlexural;

            Assert.Equal(EnumCompoundBendingStatus.FullyCompressed, uls.CompoundBendingStatus);
        }

        [Fact]
        public void A_large_compression_is_designed_at_sls_too()
        {
            // 6 MN with 100 kN·m, read from the SLS design.
            var sls = Design(6, 100).Design.Sls.PositiveFlexural;

            Assert.Equal(EnumCompoundBendingStatus.FullyCompressedOnTop, sls.FlexuralSectionStatus);
        }

        [Fact]
        public void A_tension_without_moment_is_simple_tension_shared_by_both_faces()
        {
            // A negative N is a tension here: 1 MN.
            var uls = Design(-1, 0).Design.Uls.PositiveFlexural;

            Assert.Equal(EnumCompoundBendingStatus.SimpleTension, uls.CompoundBendingStatus);
            // 1 MN over fyd = 500 / 1.15 MPa is 23.0 cm², half on each face.
            Assert.Equal(11.5, uls.AsBottom.SquareCentimeters, 1);
            Assert.Equal(uls.AsBottom, uls.AsTop);
        }

        [Fact]
        public void Steel_in_compression_follows_the_law_it_follows_in_tension_past_yield()
        {
            // A steel law built on a plain Steel with a factor of 1.15.
            var steel = new SteelDesign(new Steel(), 1.15, 15);

            // A strain of -1 % gives the opposite of the stress at +1 %.
            Assert.Equal(-steel.Sigma(0.01).Megapascals, steel.Sigma(-0.01).Megapascals, 6);
        }

        [Fact]
        public void A_large_moment_strains_the_top_steel_at_its_own_depth()
        {
            // Steel 5 cm from the top and 10 cm from the bottom (d = 0.40 m), the compressed zone at its limit depth:
            // the top steel's strain is εcu2 - d2 (εcu2 + εe) / d.
            var uls = Design(0, 1200, dbottomMeters: 0.10).Design.Uls.PositiveFlexural;

            // εe = 500 / 1.15 / 200000 = 0.002174, so the value is 0.0035 - 0.05 × 0.005674 / 0.40
            // = 0.002791.
            Assert.Equal(0.0035 - 0.05 * (0.0035 + 500 / 1.15 / 200000) / 0.40, uls.EpsilonS2u, 6);
        }

        [Fact]
        public void A_tension_with_a_small_moment_sizes_each_face_with_its_own_sls_stress_limit()
        {
            // 1 MN of tension 5 cm off the centre: 0.375 MN on the top steel, 20 cm above it, at its own limit of 400 MPa.
            var sls = Design(-1, 50, slsSigmaLeftMegapascals: 300).Design.Sls.PositiveFlexural;

            Assert.Equal(EnumCompoundBendingStatus.FullyOnTension, sls.FlexuralSectionStatus);
            // 0.375 MN over 400 MPa is 9.375e-4 m², which is 9.4 cm².
            Assert.Equal(0.375 / 400 * 1e4, sls.AsTop.SquareCentimeters, 1);
        }

        [Fact]
        public void The_sls_check_of_a_sagging_moment_reports_the_tension_in_the_bottom()
        {
            // 20 cm² at the bottom (left) and 5 cm² at the top (right): the top steel is compressed, the bottom steel tensioned.
            var check = Design(0, 300, asLeftSquareCentimeters: 20, asRightSquareCentimeters: 5).SlsCheck.PositiveFlexural;

            // In this check a compressive steel stress is positive and a tensile one negative.
            Assert.True(check.SteelTopStress.Megapascals > 0);
            Assert.True(check.SteelBottomStress.Megapascals < 0);
            Assert.Equal(EnumCompoundBendingStatus.FlexionWithTensionInBottom, check.BendingStatus);
        }

        [Fact]
        public void With_compression_steel_and_the_concrete_governing_the_tension_steel_balances_both_forces_at_its_own_stress()
        {
            // 900 kN·m, large enough that compression steel is needed.
            var input = Input(0, 900);
            // Builds the SLS simple bending service for the positive moment from the frequent SLS
            // steel and concrete of the same input.
            var bendingService = new RectangulareSlsDesignSimpleBendingService(input.DesignParameters, input.RectangularSection, input.DesignMaterials.SteelDesignSls, EnumBendingSign.Positive,
                input.DesignMaterials.ConcreteDesignSls, false, new GeometryAnalysis(input.DesignParameters, input.RectangularSection, EnumBendingSign.Positive));
            bendingService.Calculate();
            var sls = bendingService.GetResults();

            Assert.True(sls.As2Needed);
            Assert.True(sls.SigmaS1.Megapascals < 400);
            // Force balance in MN: concrete force Mrc / Zc plus compression steel force As2·σs2
            // equals tension steel force As1·σs1, since m² × MPa gives MN.
            Assert.Equal(sls.Mrc.MeganewtonMeters / sls.Zc.Meters + sls.AsCompression.SquareMeters * sls.SigmaS2.Megapascals,
                sls.AsTraction.SquareMeters * sls.SigmaS1.Megapascals, 6);
        }

        [Fact]
        public void A_section_without_loads_needs_no_reinforcement()
        {
            // No axial force and no moment.
            var uls = Design(0, 0).Design.Uls.PositiveFlexural;

            Assert.Equal(EnumCompoundBendingStatus.ReinforcementNoNeeded, uls.CompoundBendingStatus);
            Assert.Equal(0, uls.AsBottom.SquareCentimeters, 6);
            Assert.Equal(0, uls.AsTop.SquareCentimeters, 6);
        }
    }
}
