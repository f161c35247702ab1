/*
 * Builds the drawing for the current longitudinal bar. It adds the concreting columns first. It
 * then finds the transversal zone whose height range overlaps the bar and adds that zone's
 * overlapping hoops, hoops, stirrups and cross ties. Finally, for each bar group position of the
 * cage, it adds the left and right longitudinal bar groups in the order they were produced.
 */
using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using SydeNo.InteractiveDrawing.Utils;

namespace Providers.DrawingService
{
    public class CurrentRectangularLongitudinalBarScageDrawingService : DrawingService<IRectangularLongitudinalBar, IScageProject>
    {
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            List<IDrawingObject> drawings = new List<IDrawingObject>();

            foreach (var item in _model.ParentCage.ConcretingColumnItems)
            {
                drawings.Add(new ConcretingColumnDrawer(item, _scale, _hasEnumSystem));
            }

            // This stays null when no zone overlaps the bar, and then no transversal reinforcement
            // is drawn.
            IRectangularTransversalZone currentTransversalZone = null;

            //draw all transversalZone for hoop/stirrup
            foreach (var element in _model.ParentRectangularCageElement.GetTransversalZoneItems())
            {
                // The zone spans from Ztop minus its height up to Ztop, and the test accepts any
                // overlap. For example, a bar from 0 to 300 matches a zone with Ztop 250 and
                // height 100, because 0 <= 250 and 300 >= 150. If several zones match, the last
                // one in the list wins.
                if (_model.Zbottom <= element.Ztop && _model.Ztop >= element.Ztop - element.GetHeight())
                {
                    currentTransversalZone = element;
                }
            }

            if (currentTransversalZone != null)
            {
                // Overlapping hoops are added before the zone's own hoops.
                foreach (var hoop in currentTransversalZone.OverlappingHoopItems)
                {
                    drawings.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));                    
                }
                foreach (var hoop in currentTransversalZone.HoopItems)
                {
                    drawings.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));
                }

                foreach (var stirrup in currentTransversalZone.StirrupItems)
                {
                    drawings.Add(new StirrupDrawer(stirrup, currentTransversalZone, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
                }

                foreach (var crossTie in currentTransversalZone.CrossTieItems)
                {
                    drawings.Add(new CrossTieDrawer(crossTie, currentTransversalZone, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
                }
            }


            // Group numbers are 1-based. The left generator runs before the right one, so each
            // group's position marker, which only the right side adds, comes after both sides'
            // bars.
            for (int i = 0; i < _model.ParentRectangularCage.BarGroupPositionItems.Count; i++)
            {
                var group = _model.ParentRectangularCage.BarGroupPositionItems[i];

                //groupe du côté gauche
                var groupBarGenerator = new RectangularLongitudinalBarGroupGenerator(group, _model.ParentRectangularCage, _model, EnumSide.Left, _scale, i + 1);
                drawings.AddRange(groupBarGenerator.GetDrawers());

                //groupe du côté droit
                groupBarGenerator = new RectangularLongitudinalBarGroupGenerator(group, _model.ParentRectangularCage, _model, EnumSide.Right, _scale, i + 1);
                drawings.AddRange(groupBarGenerator.GetDrawers());

            }
            return drawings;
        }
    }
}
