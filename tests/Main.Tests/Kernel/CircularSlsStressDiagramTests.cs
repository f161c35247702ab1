using KernelReinforcedConcrete.Circular.Shared;
using KernelReinforcedConcrete.Circular.SlsFlexural;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using Xunit;

namespace Main.Tests.Kernel
{
    /// <summary>
    /// The SLS stress line of a circular section, 1 m in diameter, with a continuous 1 % ring 7 cm from its edge.
    /// </summary>
    public class CircularSlsStressDiagramTests
    {
        [Fact]
        public void An_inversed_torsor_puts_the_neutral_axis_where_the_opposite_torsor_does()
        {
            var section = new CircularSection(Length.FromMeters(1));
            var steel = new CircularSteelReinforcementDescription(Length.FromMeters(0.07), 0.01, Length.FromMeters(1));
            var service = new CircularSlsFlexuralService(section, steel, 15, EnumSlsSituation.Frequent, Pressure.FromMegapascals(18),
                Pressure.FromMegapascals(12), Pressure.FromMegapascals(400), Pressure.FromMegapascals(240), false);
            AppliedTorsor Torsor(double mx, bool isInversed = false) => new AppliedTorsor(Force.FromMeganewtons(1), Torque.FromMeganewtonMeters(mx), Torque.Zero,
                EnumFlexionMode.CompoundFlexionAboutX, isInversed);
            // The tangent of each torsor on its tensioned side; each is the other's opposite tangent.
            var userTangent = service.GetSlsStressDiagram(Torsor(0.3), false).SlsStressDiagram.SlsStressDiagramLine.TangentParallelAxisToNeutralAxis;
            var oppositeTangent = service.GetSlsStressDiagram(Torsor(-0.3), false).SlsStressDiagram.SlsStressDiagramLine.TangentParallelAxisToNeutralAxis;
            var calculator = new SlsStressDiagramCalculator(new SlsStressDiagramInput { CircularSection = section, AlphaE = 15, SteelReinforcement = steel });
            var phi = Angle.FromRadians(1.5);

            // The limit search's trial of a negative moment: the user's tangents, the moment reversed and flagged inversed.
            var inversed = calculator.GetSlsStressDiagramLine(phi, EnumTopBottom.Top, Torsor(-0.3, true), userTangent, oppositeTangent);
            var regular = calculator.GetSlsStressDiagramLine(phi, EnumTopBottom.Top, Torsor(-0.3), oppositeTangent, userTangent);

            Assert.Equal(regular.PhiAtNeutralAxis.Radians, inversed.PhiAtNeutralAxis.Radians, 9);
            for (var i = 0; i < 2; i++)
            {
                Assert.Equal(regular.IntersectionPointsWithCircle[i].X.Meters, inversed.IntersectionPointsWithCircle[i].X.Meters, 9);
                Assert.Equal(regular.IntersectionPointsWithCircle[i].Y.Meters, inversed.IntersectionPointsWithCircle[i].Y.Meters, 9);
            }
        }
    }
}
