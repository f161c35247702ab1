/*
 * A run of text with its WPF formatting: font size, foreground brush, font weight and baseline
 * alignment, used for table titles and cells.
 */
using System.Windows;
using System.Windows.Media;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public interface IRunFormattedText
    {
        string Text { get; set; }
        double FontSize { get; set; }
        Brush Foreground { get; set; }
        FontWeight FontWeight { get; set; }
        BaselineAlignment BaseLineAlignment { get; set; }
    }
}
