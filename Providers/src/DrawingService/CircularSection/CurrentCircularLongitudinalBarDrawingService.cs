/*
 * Draws a project's circular cage section. When a longitudinal bar is selected in the current
 * element, it also shows that bar in the selection colour, plus every other bar whose level range
 * touches it, coloured by how the two ranges relate. Bars from all cage elements are compared by
 * their Ztop and Zbottom against the selected bar's range. Without a selected element or bar, only
 * the cage and section outline are returned.
 */
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ModelUtils;
using ScageBusinessLibrary;

namespace Providers.DrawingService.CircularSection
{
    /// <summary>
    /// classe qui va dessiner la section circulaire en 2D avec toutes les barres longitudinales intérieures d'un cage donné, 
    /// sous forme de CircularBarItemDrawer contenue dans une liste
    /// </summary>
    public class CurrentCircularLongitudinalBarDrawingService : DrawingService<ICircularCage, IScageProject>
    {
        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            List<IDrawingObject> drawingObjects = new List<IDrawingObject>();

            drawingObjects.Add(new CircularCageDrawer(_context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem));
           
            // Null-conditional access passes a null ring to the section drawer when no element or
            // transversal zone is selected.
            drawingObjects.Add(new CircularSectionDrawer(_context.CalculationParameters.CircularSectionGeometry, _model.CurrentElementSelected?.CurrentTransversalZoneSelected?.Ring, _model.CageProperties.MinimalDistanceWithWall, _scale, _hasEnumSystem));


            if (_model.CurrentElementSelected?.CurrentLongitudinalBarSelected != null)
            {
                // Other bars are compared only when the selected element has both levels set. The
                // selected bar itself is still drawn further down even when those levels are NaN.
                if (!double.IsNaN(_model.CurrentElementSelected.Ztop.Meters) && !double.IsNaN(_model.CurrentElementSelected.Zbottom.Meters))
                {
                    foreach (var item in _model.CageElementItems)
                    {
                        foreach (var x in item.GetLongitudinalBarItems())
                        {
                            if (x != _model.CurrentElementSelected.CurrentLongitudinalBarSelected)
                            {
                                if (!double.IsNaN(x.Ztop.Meters) && !double.IsNaN(x.Zbottom.Meters))
                                {
                                    Brush color = null;
                                    // && binds tighter than ||, so this matches when either range
                                    // contains the other. Example with the selected bar at Ztop
                                    // 10, Zbottom 0: a bar at Ztop 8, Zbottom 4 takes the
                                    // overlapping colour, one at 4 and -3 takes the below colour,
                                    // one at 12 and 5 takes the above colour, and one at 20 and 15
                                    // is skipped.
                                    if (x.Ztop <= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Ztop && x.Zbottom >= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Zbottom
                                        || x.Ztop >= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Ztop && x.Zbottom <= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Zbottom)
                                    {
                                        color = ConstantsDrawing.LongitudinalBarOverlappingColor;
                                    }
                                    else if (x.Ztop <= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Ztop && x.Ztop >= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Zbottom)
                                    {
                                        color = ConstantsDrawing.LongitudinalBarBelowColor;
                                    }
                                    else if (x.Zbottom <= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Ztop && x.Zbottom >= _model.CurrentElementSelected.CurrentLongitudinalBarSelected.Zbottom)
                                    {
                                        color = ConstantsDrawing.LongitudinalBarAboveColor;
                                    }
                                    else
                                    {
                                        // Bars whose range lies wholly outside the selected one
                                        // are not drawn at all.
                                        continue;
                                    }
                                    foreach (var y in x.BarItems)
                                    {
                                        drawingObjects.Add(new CircularBarItemDrawer(y, _context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem, color));
                                    }
                                }
                            }
                        }
                    }
                }

                // The selected bar's items are added last, after all the compared bars.
                foreach (var item in _model.CurrentElementSelected.CurrentLongitudinalBarSelected.BarItems)
                {
                    drawingObjects.Add(new CircularBarItemDrawer(item, _context.CalculationParameters.CircularSectionGeometry, _scale, _hasEnumSystem, ConstantsDrawing.SelectedColor));
                }
            }
            return drawingObjects;
        }
    }
}
