/*
 * A printable table built from column definitions and data rows.
 */
using System.Collections.Generic;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public interface IDataTable
    {
        List<IColumn> Columns { get; set; }
        List<IRow> DataLines { get; set; }
    }
}
