/*
 * Collects the objects that draw a circular section for a stress result. These are the cage, the
 * section outline with its transversal ring and minimal wall distance, the compressed-zone drawer
 * fed by the load result, and one drawer per longitudinal bar item. Geometry comes from the
 * calculator's calculation parameters. The ring, wall distance and bars come from the design
 * parameters kept by SetModel, so SetModel must run before GetDrawingObjects.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ModelUtils;

namespace Providers.DrawingService.CircularSection
{
    /// <summary>
    /// classe qui va dessiner la section circulaire avec sa zone de compression en 2D
    /// </summary>
    public class CalculatorSectionGeometrySlsStressDrawingService : DrawingService<ICircularLoadSectionResult, IReinforcedConcreteCalculator>, ICalculatorSectionGeometrySlsStressDrawingService
    {
        /// <summary>
        /// Set only by SetModel, and GetDrawingObjects dereferences it without a null check.
        /// </summary>
        private ICircularDesignParameters _designParameters;

        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            List<IDrawingObject> drawingObjects = new List<IDrawingObject>();
            drawingObjects.Add(new CircularCageDrawer(_context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem));
            drawingObjects.Add(new CircularSectionDrawer(_context.CalculationParameters.CircularSectionGeometry, _designParameters.TransversalZone.Ring, _designParameters.MinimalDistanceWithWall, _scale, _hasEnumSystem));
            drawingObjects.Add(new CircularSectionSlsStressDistributionDrawer(_model, _context.CalculationParameters.CircularSectionGeometry, _designParameters.MinimalDistanceWithWall, _designParameters.TransversalZone.Ring, _scale, _hasEnumSystem));
            // Each bar item gets its own drawer in the normal longitudinal-bar colour, after the
            // three section-level drawers in the list.
            foreach (var item in _designParameters.LongitudinalBar.BarItems)
            {
                drawingObjects.Add(new CircularBarItemDrawer(item, _context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem, ConstantsDrawing.LongitudinalBarNormalColor));
            }

            return drawingObjects;
        }
        /// <summary>
        /// Takes the design parameters in addition to the usual model, context, scale and
        /// unit-system arguments. The field is stored before the remaining arguments are passed to
        /// the base.
        /// </summary>
        public void SetModel(ICircularLoadSectionResult model, ICircularDesignParameters designParameters, IReinforcedConcreteCalculator context,
                                         IScalingParameters scale, IHasEnumSystem hasEnumSystem)
        {
            _designParameters = designParameters;
           
            base.SetModel(model, context, scale, hasEnumSystem);
        }

    }
}
