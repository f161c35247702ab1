/*
 * Lays out the longitudinal bars of one bar group position on one face of the cage as circle
 * drawers. It works in two columns of two stacked slots, taking the four slots in the order the
 * position returns for that side. For each slot, it takes the bar with the largest overall
 * diameter between the subclass's upper and lower levels. Drawers are sorted into three lists by
 * colour and returned in that order. The right-side pass also appends a position marker.
 */
using System;
using System.Collections.Generic;
using ScageBusinessLibrary.Module2;
using SydeNo.InteractiveDrawing.Utils;
using System.Windows.Media;
using UnitsNet;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Options;
using CommonServiceLocator;

namespace Providers.DrawingService
{
    internal abstract class GroupGenerator
    {
        protected readonly IBarGroupPosition _position;
        protected readonly IRectangularCage _cage;
        protected readonly EnumSide _side;
        private readonly IScalingParameters _scale;
        private readonly int _groupNumber;

        /// <summary>
        /// These three lists are recreated on each GetDrawers call and filled by AddPositionDrawer
        /// during Generate. Their order fixes the order in which the layers are returned.
        /// </summary>
        private List<DrawingObject<IBarGroupPosition>> _firstItemsToDraw;
        private List<DrawingObject<IBarGroupPosition>> _secondItemsToDraw;
        private List<DrawingObject<IBarGroupPosition>> _thirdItemsToDraw;

        protected GroupGenerator(IBarGroupPosition position, IRectangularCage cage, EnumSide side, IScalingParameters scale, int groupNumber)
        {
            _position = position;
            _cage = cage;
            _side = side;
            _scale = scale;
            _groupNumber = groupNumber;
        }

        protected abstract Length GetUpperLevel();
        protected abstract Length GetLowerLevel();
        protected abstract SolidColorBrush GetPositionColor(IRectangularLongitudinalBar bar);

        internal List<DrawingObject<IBarGroupPosition>> GetDrawers()
        {
            //Create a list of drawingObject that will be return to the view to draw bar.
            List<DrawingObject<IBarGroupPosition>> itemsToDraw = new List<DrawingObject<IBarGroupPosition>>();

            _firstItemsToDraw = new List<DrawingObject<IBarGroupPosition>>();
            _secondItemsToDraw = new List<DrawingObject<IBarGroupPosition>>();
            _thirdItemsToDraw = new List<DrawingObject<IBarGroupPosition>>();

            Generate(_side);
            itemsToDraw.AddRange(_firstItemsToDraw);
            itemsToDraw.AddRange(_secondItemsToDraw);
            itemsToDraw.AddRange(_thirdItemsToDraw);

            //If we generate right group, add position marker after
            if (_side == EnumSide.Right)
            {
                // Only the right-side pass adds the marker, so a group drawn on both sides gets a
                // single marker.
                itemsToDraw.Add(new PositionMarkerDrawer(_position, _cage, _scale, _groupNumber));
            }

            return itemsToDraw;
        }


