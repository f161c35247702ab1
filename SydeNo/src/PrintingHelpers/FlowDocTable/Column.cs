/*
 * Holds data for one table column: header text of several formatted lines, header and cell
 * alignment, and width, as DocumentRenderer reads them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public class Column : IColumn
    {
        /// <summary>
        /// Each inner list is one header line.
        /// </summary>
        public List<List<IRunFormattedText>> TitleLines { get; set; }
        public TextAlignment TitleHorizontalAlignment { get; set; }
        public TextAlignment DataHorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public double Width { get; set; }
    }
}
