using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System;

namespace SydeNo.PrintingHelpers.FlowDocTable
{
	/// <summary>
	///     Class in charge to render a flow document
	/// </summary>
	public static class DocumentRenderer
	{
		/// <summary>
		///     Renders the table
		/// </summary>
		/// <param name="dataTable">Data grid info</param>
		/// <param name="maxColumnsPerPage">Number of columns per page</param>
		/// <param name="maxLinePerPage">Number of data lines per page</param>
		/// <returns></returns>
		public static List<Grid> Render(IDataTable dataTable,
			int maxColumnsPerPage, int maxLinePerPage)
		{
			var numberOfColumns = dataTable.Columns.Count;
			// This is the number of extra horizontal pages. Column 0 repeats on every page, and
			// each page shows 12 further columns. For example, 25 columns give floor(23/12)=1, so
			// two column pages.
			var numberOfColumnXPages = (int) Math.Floor((double) Math.Max(numberOfColumns - 2, 0) / maxColumnsPerPage);

			// An exact multiple of rows fills its last page, with no empty page after it. The row
			// loop uses a fixed 80 rows, not maxLinePerPage.
			var numberOfDataLinesPages = (int) Math.Floor((double) Math.Max(dataTable.DataLines.Count - 1, 0) / maxLinePerPage);

			var grids = new List<Grid>();

			for (var linePageCount = 0; linePageCount <= numberOfDataLinesPages; linePageCount++)
			{
				for (var columnPageCount = 0; columnPageCount <= numberOfColumnXPages; columnPageCount++)
				{
					// Full pages take up to 13 columns: column 0 plus 12. The last page takes
					// column 0 and the columns left, e.g. 12 columns give one page of 12.
					var columnsLimit = columnPageCount < numberOfColumnXPages
						? Math.Min(13, numberOfColumns)
						: numberOfColumns - columnPageCount * 12;

					var grid = new Grid()
					{
						Margin = new Thickness(0)
					};
					grid.RowDefinitions.Add(new RowDefinition());
					grid.RowDefinitions.Add(new RowDefinition());


					for (var columnsCount = 0;
					     columnsCount < columnsLimit;
					     columnsCount++)
					{
						// Index 0 always maps to the repeated first column. Index k maps to k +
						// page*12.
						var columnNumber = columnsCount > 0
							? columnsCount + columnPageCount * 12
							: columnsCount;


						grid.ColumnDefinitions.Add(new ColumnDefinition
						{
							Width = new GridLength(dataTable.Columns[columnNumber].Width)
						});
						var headerTextBlock = new TextBlock();

						foreach (var line in dataTable.Columns[columnNumber].TitleLines)
						{
							foreach (var item in line)
							{
								var run = new Run
								{
									BaselineAlignment = item.BaseLineAlignment,
									Text = item.Text,
									FontSize = item.FontSize,
									Foreground = item.Foreground,
									FontWeight = item.FontWeight
								};

								headerTextBlock.Inlines.Add(run);
							}

							// IndexOf is always less than Count, so every title line, including
							// the last, ends with a newline. Duplicate line objects resolve to
							// their first index.
							if (dataTable.Columns[columnNumber].TitleLines.IndexOf(line) <
							    dataTable.Columns[columnNumber].TitleLines.Count)
							{
								var run = new Run
								{
									Text = "\n"
								};

								headerTextBlock.Inlines.Add(run);
							}
						}

						headerTextBlock.TextAlignment = dataTable.Columns[columnNumber].TitleHorizontalAlignment;
						headerTextBlock.VerticalAlignment = dataTable.Columns[columnNumber].VerticalAlignment;
						headerTextBlock.Margin = new Thickness(0);
						Grid.SetRow(headerTextBlock, 0);
						Grid.SetColumn(headerTextBlock, columnsCount);

						grid.Children.Add(headerTextBlock);
					}

					// Row 0 holds the headers and row 1 is the second fixed row. Data starts at
					// grid row 1 and uses 80 rows per page.
					for (var rowsCount = 0; rowsCount < 80; rowsCount++)
					{
						var dataLineNumber = rowsCount + linePageCount * 80;
						// Stops at the end of the data, so the last page can be short.
						if (dataLineNumber >= dataTable.DataLines.Count)
						{
							break;
						}

						grid.RowDefinitions.Add(new RowDefinition());
						var dataLine = dataTable.DataLines[dataLineNumber];
						for (var columnsCount = 0;
						     columnsCount < columnsLimit;
						     columnsCount++)
						{
							var columnNumber = columnsCount > 0
								? columnsCount + columnPageCount * 12
								: columnsCount;


							var dataTextBlock = new TextBlock
							{
								Text = dataLine.Cells[columnNumber].Text,
								Foreground = dataLine.Cells[columnNumber].Foreground,
								FontSize = dataLine.Cells[columnNumber].FontSize,
								TextAlignment = dataTable.Columns[columnNumber].DataHorizontalAlignment,
								VerticalAlignment = dataTable.Columns[columnNumber].VerticalAlignment,
								Margin = new Thickness(6, 0, 6, 0)
							};
							Grid.SetRow(dataTextBlock, rowsCount + 1);
							Grid.SetColumn(dataTextBlock, columnsCount);

							grid.Children.Add(dataTextBlock);
						}
					}

					grids.Add(grid);
				}
			}

			return grids;
		}
	}
}