        private void Generate(EnumSide side)
        {
            // On the left, bars are stacked inward from the inner thickness by subtracting. On the
            // right, they are stacked outward from 0 by adding. For example, with an inner
            // thickness of 30 and a first bar 2 cm across, the left centre is 29 and the right
            // centre is 1.
            double innerThickness = side == EnumSide.Left ? _cage.GetInnerThickness().Centimeters : 0d;

            double groupCenterY;
            double maxDiameter = 0d;

            Func<double, double, double> operation;
            if (side == EnumSide.Left)
            {
                operation = SoustractValues;
            }
            else
            {
                operation = AddValues;
            }

            EnumInGroupPosition[] positioningOrder = _position.GetPositionningOrder(side);

            Length upperLevel = GetUpperLevel();
            Length lowerLevel = GetLowerLevel();

            double groupCenterX = _position.LeftPosition.Centimeters;

            // The first two slots share the group's left x position.
            var longitudinalBar = _position.GetLongitudinalBarWithMaxOverallDiameter(positioningOrder[0], _side, upperLevel, lowerLevel);
            if (longitudinalBar != null)
            {
                groupCenterY = operation(innerThickness, longitudinalBar.BarType.OverallDiameter.Centimeters / 2);

                maxDiameter = AddPositionDrawer(groupCenterX, groupCenterY, longitudinalBar);
            }

            longitudinalBar = _position.GetLongitudinalBarWithMaxOverallDiameter(positioningOrder[1], _side, upperLevel, lowerLevel);
            if (longitudinalBar != null)
            {
                // The second slot is pushed past the first by the diameter AddPositionDrawer
                // returned, which is nominal or overall depending on the option. With a 2 cm first
                // bar and a 1.6 cm second bar on the left, the centre is 30 - (2 + 0.8) = 27.2.
                groupCenterY = operation(innerThickness, maxDiameter + longitudinalBar.BarType.OverallDiameter.Centimeters / 2);

                AddPositionDrawer(groupCenterX, groupCenterY, longitudinalBar);
            }


            // The second column starts maxDiameter again from 0; if slot 2 is
            // empty, slot 3 sits against the face.
            groupCenterX = _position.LeftPosition.Centimeters + _position.GetGroupWidth(_side).Centimeters;
            maxDiameter = 0d;
            longitudinalBar = _position.GetLongitudinalBarWithMaxOverallDiameter(positioningOrder[2], _side, upperLevel, lowerLevel);
            if (longitudinalBar != null)
            {
                groupCenterY = operation(innerThickness, longitudinalBar.BarType.OverallDiameter.Centimeters / 2);

                maxDiameter = AddPositionDrawer(groupCenterX, groupCenterY, longitudinalBar);
            }

            longitudinalBar = _position.GetLongitudinalBarWithMaxOverallDiameter(positioningOrder[3], _side, upperLevel, lowerLevel);
            if (longitudinalBar != null)
            {
                groupCenterY = operation(innerThickness, maxDiameter + longitudinalBar.BarType.OverallDiameter.Centimeters / 2);

                AddPositionDrawer(groupCenterX, groupCenterY, longitudinalBar);
            }
        }

        /// <summary>
        /// Returns the drawn diameter so the caller can stack the next slot. It returns 0 when the
        /// chosen diameter is not positive, and then the next slot sits directly against the face.
        /// </summary>
        private double AddPositionDrawer(double centerX, double centerY,  IRectangularLongitudinalBar bar)
        {
            var diameter = ServiceLocator.Current.GetInstance<IOptionFile>().DiameterUsedForSteelBarRepresentation == EnumDiameterSteelBarRepresentation.OverallDiameter
                            ? bar.BarType.OverallDiameter.Centimeters
                            : bar.BarType.NominalDiameter.Centimeters;

            bool barIsNotEmpty = diameter > 0;

            if (!barIsNotEmpty)
            {
                return 0d;
            }

            // The radius given to the drawer is half of the chosen diameter.
            double spaceFiller = barIsNotEmpty ? diameter / 2 : 0.5d;
            SolidColorBrush color = GetPositionColor(bar);

            // The brush comparison picks the layer: light gray goes to the first list, gray to the
            // second, and any other colour to the last.
            if (color.Equals(Brushes.LightGray))
            {
                _firstItemsToDraw.Add(new PositionDrawer(_position, centerX, centerY, spaceFiller, barIsNotEmpty, bar.BarType.Name, color, _scale));
            }
            else if (color.Equals(Brushes.Gray))
            {
                _secondItemsToDraw.Add(new PositionDrawer(_position, centerX, centerY, spaceFiller, barIsNotEmpty , bar.BarType.Name, color, _scale));
            }
            else
            {
                _thirdItemsToDraw.Add(new PositionDrawer(_position, centerX, centerY, spaceFiller, barIsNotEmpty, bar.BarType.Name, color, _scale));
            }
            return diameter;
        }

        private double AddValues(double a, double b)
        {
            return a + b;
        }

        /// <summary>
        /// Used for the left side, so centres move from the inner thickness toward 0.
        /// </summary>
        private double SoustractValues(double a, double b)
        {
            return a - b;
        }
    }
}
