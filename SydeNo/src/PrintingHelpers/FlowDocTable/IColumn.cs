/*
 * Column layout for a flow-document table: title lines built from formatted runs, separate title
 * and data horizontal alignment, vertical alignment and width.
 */
using System.Collections.Generic;
using System.Windows;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public interface IColumn
    {
        List<List<IRunFormattedText>> TitleLines { get; set; }
        TextAlignment TitleHorizontalAlignment { get; set; }
        TextAlignment DataHorizontalAlignment { get; set; }
        VerticalAlignment VerticalAlignment { get; set; }
        double Width { get; set; }
    }
}
