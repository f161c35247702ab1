/*
 * Holds one WPF path with its normal look and the look it takes while it or another part of its
 * drawing is hovered. Each selection value falls back to the normal one when it is not set.
 */
using System.Windows.Media;
using System.Windows.Shapes;

namespace SydeNo.InteractiveDrawing.ViewModel
{
    public class ReactivePath
    {
        private double _thicknessOnSelection;
        private Brush _colorOnSelection;
        private Geometry _geometryOnSelection;

        public Path Shape { get; set; } = new Path();
        public double Thickness { get; set; } = 1;
        /// <summary>
        /// A stored 0 counts as unset, so with Thickness 0.1 and nothing assigned this returns 0.1,
        /// and an explicit 0 cannot be kept.
        /// </summary>
        public double ThicknessOnSelection { get => _thicknessOnSelection == 0 ? Thickness : _thicknessOnSelection; set => _thicknessOnSelection = value; }
        public Brush Color { get; set; } = Brushes.Black;
        public Brush ColorOnSelection { get => _colorOnSelection == null ? Color : _colorOnSelection; set => _colorOnSelection = value; }
        public Geometry Geometry { get; set; }
        public Geometry GeometryOnSelection { get => _geometryOnSelection == null ? Geometry : _geometryOnSelection; set => _geometryOnSelection = value; }
    }
}
