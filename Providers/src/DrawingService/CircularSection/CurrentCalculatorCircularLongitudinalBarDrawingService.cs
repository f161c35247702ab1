/*
 * Builds the drawing list for the design parameters held by a calculator: the cage, the section
 * outline using the model's transversal ring and minimal wall distance, then one drawer per
 * longitudinal bar item. Section geometry comes from the calculator's calculation parameters, not
 * from the model.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ModelUtils;

namespace Providers.DrawingService.CircularSection
{
    /// <summary>
    /// classe qui va dessiner la section circulaire en 2D avec toutes les barres longitudinales intérieures calculées
    /// </summary>
    public class CurrentCalculatorCircularLongitudinalBarDrawingService: DrawingService<ICircularDesignParameters, IReinforcedConcreteCalculator>
    {
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            List<IDrawingObject> drawingObjects = new List<IDrawingObject>();

            drawingObjects.Add(new CircularCageDrawer(_context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem));

            drawingObjects.Add(new CircularSectionDrawer(_context.CalculationParameters.CircularSectionGeometry, _model.TransversalZone.Ring, _model.MinimalDistanceWithWall, _scale, _hasEnumSystem));


            // Every bar item is drawn in the normal colour, and no selection or level filter
            // applies here.
            foreach (var item in _model.LongitudinalBar.BarItems)
            {
                drawingObjects.Add(new CircularBarItemDrawer(item, _context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem, ConstantsDrawing.LongitudinalBarNormalColor));
            }

            return drawingObjects;
        }
    }
}
