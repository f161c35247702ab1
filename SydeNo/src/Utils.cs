/*
 * Renders a WPF element into a bitmap, either onto the clipboard or into a PNG file the user
 * picks. The two clipboard exports first fill a white background, then paint the element over it
 * through a VisualBrush, then render that drawing at 96 DPI. The overload that takes a graph view
 * model also writes a centred Min/Max footer below the element. The PNG save renders at the
 * element's own size with no background and no footer.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using SydeNo.GraphWithTable.ViewModel;

namespace SydeNo
{
    public static class Utils
    {
        public static void ExportBitmap(FrameworkElement view)
        {
            double viewWidth = view.ActualWidth;
            double viewHeight = view.ActualHeight;

	        // The canvas is padded by these 9 units below the element; with no footer this leaves
	        // a white strip, e.g. a 400x300 view gives a 400x309 bitmap.
	        int footerSpace = 3;
	        int footerMargin = 6;
            double totalHeight = viewHeight + footerSpace + footerMargin;

            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                // The white fill covers the whole padded canvas, so neither the strip below nor
                // any transparent part of the element stays transparent on the clipboard.
                drawingContext.DrawRectangle(Brushes.White, null, new Rect(new Point(), new Size(viewWidth, totalHeight)));
	            VisualBrush vb = new VisualBrush(view);
                drawingContext.DrawRectangle(vb, null, new Rect(new Point(), new Size(viewWidth, viewHeight)));
            }

            // Sizes are rounded to whole pixels; at 96 DPI one device-independent unit maps to one
            // pixel.
            RenderTargetBitmap targetBitmap = new RenderTargetBitmap((int)Math.Round(viewWidth), (int)Math.Round(totalHeight), 96d, 96d, PixelFormats.Default);
            targetBitmap.Render(drawingVisual);

            Clipboard.SetImage(targetBitmap);
        }
        public static void ExportBitmap(FrameworkElement view, IGraphWithTableViewModel context)
        {
            double viewWidth = view.ActualWidth;
            double viewHeight = view.ActualHeight;

            DrawingVisual drawingVisual = new DrawingVisual();

            IGraphWithTableViewModel vm = context;
            // The footer shows the X range rounded to two decimals with the X unit after each
            // value, e.g. an XMinValue of 0.4567 prints as 0.46. The pixels-per-dip value comes
            // from the view, so the text is laid out for the element's display scale.
            FormattedText footer = new FormattedText(string.Format("Min = {0} {1} - Max = {2} {3}", Math.Round(vm.XMinValue, 2),
                vm.XUnit, Math.Round(vm.XMaxValue, 2), vm.XUnit),
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                12,
                Brushes.Black,
                VisualTreeHelper.GetDpi(view).PixelsPerDip);
            
	        int footerSpace = 3;
	        int footerMargin = 6;
            // The measured footer text height is added, so the footer fits between the 3-unit gap
            // and the 6-unit bottom margin.
            double totalHeight = viewHeight + footerSpace + footer.Height + footerMargin;
            
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawRectangle(Brushes.White, null, new Rect(new Point(), new Size(viewWidth, totalHeight)));
	            VisualBrush vb = new VisualBrush(view);

                drawingContext.DrawRectangle(vb, null, new Rect(new Point(), new Size(viewWidth, viewHeight)));
                // The footer is centred horizontally: a 400-wide view with a 150-wide footer
                // places it at x = 125, 3 units under the element.
                drawingContext.DrawText(footer, new Point((viewWidth - footer.Width) / 2, viewHeight + footerSpace));
            }

            RenderTargetBitmap targetBitmap = new RenderTargetBitmap((int)Math.Round(viewWidth), (int)Math.Round(totalHeight), 96d, 96d, PixelFormats.Default);
            targetBitmap.Render(drawingVisual);

            Clipboard.SetImage(targetBitmap);
        }

        public static void SaveAsPng(FrameworkElement view)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "PNG (*.png)|*.png" };

            // Returns when the dialog is cancelled or closed, since ShowDialog then gives false or
            // null.
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            Size size = new Size(view.ActualWidth, view.ActualHeight);

            if (size.IsEmpty)
                return;

            // Sizes are truncated, not rounded, and Pbgra32 keeps alpha, so any area the element
            // leaves unpainted stays transparent in the PNG.
            RenderTargetBitmap target = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);

            DrawingVisual drawingVisual = new DrawingVisual();

            using (DrawingContext ctx = drawingVisual.RenderOpen())
            {
                ctx.DrawRectangle(new VisualBrush(view), null, new Rect(new Point(), size));
                ctx.Close();
            }

            target.Render(drawingVisual);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(target));

            // FileMode.Create overwrites an existing file at the chosen path.
            using (Stream stream = new FileStream(saveFileDialog.FileName, FileMode.Create))
            {
                encoder.Save(stream);
            }
        }
    }

    

    

    
}
