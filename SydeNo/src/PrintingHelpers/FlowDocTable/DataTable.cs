/*
 * Holds the columns and rows that DocumentRenderer splits into page grids.
 */
using System.Collections.Generic;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
    public class DataTable : IDataTable
    {
        public List<IColumn> Columns { get; set; }
        public List<IRow> DataLines { get; set; }
    }
}
