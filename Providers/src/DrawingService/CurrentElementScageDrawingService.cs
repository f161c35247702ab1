/*
 * Builds the drawing for one rectangular cage element as a flat list of drawers. The list starts
 * with the parent cage's concreting columns. Next come the hoops, overlapping hoops first, then
 * stirrups and then cross ties, all taken from the element's transversal zones. Last, each bar
 * group position of the parent rectangular cage is drawn twice by an ElementGroupGenerator, once
 * for the right side and once for the left. The list keeps the order in which items are added.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using System.Collections.Generic;
using SydeNo.InteractiveDrawing.Utils;

namespace Providers.DrawingService
{
    public class CurrentElementScageDrawingService : DrawingService<IRectangularCageElement, IScageProject>
    {
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            var result = new List<IDrawingObject>();

            foreach (var concretingColumn in _model.ParentCage.ConcretingColumnItems)
            {
                result.Add(new ConcretingColumnDrawer(concretingColumn, _scale, _hasEnumSystem));
            }

            // Each kind of item is gathered in its own pass over every zone, so the list holds all
            // overlapping hoops from all zones before any regular hoop.
            foreach (var element in _model.GetTransversalZoneItems())
            {
                foreach (var hoop in element.OverlappingHoopItems)
                {
                    result.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));
                }
            }
            foreach (var element in _model.GetTransversalZoneItems())
            {
                foreach (var hoop in element.HoopItems)
                {
                    result.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));
                }
            }

            foreach (var element in _model.GetTransversalZoneItems())
            {
                foreach (var stirrup in element.StirrupItems)
                {
                    // Stirrups and cross ties also receive their zone and the rectangular section
                    // geometry from the calculation parameters, which hoops do not need.
                    result.Add(new StirrupDrawer(stirrup, element, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
                }
            }
            foreach (var element in _model.GetTransversalZoneItems())
            {
                foreach (var crossTie in element.CrossTieItems)
                {
                    result.Add(new CrossTieDrawer(crossTie, element, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
                }
            }

            // The counter makes group numbers start at 1, so the first position is group 1 and the
            // third is group 3.
            var i = 0;
            foreach (var barPosition in _model.ParentRectangularCage.BarGroupPositionItems)
            {
                var generator = new ElementGroupGenerator(barPosition, _model.ParentRectangularCage, _model, ScageBusinessLibrary.Shared.EnumSide.Right, _scale, i + 1);
                result.AddRange(generator.GetDrawers());

                // The left side reuses the same position and group number, so both sides of a
                // position share one number.
                generator = new ElementGroupGenerator(barPosition, _model.ParentRectangularCage, _model, ScageBusinessLibrary.Shared.EnumSide.Left, _scale, i + 1);
                result.AddRange(generator.GetDrawers());
                i++;
            }

            return result;
        }
    }
}
