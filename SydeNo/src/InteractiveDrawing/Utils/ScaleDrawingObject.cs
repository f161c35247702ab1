/*
 * Drawing object that builds a vertical depth scale. It draws a main line, a header reading Z (m)
 * or Z (ft) depending on the unit system, and one tick with a numeric caption for each step down
 * from Item.Max. Draw fills the inherited shape and text collections. Line x positions are
 * constants divided by the scale factor, while caption positions are multiplied by it.
 */
using SydeNo.InteractiveDrawing.ViewModel;
using System;
using System.Windows;
using System.Windows.Media;
using SydeNo.ModelUtils;
using SydeNo.InteractiveDrawing.Control;

namespace SydeNo.InteractiveDrawing.Utils
{
    public class ScaleDrawingObject : DrawingObject<IScale>
    {
        private readonly IHasEnumSystem _hasEnumSystem;

        public ScaleDrawingObject(IScale item, IScalingParameters scale, IHasEnumSystem hasEnumSystem)
            : base(item, scale)
        {
            _hasEnumSystem = hasEnumSystem;
        }

        protected override void Draw()
        {
            // When the actual range is inverted, infinite or NaN, Draw returns before adding any
            // shape or text.
            if (Item.ActualMin > Item.ActualMax || Double.IsInfinity(Item.ActualMin) || Double.IsInfinity(Item.ActualMax) || Double.IsNaN(Item.ActualMin) || Double.IsNaN(Item.ActualMax))
            {
                return;
            }

            // The line sits at x = 10 / Scale and runs from 0 to Max - Min + ThickStep, one step
            // past the range.
            ReactivePath mainLine = new ReactivePath()
            {
                Geometry = new LineGeometry(new Point(10.0 / _scale.Scale, 0), new Point(10.0 / _scale.Scale, Item.Max - Item.Min + Item.ThickStep)),
                Thickness = 0.03,
                ThicknessOnSelection = 0.03,
                Color = Brushes.Black,
                ColorOnSelection = Brushes.Black
            };

            _shapes.Add(mainLine);

            PositionableTextBlock maxCaption = new PositionableTextBlock(1.0, 10.0)
            {
                IsBoldOnMouseOver = false,
                AlwaysShowOnDrawing = true
            };
            maxCaption.Text = "Z (";
            if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
            {
                maxCaption.Text += "m";
            }
            else
            {
                maxCaption.Text += "ft";
            }
            maxCaption.Text += ")";

            Size size = new Size(1000, 1000);
            // Measuring against a large bound makes DesiredSize hold the text's natural size. That
            // size centers the header on x = 0 and lifts it two text heights plus 10 above the
            // top.
            maxCaption.Measure(size);

            maxCaption.X = -maxCaption.DesiredSize.Width / 2;
            maxCaption.Y = -maxCaption.DesiredSize.Height * 2 - 10.0;

            _texts.Add(maxCaption);

            // Ticks start at Max and continue while above ActualMin - ThickStep, so the last tick
            // can fall below ActualMin. For example, Max 10, ActualMin 3 and step 2 give ticks at
            // 10, 8, 6, 4 and 2. ThickStep must be positive for the loop to end.
            for (double local = Item.Max; local > Item.ActualMin - Item.ThickStep; local -= Item.ThickStep)
            {
                ReactivePath currentPath = new ReactivePath()
                {
                    Geometry = new LineGeometry(new Point(8.0 / _scale.Scale, Item.Max - local), new Point(12.0 / _scale.Scale, Item.Max - local)),
                    Thickness = 0.05,
                    ThicknessOnSelection = 0.05,
                    Color = Brushes.Black,
                    ColorOnSelection = Brushes.Black
                };

                string caption;
                if (_hasEnumSystem.UnitSystem == EnumUnitSystem.Metric)
                {
                    caption = local.ToString();
                }
                else
                {
                    caption = local.ToString();
                }

                PositionableTextBlock currentCaption = new PositionableTextBlock(1.0, 10.0)
                {
                    IsBoldOnMouseOver = false,
                    AlwaysShowOnDrawing = true
                };
                currentCaption.Text = caption;
                size = new Size(1000, 1000);
                currentCaption.Measure(size);
                // The caption's right edge sits 5 units right of x = 0. Its y is the tick's
                // distance below Max times Scale, raised by two caption heights.
                currentCaption.X = -currentCaption.DesiredSize.Width + 5.0;
                currentCaption.Y = (Item.Max - local) * _scale.Scale - currentCaption.DesiredSize.Height * 2;
                _texts.Add(currentCaption);
                _shapes.Add(currentPath);
            }
        }
    }
}
