/*
 * Builds the drawing of a rectangular cage cut at a chosen level, taking a tuple that holds the
 * cage and the level. The list starts with the cage's concreting columns. Next, the code searches
 * every cage element for the transversal zone whose height range holds the level, and adds that
 * zone's overlapping hoops, hoops, stirrups and cross ties. Last, each bar group position is drawn
 * for the right and left sides by a LevelBarGroupGenerator at that same level.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using System;
using System.Collections.Generic;
using SydeNo.InteractiveDrawing.Utils;
using UnitsNet;

namespace Providers.DrawingService
{
    public class PersonnalizedLevelScageDrawingService : DrawingService<Tuple<IRectangularCage, Length>, IScageProject>
    {
        /// <summary>
        /// Item2 of the tuple is the level and Item1 is the cage.
        /// </summary>
        private Length _level { get => _model.Item2; }
        private IRectangularCage _cage { get => _model.Item1; }

        public override IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            var result = new List<IDrawingObject>();

            foreach (var concretingColumn in _cage.ConcretingColumnItems)
            {
                result.Add(new ConcretingColumnDrawer(concretingColumn, _scale, _hasEnumSystem));
            }

            // Stays null when no zone contains the level, and then no hoops, stirrups or cross
            // ties are drawn.
            IRectangularTransversalZone crossSection = null;
            foreach (var longitudinalSection in _cage.CageElementItems)
            {
                foreach (var element in longitudinalSection.GetTransversalZoneItems())
                {
                    // A zone covers Ztop - height up to Ztop, both ends included; with Ztop 300 cm
                    // and height 50 cm, levels from 250 to 300 match. The loop does not stop at a
                    // match, so when several zones match, for example at a shared boundary, the
                    // last one visited is used.
                    if (!(_level > element.Ztop || _level < element.Ztop - element.GetHeight()))
                    {
                        crossSection = element;
                    }
                }
            }

            if (crossSection != null)
            {
                foreach (var hoop in crossSection.OverlappingHoopItems)
                {
                    result.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));
                }
                foreach (var hoop in crossSection.HoopItems)
                {
                    result.Add(new HoopDrawer(hoop, _scale, _hasEnumSystem));
                }
                foreach (var stirrup in crossSection.StirrupItems)
                {
                    result.Add(new StirrupDrawer(stirrup, crossSection, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
                }
                foreach (var crossTie in crossSection.CrossTieItems)
                {
                    result.Add(new CrossTieDrawer(crossTie, crossSection, _context.CalculationParameters.RectangularSectionGeometry, _scale, _hasEnumSystem));
                }
            }

            // Group numbers start at 1 and are shared by the right and left drawers of the same
            // position.
            var i = 0;
            foreach (var barPosition in _cage.BarGroupPositionItems)
            {
                var generator = new LevelBarGroupGenerator(barPosition, _cage, _level, ScageBusinessLibrary.Shared.EnumSide.Right, _scale, i + 1);
                result.AddRange(generator.GetDrawers());

                generator = new LevelBarGroupGenerator(barPosition, _cage, _level, ScageBusinessLibrary.Shared.EnumSide.Left, _scale, i + 1);
                result.AddRange(generator.GetDrawers());
                i++;
            }

            return result;
        }
    }
}
