/*
 * WPF control that renders the drawing objects supplied by a drawing service onto a canvas, and
 * offers commands to zoom to fit, toggle text and export a bitmap. Setting the DrawingService
 * dependency property, or calling Draw, stores the service and runs Update. Update passes the
 * containing border's size to the service, clears the canvas and re-adds every shape and text.
 * Resizing the control and toggling text both run Update again, so the canvas is always rebuilt
 * from scratch rather than patched. Mouse coordinates are published through MouseX and MouseY with
 * change notification, and are reset to NaN when the pointer leaves the canvas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.InteractiveDrawing.ViewModel;
using static SydeNo.Utils;

namespace SydeNo.InteractiveDrawing.Control
{
    /// <summary>
    /// Interaction logic for InteractiveDrawingControl.xaml
    /// </summary>
    public partial class InteractiveDrawingControl : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// The change callback forwards the new value to Draw, so binding a service redraws at
        /// once. With a null value, Update returns early and the existing canvas children stay in
        /// place.
        /// </summary>
        public static readonly DependencyProperty DrawingServiceProperty = DependencyProperty.Register("DrawingService", typeof(IDrawingService), typeof(InteractiveDrawingControl), new FrameworkPropertyMetadata(null,FrameworkPropertyMetadataOptions.AffectsRender,OnDrawingServiceChanged));
         
        /// <summary>
        /// This is the service Update reads. It is set only through Draw, which the dependency
        /// property callback also calls.
        /// </summary>
        private IDrawingService _drawingService;

        public static readonly DependencyProperty ShowLegendButtonProperty = DependencyProperty.Register("ShowLegendButton", typeof(bool), typeof(InteractiveDrawingControl), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowTextSourceProperty = DependencyProperty.Register("ShowTextSource", typeof(ImageSource), typeof(InteractiveDrawingControl));

        /// <summary>
        /// Flipped by ShowText. When false, only texts flagged AlwaysShowOnDrawing are placed on
        /// the canvas.
        /// </summary>
        private bool _showText = true;

        public static readonly DependencyProperty AdjustImageSourceProperty = DependencyProperty.Register("AdjustImageSource", typeof(ImageSource), typeof(InteractiveDrawingControl));

       

        public static readonly DependencyProperty ExportBitmapSourceProperty = DependencyProperty.Register("ExportBitmapSource", typeof(ImageSource), typeof(InteractiveDrawingControl));



        public static readonly DependencyProperty CanvasWidthProperty = DependencyProperty.Register("CanvasWidth", typeof(double), typeof(InteractiveDrawingControl), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CanvasHeightProperty = DependencyProperty.Register("CanvasHeight", typeof(double), typeof(InteractiveDrawingControl), new PropertyMetadata(0.0));

        #endregion
        #region Constructor
        public InteractiveDrawingControl()
        {
            InitializeComponent();
        }

        #endregion

        public void Draw(IDrawingService drawingService)
        {
            _drawingService = drawingService;
            Update();
        }

        /// <summary>
        /// The order of steps matters here. SetCanvasSize runs before GetDrawingObjects, so the
        /// scaling parameters already hold the current border size when the objects are requested.
        /// </summary>
        private void Update()
        {
            // This offset shifts every shape and text down. It stays 0 unless a scale object is
            // present; then it is 10, and the scale itself is shifted too.
            int scaleOffsetY = 0;
            if (_drawingService == null) return;
            _drawingService.SetCanvasSize(ContainingBorder.ActualWidth, ContainingBorder.ActualHeight);
            List<IDrawingObject> objsToDraw = _drawingService.GetDrawingObjects().ToList();
            // A WPF element can have only one parent, and Update re-adds every element each time.
            // Clearing first prevents duplicates and frees reused elements so they can be added
            // again.
            DrawingCutCanvas.Children.Clear();   
            if (_drawingService.ScaleDrawingObject != null)
            {
                objsToDraw.Add(_drawingService.ScaleDrawingObject);
                scaleOffsetY = 10;
            }

            foreach (IDrawingObject local in objsToDraw)
            {
                if (local.Shapes != null)
                {
                    // Shapes take their owning object's X and Y, while texts below use their own X
                    // and Y.
                    foreach (ReactivePath path in local.Shapes)
                    {
                        Canvas.SetLeft(path.Shape, local.X);
                        Canvas.SetTop(path.Shape, local.Y + scaleOffsetY);
                        DrawingCutCanvas.Children.Add(path.Shape);
                    }

                }

                if (local.Texts != null)
                {
                    foreach (PositionableTextBlock current in local.Texts)
                    {
                        // Texts flagged AlwaysShowOnDrawing stay visible even when text display is
                        // toggled off; the scale captions are examples.
                        if (_showText || current.AlwaysShowOnDrawing)
                        {
                            Canvas.SetLeft(current, current.X);
                            Canvas.SetTop(current, current.Y + scaleOffsetY);
                            DrawingCutCanvas.Children.Add(current);
                        }

                    }
                }
            }
        }

        private void DrawingCutCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            // Writes the fields and raises both notifications directly, bypassing the setters, so
            // bound views see NaN once the pointer leaves.
            _mouseY = Double.NaN;
            _mouseX = Double.NaN;
            RaisePropertyChanged("MouseY");
            RaisePropertyChanged("MouseX");
           
        }

       
        /// <summary>
        /// Redraws on every size change so that SetCanvasSize receives the new border dimensions.
        /// </summary>
        private void DrawingCutUc_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Update();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private double _mouseY;

        public double MouseY
        {
            get => _mouseY;
            set
            {
                _mouseY = value;
                RaisePropertyChanged("MouseY");
            }
        }

        private double _mouseX;

        public double MouseX
        {
            get => _mouseX;
            set
            {
                _mouseX = value;
                RaisePropertyChanged("MouseX");
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(propertyName));
        }

        private static void OnDrawingServiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = (InteractiveDrawingControl)d;
            uc.Draw((IDrawingService)e.NewValue);
        }

        public IDrawingService DrawingService
        {
            get { return (IDrawingService)GetValue(DrawingServiceProperty); }
            set { SetValue(DrawingServiceProperty, value); }
        }

        private ICommand _adjustImageCommand;

        /// <summary>
        /// Each command is created on first access and then cached, so bindings always receive the
        /// same instance.
        /// </summary>
        public ICommand AdjustImageCommand => _adjustImageCommand ?? (_adjustImageCommand = new GalaSoft.MvvmLight.Command.RelayCommand(()=>AdjustImage()));

        private ICommand _showTextCommand;

        public ICommand ShowTextCommand => _showTextCommand ?? (_showTextCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowText));

        private ICommand _exportBitmapCommand;

        /// <summary>
        /// Passes the containing border, which wraps the canvas, to the statically imported
        /// ExportBitmap helper.
        /// </summary>
        public ICommand ExportBitmapCommand => _exportBitmapCommand ?? (_exportBitmapCommand = new GalaSoft.MvvmLight.Command.RelayCommand(()=>ExportBitmap(ContainingBorder)));

        private void AdjustImage()
        {
            // Zooms the pan-and-zoom host to a rectangle that starts at the origin and covers the
            // border's actual width and height.
            ZommAndPan.ZoomTo(new Rect(0,0, ContainingBorder.ActualWidth,ContainingBorder.ActualHeight));
        }

        protected void ShowText()
        {
            // Flipping the flag alone changes nothing on screen. Update must run to rebuild the
            // canvas with or without the texts.
            _showText = !_showText;
            Update();
        }

        public bool ShowLegendButton
        {
            get { return (bool)GetValue(ShowLegendButtonProperty); }
            set { SetValue(ShowLegendButtonProperty, value); }
        }

        public ImageSource ShowTextSource
        {
            get { return (ImageSource)GetValue(ShowTextSourceProperty); }
            set { SetValue(ShowTextSourceProperty, value); }
        }

      

        public ImageSource AdjustImageSource
        {
            get { return (ImageSource)GetValue(AdjustImageSourceProperty); }
            set { SetValue(AdjustImageSourceProperty, value); }
        }

       

        public ImageSource ExportBitmapSource
        {
            get { return (ImageSource)GetValue(ExportBitmapSourceProperty); }
            set { SetValue(ExportBitmapSourceProperty, value); }
        }

        public double CanvasWidth
        {
            get { return (double)GetValue(CanvasWidthProperty); }
            set { SetValue(CanvasWidthProperty, value); }
        }

        public double CanvasHeight
        {
            get { return (double)GetValue(CanvasHeightProperty); }
            set { SetValue(CanvasHeightProperty, value); }
        }

      
    }
}
