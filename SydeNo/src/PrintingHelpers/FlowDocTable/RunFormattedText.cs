/*
 * Holds text formatting; DocumentRenderer copies all of it into header runs, but only text,
 * foreground and size into cells.
 */
using System.Windows;
using System.Windows.Media;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public class RunFormattedText : IRunFormattedText
    {
        public string Text { get; set; }
        public double FontSize { get; set; }
        public Brush Foreground { get; set; }
        public FontWeight FontWeight { get; set; }
        public BaselineAlignment BaseLineAlignment { get; set; }
    }
}
