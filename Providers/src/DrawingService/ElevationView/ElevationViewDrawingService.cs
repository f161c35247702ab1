/*
 * Builds the elevation view of a rectangular cage. It first sets a Z scale over the cage height.
 * Then, for every cage element, it adds a drawer per left bar, per right bar and per transversal
 * zone. Elements alternate between two horizontal columns by index parity. First and last flags
 * let the bar drawers align their labels.
 */
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using SydeNo.InteractiveDrawing.Utils;

namespace Providers.DrawingService.ElevationView
{
    public class ElevationViewDrawingService : DrawingService<IRectangularCage, IScageProject>
    {
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            var objectsToDraw = new List<IDrawingObject>();
            double zTop = _model.GetZTop().Meters;
            // The range runs from zTop - height up to zTop. Every drawer gets the same zTop and
            // plots a level as zTop minus its Z, so the cage top sits at canvas y 0.
            ScaleDrawingObject = new ScaleDrawingObject(new Scale("Z", zTop - _model.GetHeight().Meters, zTop), _scale, _hasEnumSystem);
            //CageElements: 
            for (int i = 0; i < _model.CageElementItems.Count; i++)
            {
                var element = _model.CageElementItems[i];
                // Left and Right bars are indexed separately, so each side's position j and count
                // start from zero for every element.
                var longitudinalBarSide1 = element.GetLongitudinalBarItems().Where(x => x.Side == EnumSide.Left).ToList();
                for (int j = 0; j < longitudinalBarSide1.Count; j++)
                {
                    var longitudinalBar = longitudinalBarSide1[j];
                    // i % 2 == 0 places elements 0, 2, 4… in one column and odd ones in the other,
                    // so consecutive elements sit side by side. i == 0 and the last index flag the
                    // first and last element for label alignment.
                    objectsToDraw.Add(new RectangularLongitudinalBarElevationViewDrawer(longitudinalBar, element, _scale,
                        _hasEnumSystem, j, longitudinalBarSide1.Count, zTop, i % 2 == 0,i==0,i== _model.CageElementItems.Count-1));
                }
                var longitudinalBarSide2 = element.GetLongitudinalBarItems().Where(x => x.Side == EnumSide.Right).ToList();
                for (int j = 0; j < longitudinalBarSide2.Count; j++)
                {
                    var longitudinalBar = longitudinalBarSide2[j];
                    objectsToDraw.Add(new RectangularLongitudinalBarElevationViewDrawer(longitudinalBar, element, _scale,
                        _hasEnumSystem, j, longitudinalBarSide2.Count, zTop, i % 2 == 0, i == 0, i == _model.CageElementItems.Count - 1));
                }
                foreach (var transversalZone in element.GetTransversalZoneItems())
                {
                    objectsToDraw.Add(new RectangularTransversalZoneElevationViewDrawer(transversalZone, _scale,
                        _hasEnumSystem, zTop, i % 2 == 0));
                }

            }

            return objectsToDraw;
        }
    }
}
