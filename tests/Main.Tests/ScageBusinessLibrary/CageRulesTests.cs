using System;
using System.Linq;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using UnitsNet;
using Xunit;

namespace Main.Tests.ScageBusinessLibrary
{
    /// <summary>
    /// The geometrical exceptions a user lays on the regular grid of transversal bars of a cage zone.
    /// </summary>
    public class CageRulesTests
    {
        // One element from 10 m down to 9 m, one zone from its top every 0.25 m: 10, 9.75, 9.5, 9.25, 9.
        private static RectangularTransversalZone Zone()
        {
            var cage = new RectangularCage(new RectangularSectionGeometry { Thickness = Length.FromMeters(0.6), Width = Length.FromMeters(2) });
            var element = new RectangularCageElement(cage) { Ztop = Length.FromMeters(10), Zbottom = Length.FromMeters(9) };
            cage.AddCageElement(element);
            var zone = new RectangularTransversalZone(element) { Ztop = Length.FromMeters(10), Spacing = Length.FromMeters(0.25) };
            element.AddTransversalZone(zone);
            return zone;
        }

        private static double[] Levels(ITransversalZone zone) => zone.GetTransversalLevels().Select(x => Math.Round(x.Meters, 6)).ToArray();

        [Fact]
        public void Geometrical_exceptions_apply_good_geometry_and_refuse_the_rest()
        {
            var zone = Zone();
            Assert.Equal(new[] { 10, 9.75, 9.5, 9.25, 9 }, Levels(zone));

            // A bar may not move past its neighbour: the grid stays as it is.
            zone.GeometricalExceptions.Add(new MoveItemGeomException { ItemIndex = 1, Offset = Length.FromMeters(0.3) });
            zone.GeometricalExceptions.Add(new MoveItemGeomException { ItemIndex = 9, Offset = Length.FromMeters(-0.1) });
            Assert.Equal(new[] { 10, 9.75, 9.5, 9.25, 9 }, Levels(zone));

            // Within its neighbours it moves; an added bar takes its place in the order, once.
            zone.GeometricalExceptions.Add(new MoveItemGeomException { ItemIndex = 1, Offset = Length.FromMeters(-0.1) });
            zone.GeometricalExceptions.Add(new AddItemGeomException { Level = Length.FromMeters(9.6) });
            zone.GeometricalExceptions.Add(new AddItemGeomException { Level = Length.FromMeters(9.25) });
            zone.GeometricalExceptions.Add(new RemoveItemGeomException { ItemIndex = 0 });
            Assert.Equal(new[] { 9.65, 9.6, 9.5, 9.25, 9 }, Levels(zone));

            // Removing a bar that is not there leaves the grid as it is.
            zone.GeometricalExceptions.Add(new RemoveItemGeomException { ItemIndex = 5 });
            Assert.Equal(new[] { 9.65, 9.6, 9.5, 9.25, 9 }, Levels(zone));
        }

        private static BarType NewBarType(double diameterMillimeters)
        {
            var diameter = Length.FromMillimeters(diameterMillimeters);
            return new BarType("HA" + diameterMillimeters, "HA", diameter, diameter * 1.15, diameter * 4,
                Area.FromSquareMeters(Math.PI * Math.Pow(diameter.Meters, 2) / 4), Mass.FromKilograms(7850 * Math.PI * Math.Pow(diameter.Meters, 2) / 4));
        }

        [Fact]
        public void The_steel_centroid_of_a_level_counts_the_bars_of_that_level_only()
        {
            // 32 mm bars on the left face of the upper element, 12 mm bars on the lower one: the smallest distance from the
            // face to the steel centroid is that of the 12 mm bars, the cover and half their overall diameter.
            var cage = new RectangularCage(new RectangularSectionGeometry { Thickness = Length.FromMeters(0.5), Width = Length.FromMeters(1) });
            cage.CageProperties.Thickness = Length.FromMeters(0.4);
            foreach (var (top, bottom, diameter) in new[] { (0.0, -5.0, 32.0), (-6.0, -12.0, 12.0) })
            {
                var element = new RectangularCageElement(cage) { Ztop = Length.FromMeters(top), Zbottom = Length.FromMeters(bottom) };
                cage.AddCageElement(element);
                element.AddLongitudinalBar(new RectangularLongitudinalBar(element, NewBarType(diameter))
                {
                    Ztop = Length.FromMeters(top),
                    Zbottom = Length.FromMeters(bottom),
                    Side = EnumSide.Left
                }, false);
            }

            cage.CalculateOffsetLength(1, out _, out Length leftDistance, out _);

            Assert.Equal(cage.GetCoating().Meters + 0.012 * 1.15 / 2, leftDistance.Meters, 6);
        }

