/*
 * One table row, holding one formatted text run per cell.
 */
using System.Collections.Generic;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public interface IRow
    {
        List<IRunFormattedText> Cells { get; set; }
    }
}
