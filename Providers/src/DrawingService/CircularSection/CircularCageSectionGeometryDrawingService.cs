/*
 * Builds the drawers for the circular cross-section at the cage's selected personalised level. The
 * concrete outline comes first. When that level has a circular transversal zone, its ring and
 * optionally the SLS stress distribution follow. Last comes one circle per bar item of every
 * longitudinal bar at that level. All drawers share the section geometry and _scale, so they agree
 * on centre and units.
 */
using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.InteractiveDrawing.Utils;

namespace Providers.DrawingService.CircularSection
{
    public class CircularCageSectionGeometryDrawingService : DrawingService<ICircularLoadSectionResult, IScageProject>, ICircularCageSectionGeometrySlsStressDrawingService
    {
        /// <summary>
        /// Set from outside through the SLS stress interface; it has an effect only when a circular
        /// transversal zone exists at the selected level.
        /// </summary>
        public bool ShowSlsStress { get; set; }
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            var objectsToDraw = new List<IDrawingObject>();
            // The as-cast gives null when the zone is missing or not circular; the ring and stress
            // drawers are then skipped, while outline and bars are still added.
            var transversalZone = _context.CircularCage.GetTransversalZoneAt(_context.CircularCage.SelectedPersonnalizedLevel) as ScageBusinessLibrary.CircularCage.ICircularTransversalZone;
            objectsToDraw.Add(new CircularCageDrawer(_context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem));

            if (transversalZone != null)
            {
                objectsToDraw.Add(new CircularSectionDrawer(_context.CalculationParameters.CircularSectionGeometry, transversalZone.Ring, _context.CircularCage.CageProperties.MinimalDistanceWithWall, _scale, _hasEnumSystem));
                if (ShowSlsStress)
                {
                    objectsToDraw.Add(new CircularSectionSlsStressDistributionDrawer(_model, _context.CalculationParameters.CircularSectionGeometry, _context.CircularCage.CageProperties.MinimalDistanceWithWall, transversalZone.Ring, _scale, _hasEnumSystem));
                }
            }

            var longitudinalBars = _context.CircularCage.GetLongitudinalBarAt(_context.CircularCage.SelectedPersonnalizedLevel);
            foreach (var longitudinalBar in longitudinalBars)
            {
                foreach (var item in longitudinalBar.BarItems)
                {
                    objectsToDraw.Add(new CircularBarItemDrawer(item, _context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem, ConstantsDrawing.LongitudinalBarNormalColor));
                }
            }

            return objectsToDraw;
        }
    }
}
