/*
 * Holds one data row; DocumentRenderer pairs Cells[i] with Columns[i].
 */
using System.Collections.Generic;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public class Row : IRow
    {
        public List<IRunFormattedText> Cells { get; set; }
    }
}
