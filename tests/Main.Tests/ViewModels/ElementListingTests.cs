/*
 * Checks how the rectangular element listing turns the hoops of an element's transversal zones
 * into listing lines. Hoops of the same bar and folding share one line, whose amount counts every
 * transversal level of every zone that holds them. Lines are numbered from the element's number,
 * in the order their shapes first appear. Level counts come from the zones themselves, so the test
 * does not depend on how spacing becomes levels.
 */
using System.Linq;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ModelUtils;
using UnitsNet;
using ViewModels.ViewModel.Listing.RectangularCage;
using Xunit;

namespace Main.Tests.ViewModels
{
    public class ElementListingTests
    {
        /// <summary>
        /// The bar is built around its diameter: the area is a circle's πd²/4 and the mass grows
        /// with d². The listing assertions rely only on the name.
        /// </summary>
        private static BarType Bar(string name, double diameterMm) =>
            new BarType(name, "HA", Length.FromMillimeters(diameterMm), Length.FromMillimeters(diameterMm + 2),
                Length.FromMillimeters(4 * diameterMm), Area.FromSquareMillimeters(3.1416 * diameterMm * diameterMm / 4),
                Mass.FromKilograms(0.00617 * diameterMm * diameterMm));

        [Fact]
        public void Listing_of_an_element_gives_one_line_per_hoop_shape_counted_over_every_level_of_every_zone()
        {
            var cage = new RectangularCage(new RectangularSectionGeometry { Thickness = Length.FromMeters(0.6), Width = Length.FromMeters(2) });
            // The element spans 10 m down to 9 m; the upper zone starts at 10 m and the lower zone
            // at 9.4 m.
            var element = new RectangularCageElement(cage) { Ztop = Length.FromMeters(10), Zbottom = Length.FromMeters(9) };
            cage.AddCageElement(element);
            var upper = new RectangularTransversalZone(element) { Ztop = Length.FromMeters(10), Spacing = Length.FromMeters(0.25) };
            var lower = new RectangularTransversalZone(element) { Ztop = Length.FromMeters(9.4), Spacing = Length.FromMeters(0.2) };
            element.AddTransversalZone(upper);
            element.AddTransversalZone(lower);

            // The same bar and folding in both zones is one shape; another bar is another shape.
            var folding = new HoopFolding("F1", Length.FromMeters(0.15), Length.FromMillimeters(48));
            upper.HoopItems.Add(new Hoop(cage, folding, Bar("HA12", 12)));
            // These are separate Hoop and BarType objects, yet they merge into one line, so shapes
            // are matched by value.
            lower.HoopItems.Add(new Hoop(cage, folding, Bar("HA12", 12)));
            lower.HoopItems.Add(new Hoop(cage, folding, Bar("HA10", 10)));

            var listing = new RectangularElementListingViewModel(element, EnumUnitSystem.Metric);

            int upperLevels = upper.GetTransversalLevels().Count, lowerLevels = lower.GetTransversalLevels().Count;
            // Both counts must be positive, otherwise the sums below could pass without proving
            // anything.
            Assert.True(upperLevels > 0 && lowerLevels > 0);
            Assert.Equal(new[] { "HA12", "HA10" }, listing.Lines.Select(l => l.Name).ToArray());
            // HA12 sits in both zones, so it counts the levels of both; HA10 sits only in the
            // lower zone.
            Assert.Equal(new[] { (upperLevels + lowerLevels).ToString(), lowerLevels.ToString() }, listing.Lines.Select(l => l.Amount).ToArray());
            // Lines are numbered as the element number, a dot, and a position starting at 1.
            Assert.Equal(new[] { $"{element.Number}.1", $"{element.Number}.2" }, listing.Lines.Select(l => l.Number).ToArray());
        }
    }
}
