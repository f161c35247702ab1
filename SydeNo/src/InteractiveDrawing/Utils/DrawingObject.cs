/*
 * Base for one item on an interactive WPF drawing. A subclass fills the shape and text lists in
 * Draw, and the base then styles every part so that hovering any one of them highlights the whole
 * item. Rendering is lazy: the first read of Shapes or Texts creates both lists and runs Draw. It
 * then gives every path and text block a style built on its existing one, with the shared tooltip,
 * the scale and margin transforms, and triggers bound to the IsMouseOver of every part. Paths
 * switch to their selection thickness, geometry and colours, and texts flagged for it turn bold.
 * DrawDistanceOnZ is a helper for Draw that adds a vertical dimension line with end ticks and a
 * rotated label.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Common;
using SydeNo.InteractiveDrawing.Control;
using SydeNo.InteractiveDrawing.ViewModel;
namespace SydeNo.InteractiveDrawing.Utils
{
    public abstract class DrawingObject<T> : IDrawingObject<T>
    {
        /// <summary>
        /// Supplies the scale factor and margins used both in the path transforms and when placing
        /// texts.
        /// </summary>
        protected readonly IScalingParameters _scale;
        /// <summary>
        /// A single tooltip instance is shared by all parts, so every part shows the same
        /// CommonToolTip.
        /// </summary>
        protected DrawingToolTip _toolTip;
        /// <summary>
        /// Null until Shapes or Texts is first read, and that null check is what triggers
        /// rendering.
        /// </summary>
        protected List<ReactivePath> _shapes;
        protected List<PositionableTextBlock> _texts;

        protected DrawingObject(T item, IScalingParameters scale)
        {
            _scale = scale;
            Item = item;
            _toolTip = new DrawingToolTip("-");
        }

        public double X { get; }
        public double Y { get; }
        public T Item { get; }
        public List<ReactivePath> Shapes
        {
            get
            {
                // Render fills both lists, so the first read of either property builds shapes and
                // texts together.
                if (_shapes == null)
                {
                    Render();
                }
                return _shapes;
            }
        }

        public List<PositionableTextBlock> Texts
        {
            get
            {
                if (_texts == null)
                {
                    Render();
                }
                return _texts;
            }
        }

        private void Render()
        {
            // The fields are set before Draw, so reading Shapes or Texts inside Draw returns these
            // lists instead of rendering again.
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();
            Draw();
            // Styling runs after Draw so that each trigger can reference the complete set of
            // parts.
            PrepareControl();
        }

        /// <summary>
        /// Invariant formatting always uses '.' as the decimal point. This keeps path markup
        /// parseable under cultures that write decimals with a comma.
        /// </summary>
        protected string ct(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private void PrepareControl()
        {
            foreach (var shape in Shapes) 
            {  
                SetPathStyle(shape);
            }

            foreach (var text in Texts)
            {
                SetTextBlockStyle(text);
            }
        }

        /// <summary>
        /// The text gets its own hover trigger plus one trigger per shape and per other text. When
        /// IsBoldOnMouseOver is false, every trigger getter returns null and the style only adds
        /// the tooltip, font and transform.
        /// </summary>
        private void SetTextBlockStyle(PositionableTextBlock tb)
        {
            Trigger triggerOnMouseOver = GetTextBlockTriggerOnMouseOver(tb);
            Style tbStyle = GetTextBlockStyle(tb);
            if (triggerOnMouseOver != null)
            {
                tbStyle.Triggers.Add(triggerOnMouseOver);
            }

            foreach (var shape in Shapes)
            {
                DataTrigger triggerOnOtherComponentMouseOver = GetTextBlockDataTriggerOnOtherComponentMouseOver(shape.Shape, tb);
                if (triggerOnOtherComponentMouseOver != null)
                {
                    tbStyle.Triggers.Add(triggerOnOtherComponentMouseOver);
                }
            }

            foreach (var text in Texts)
            {
                // The text's own hover is already covered by the plain Trigger above.
                if (text != tb)
                {
                    DataTrigger triggerOnOtherComponentMouseOver = GetTextBlockDataTriggerOnOtherComponentMouseOver(text, tb);
                    if (triggerOnOtherComponentMouseOver != null)
                    {
                        tbStyle.Triggers.Add(triggerOnOtherComponentMouseOver);
                    }
                }
            }
            tb.Style = tbStyle;
            // The tooltip appears after 500 ms, and 1000000000 ms (about 11.6 days) keeps it open
            // for as long as the pointer stays.
            ToolTipService.SetInitialShowDelay(tb, 500);
            ToolTipService.SetShowDuration(tb, 1000000000);
        }

        /// <summary>
        /// Paths always get every trigger, so hovering any shape or text of this item switches the
        /// path to its selection look.
        /// </summary>
        private void SetPathStyle(ReactivePath shape) 
        {            
            Trigger triggerOnMouseOver = GetPathTriggerOnMouseOver(shape);
            Style pathStyle = GetPathStyle(shape);
            pathStyle.Triggers.Add(triggerOnMouseOver);
            foreach (var otherShape in Shapes)
            {
                if (otherShape != shape)
                {
                    DataTrigger triggerOnOtherComponentMouseOver = GetPathDataTriggerOnOtherComponentMouseOver(otherShape.Shape, shape);
                    pathStyle.Triggers.Add(triggerOnOtherComponentMouseOver);
                }
            }
            foreach (var text in Texts)
            {
                DataTrigger triggerOnOtherComponentMouseOver = GetPathDataTriggerOnOtherComponentMouseOver(text, shape);
                pathStyle.Triggers.Add(triggerOnOtherComponentMouseOver);
            }
            shape.Shape.Style = pathStyle;
            ToolTipService.SetInitialShowDelay(shape.Shape, 500);
            ToolTipService.SetShowDuration(shape.Shape, 1000000000);
        }

        /// <summary>
        /// BasedOn the existing style, so these setters layer over it. The scale is applied before
        /// the translation, so margins are in screen units. For example, with scale 2 and margins
        /// 10, the point (5,3) becomes (10,6) and then (20,16).
        /// </summary>
        private Style GetPathStyle(ReactivePath shape)
        {
            Style pathStyle = new Style(typeof(Path), shape.Shape.Style)         
            {
                Setters =
                {
                    new Setter()
                    {
                        Property = Path.StrokeThicknessProperty,
                        Value = shape.Thickness,
                    },
                    new Setter()
                    {
                        Property = Path.FillProperty,
                        Value = shape.Color
                    },
                    new Setter()
                    {
                        Property = Path.DataProperty,
                        Value = shape.Geometry
                    },
                    new Setter()
                    {
                        Property = Path.StrokeProperty,
                        Value = shape.Color
                    },
                    new Setter()
                    {
                        Property = Path.ToolTipProperty,
                        Value = _toolTip.CommonToolTip
                    },
                }
            };
            TransformGroup tg = new TransformGroup();
            tg.Children.Add(new ScaleTransform(_scale.Scale, _scale.Scale));
            tg.Children.Add(new TranslateTransform(_scale.Xmargin, _scale.Ymargin));
            pathStyle.Setters.Add(new Setter()
            {
                Property = Path.RenderTransformProperty,
                Value = tg
            });
            return pathStyle;
        }


        /// <summary>
        /// When no selection values are set, ReactivePath falls back to the normal ones, and the
        /// hover then changes nothing visible.
        /// </summary>
        private Trigger GetPathTriggerOnMouseOver(ReactivePath shape)
        {
            Setter thickness = new Setter()
            {
                Property = Path.StrokeThicknessProperty,
                Value = shape.ThicknessOnSelection,
            };
            Setter geometry = new Setter()
            {
                Property = Path.DataProperty,
                Value = shape.GeometryOnSelection
            };
            Setter stroke = new Setter()
            {
                Property = Path.StrokeProperty,
                Value = shape.ColorOnSelection
            };
            Setter fill = new Setter()
            {
                Property = Path.FillProperty,
                Value = shape.ColorOnSelection
            };
            return new Trigger()
            {
                Property = Path.IsMouseOverProperty,
                Value = true,
                Setters = { thickness, geometry, stroke, fill }
            };
        }

        private Style GetTextBlockStyle(TextBlock tb)
        {
            Style pathStyle = new Style(typeof(TextBlock), tb.Style)
            {
                Setters =
                {
                    new Setter()
                    {
                        // This is the same tooltip object the paths use.
                        Property = TextBlock.ToolTipProperty,
                        Value = _toolTip.CommonToolTip
                    },
                    new Setter()
                    {
                        Property = TextBlock.FontFamilyProperty,
                        Value = new FontFamily("Arial")
                    }
                }
            };
            TransformGroup tg = new TransformGroup();
            // Texts are already placed in screen units, so the margins are applied unscaled, as
            // for shapes.
            tg.Children.Add(new TranslateTransform(_scale.Xmargin, _scale.Ymargin));
            pathStyle.Setters.Add(new Setter()
            {
                Property = TextBlock.RenderTransformProperty,
                Value = tg
            });
            return pathStyle;
        }

        /// <summary>
        /// Callers test for null, and no hover effect is added when the text is not flagged for
        /// bold.
        /// </summary>
        private Trigger GetTextBlockTriggerOnMouseOver(PositionableTextBlock tb)
        {
            if (!tb.IsBoldOnMouseOver)
            {
                return null;
            }
            Setter fontWeight = new Setter()
            {
                Property = TextBlock.FontWeightProperty,
                Value = FontWeights.Bold
            };
            return new Trigger()
            {
                Property = TextBlock.IsMouseOverProperty,
                Value = true,
                Setters = { fontWeight }
            };
        }

        /// <summary>
        /// The binding's Source is the other element, so this path changes when that element is
        /// hovered, not when the path itself is.
        /// </summary>
        private DataTrigger GetPathDataTriggerOnOtherComponentMouseOver(FrameworkElement element, ReactivePath pathToApply)
        {
            Setter thickness = new Setter()
            {
                Property = Path.StrokeThicknessProperty,
                Value = pathToApply.ThicknessOnSelection,
            };
            Setter geometry = new Setter()
            {
                Property = Path.DataProperty,
                Value = pathToApply.GeometryOnSelection
            };
            Setter stroke = new Setter()
            {
                Property = Path.StrokeProperty,
                Value = pathToApply.ColorOnSelection
            };
            Setter fill = new Setter()
            {
                Property = Path.FillProperty,
                Value = pathToApply.ColorOnSelection
            };
            return new DataTrigger()
            {
                Binding = new System.Windows.Data.Binding("IsMouseOver") { Source = element },
                Value = true,
                Setters = { thickness, geometry, stroke, fill }
            };
        }

        /// <summary>
        /// This returns null under the same flag as the plain hover trigger, so an unflagged text
        /// never reacts to other parts either.
        /// </summary>
        private DataTrigger GetTextBlockDataTriggerOnOtherComponentMouseOver(FrameworkElement element, PositionableTextBlock tbToApply)
        {
            if (!tbToApply.IsBoldOnMouseOver)
            {
                return null;
            }
            Setter fontWeight = new Setter()
            {
                Property = TextBlock.FontWeightProperty,
                Value = FontWeights.Bold
            };
            return new DataTrigger()
            {
                Binding = new System.Windows.Data.Binding("IsMouseOver") { Source = element },
                Value = true,
                Setters = { fontWeight }
            };
        }

        /// <summary>
        /// Chooses whether the label lines up with the start, the middle or the end of the measured
        /// span.
        /// </summary>
        protected enum TextVerticalAlignment
        {
            Top,
            Middle,
            Bottom
        }

        /// <summary>
        /// The line coordinates are model units. The 7, 10 and 13 offsets are divided by the scale
        /// so that after the scale transform they sit 7 to 13 screen pixels left of x. For example,
        /// with scale 2 and x = 100, the ticks span 96.5 to 93.5 and the line is at 95. These
        /// become 193 to 187 and 190 on screen, 10 pixels left of 200.
        /// </summary>
        protected void DrawDistanceOnZ(double start, double end, double x, string text, bool drawLine = true, int fontSize = 10, bool isBoldOnMouseOver = true, TextVerticalAlignment textVerticalAlignment = TextVerticalAlignment.Middle)
        {
            if (drawLine)
            {
                var verticalWall = new ReactivePath
                {
                    Thickness = 0.1,
                    ThicknessOnSelection = 0.2,
                    Geometry =
                        Geometry.Parse("M " + (x - 7 / _scale.Scale).ToStrInvariant() + "," + start.ToStrInvariant() + " L " +
                                       (x - 13 / _scale.Scale).ToStrInvariant()+"," + start.ToStrInvariant())
                };
                _shapes.Add(verticalWall);

                verticalWall = new ReactivePath
                {
                    Thickness = 0.1,
                    ThicknessOnSelection = 0.2,
                    Geometry =
                        Geometry.Parse("M " + (x - 10 / _scale.Scale).ToStrInvariant() + "," + start.ToStrInvariant() + " L " +
                                       (x - 10 / _scale.Scale).ToStrInvariant() + "," + end.ToStrInvariant())
                };
                _shapes.Add(verticalWall);


                verticalWall = new ReactivePath
                {
                    Thickness = 0.1,
                    ThicknessOnSelection = 0.2,
                    Geometry =
                        Geometry.Parse("M " + (x - 7 / _scale.Scale).ToStrInvariant() + "," + end.ToStrInvariant() + " " +
                                       (x - 13 / _scale.Scale).ToStrInvariant() + "," + end.ToStrInvariant())
                };
                _shapes.Add(verticalWall);

            }
            
            var textZ = new PositionableTextBlock(1, fontSize)
            {
                IsBoldOnMouseOver = isBoldOnMouseOver,
                Text = text
            };
            var constraint = new Size(1000, 1000); //dummy values
            // DesiredSize is measured before the rotation is set, so Width is the text length and
            // Height is its line height. After the -90 degree turn, the length runs vertically.
            textZ.Measure(constraint);
            switch (textVerticalAlignment)
            {
                case TextVerticalAlignment.Top:
                    textZ.Y = start * _scale.Scale - textZ.DesiredSize.Height;
                    break;
                case TextVerticalAlignment.Middle:
                    // Positions are in screen units, already scaled. For example, with scale 2,
                    // start 10, end 50, width 30 and height 12, Y = 60 - 15 - 12 = 33.
                    textZ.Y = (start * _scale.Scale + end * _scale.Scale) / 2 - textZ.DesiredSize.Width / 2 -
                             textZ.DesiredSize.Height;
                    break;
                case TextVerticalAlignment.Bottom:
                    textZ.Y = end * _scale.Scale - textZ.DesiredSize.Width - textZ.DesiredSize.Height;
                    break;
            }
            if (drawLine)
            {
                // The label sits one text height further left than the dimension line, which is 10
                // pixels left of x. Without a line, a 2-pixel gap is used instead.
                textZ.X = x * _scale.Scale - 10 - textZ.DesiredSize.Height;
            }
            else
            {
                textZ.X = x * _scale.Scale - 2 - textZ.DesiredSize.Height;
            }

            RotateTransform rotate = new RotateTransform(-90);
            textZ.LayoutTransform = rotate;

            _texts.Add(textZ);

        }

        /// <summary>
        /// A subclass adds its parts to _shapes and _texts here. Draw runs once per instance, on
        /// the first read of Shapes or Texts.
        /// </summary>
        protected abstract void Draw();
    }
}
