/*
 * Abstract base for drawing services. SetModel stores the model, context, scaling parameters and
 * unit-system source that subclasses use in GetDrawingObjects. SetCanvasSize feeds the canvas size
 * into those scaling parameters.
 */
using SydeNo.ModelUtils;

namespace SydeNo.InteractiveDrawing.Utils
{
    public abstract class DrawingService<T, TContext> : IDrawingService<T,TContext>
    {
        protected IScalingParameters _scale;
        protected T _model;
        protected TContext _context;
        protected IHasEnumSystem _hasEnumSystem;
        protected ScaleDrawingObject _scaleDrawingObject;

        public abstract System.Collections.Generic.IEnumerable<IDrawingObject> GetDrawingObjects();

        public ScaleDrawingObject ScaleDrawingObject
        {
            get { return _scaleDrawingObject; }
            set {
                _scaleDrawingObject = value;
                if (_scaleDrawingObject == null) return;
                // Assigning a non-null scale object reserves its horizontal margin in the scaling
                // parameters. SetModel must run first, because _scale is read here with no null
                // check.
                _scale.ComplementaryXMargin = _scaleDrawingObject.Item.GetXMargin();
            }
        }

        public void SetCanvasSize(double width, double height)
        {
            if (_scale != null)
            {
                _scale.CanvasHeight = height;
                _scale.CanvasWidth = width;
                }
        }

        public void SetModel(T model, TContext context, IScalingParameters scale, IHasEnumSystem hasEnumSystem)
        {
            _scale = scale;
            _model = model;
            _context = context;
            _hasEnumSystem = hasEnumSystem;
        }
    }
}