        [Fact]
        public void A_bar_is_anchored_over_at_least_six_tenths_of_its_basic_anchorage_length()
        {
            // Twelve 20 mm bars from 0 down to -10 m in a 1 m pile; fbd = 2.25 x 1.2 MPa, so the basic length is
            // 0.02 / 4 x (500 / 1.15) / 2.7 = 0.805 m and its six tenths, 0.483 m, bound the anchorage length.
            var geometry = new CircularSectionGeometry { Diameter = Length.FromMeters(1) };
            var bars = new CircularLongitudinalBar(null, null) { Ztop = Length.Zero, Zbottom = Length.FromMeters(-10) };
            var barType = NewBarType(20);
            for (int i = 0; i < 12; i++)
                bars.BarItems.Add(new PositionedBarType(geometry, null, bars, barType) { EdgeDistance = Length.FromMeters(0.07), PolarAngle = Angle.FromDegrees(30 * i) });

            var design = new CircularLongitudinalBarDesign(geometry, bars, Pressure.FromMegapascals(1.2), Pressure.FromMegapascals(500), 1.15);

            Assert.Equal(0.3 / (0.6 * 0.02 / 4 * (500 / 1.15) / 2.7), design.RatioAvailableSection(Length.FromMeters(-0.3), bars.BarItems[0]), 6);
        }

        [Fact]
        public void The_average_diameter_of_a_cage_counts_every_ring_of_a_level()
        {
            // A 1 m pile whose only steel is a zone of two 10 mm rings a level: its average bar is a 10 mm bar.
            var cage = new CircularCage(new CircularSectionGeometry { Diameter = Length.FromMeters(1) });
            var element = new CircularCageElement(cage) { Ztop = Length.Zero, Zbottom = Length.FromMeters(-2) };
            cage.AddCageElement(element);
            element.AddTransversalZone(new CircularTransversalZone(element, new Ring(cage, new RingFolding("R", Length.FromMeters(0.3), Length.FromMillimeters(40)), NewBarType(10)))
            {
                Ztop = Length.Zero,
                Spacing = Length.FromMeters(0.2),
                NumberOfBars = 2
            });

            Assert.Equal(10, cage.GetAverageDiameter().Millimeters, 6);
        }

        // One element from 10 m down to its bottom, with zones given as (top, spacing) from the top down.
        private static RectangularTransversalZone[] Zones(double bottom, params (double Top, double Spacing)[] zones)
        {
            var cage = new RectangularCage(new RectangularSectionGeometry { Thickness = Length.FromMeters(0.6), Width = Length.FromMeters(2) });
            var element = new RectangularCageElement(cage) { Ztop = Length.FromMeters(10), Zbottom = Length.FromMeters(bottom) };
            cage.AddCageElement(element);
            var items = zones.Select(z => new RectangularTransversalZone(element) { Ztop = Length.FromMeters(z.Top), Spacing = Length.FromMeters(z.Spacing) }).ToArray();
            foreach (var zone in items)
                element.AddTransversalZone(zone);
            return items;
        }

        [Fact]
        public void Each_zone_lays_its_bars_down_to_the_next_zone_or_the_element_bottom()
        {
            // The second zone starts on its top; the third one spacing below the last bar of the second.
            var zones = Zones(0.1, (10, 0.3), (5, 0.2), (2.05, 0.25));
            Assert.Equal(new[] { 1.95, 1.7, 1.45, 1.2, 0.95, 0.7, 0.45, 0.2 }, Levels(zones[2]));

            // The second zone goes on to 2.1 m, above the top of the third at 2.03 m.
            zones = Zones(0, (10, 0.5), (5.1, 0.12), (2.03, 0.25));
            Assert.Equal(2.1, Levels(zones[1]).Last());
            Assert.Equal(new[] { 1.85, 1.6, 1.35, 1.1, 0.85, 0.6, 0.35, 0.1 }, Levels(zones[2]));
        }
    }
}
