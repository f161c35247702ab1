/*
 * Builds the drawing for the current transversal zone. The zone is the model itself, so no overlap
 * search is needed. The concreting columns are added first, followed by the zone's overlapping
 * hoops, hoops, stirrups and cross ties. Then each bar group position contributes its left and
 * right longitudinal bars through the zone-specific group generator.
 */
using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using SydeNo.InteractiveDrawing.Utils;

namespace Providers.DrawingService
{
    public class CurrentRectangularTransversalZoneScageDrawingService : DrawingService<IRectangularTransversalZone, IScageProject>
    {
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            List<IDrawingObject> drawings = new List<IDrawingObject>();

            foreach (var item in _model.ParentCage.ConcretingColumnItems)
            {
                drawings.Add(new ConcretingColumnDrawer(item, _scale, _hasEnumSystem));
            }

            // Overlapping hoops are listed before the zone's own hoops.
            foreach (var hoop in _model.OverlappingHoopItems)
            {
                drawings.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));
            }

            foreach (var hoop in _model.HoopItems)
            {
                drawings.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));
            }

            foreach (var stirrup in _model.StirrupItems)
            {
                // The stirrups and cross ties receive the zone itself as their transversal zone.
                drawings.Add(new StirrupDrawer(stirrup, _model, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
            }

            foreach (var crossTie in _model.CrossTieItems)
            {
                drawings.Add(new CrossTieDrawer(crossTie, _model, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
            }

            // Group numbers are i + 1, so the first group is 1. The right pass comes second and
            // appends the position marker.
            for (int i = 0; i < _model.ParentRectangularCage.BarGroupPositionItems.Count; i++)
            {
                var group = _model.ParentRectangularCage.BarGroupPositionItems[i];

                //groupe du côté gauche
                var groupBarGenerator = new TransversalZoneGroupGenerator(group, _model.ParentRectangularCage, _model, EnumSide.Left, _scale, i + 1);
                drawings.AddRange(groupBarGenerator.GetDrawers());

                //groupe du côté droit
                groupBarGenerator = new TransversalZoneGroupGenerator(group, _model.ParentRectangularCage, _model, EnumSide.Right, _scale, i + 1);
                drawings.AddRange(groupBarGenerator.GetDrawers());

            }

            return drawings;
        }

    }
}
