/*
 * Writes a list of tables to a semicolon-separated text file, one block per logical page of each
 * table. Export prepares every table's pages and, for each page, writes the page caption, then the
 * column header rows (WriteVHeader), then walks the row header cells (WriteHHeader). WriteHHeader
 * hands each final row cell to DrawLineContent once per spanned row, and DrawLineContent reads the
 * table's value cube. Any exception ends the whole export and is logged, and the writer is still
 * closed, so a partly written file can remain.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Sytaria.Models;
using Sytaria.Presentation.TableCells;
using Sytaria.Requests;
using Sytaria.Utils;

namespace Sytaria.Presentation.Exports
{
	public class SDBCSVGenerator
	{
		public SDBCSVGenerator()
		{
		}

		public void Export(ArrayList tables, string fileName)
		{
			TextWriter writer = null;
			try
			{
				// An existing file is overwritten, not appended to, using the platform default
				// encoding.
				writer = new StreamWriter(fileName, false, Encoding.Default);
				foreach (object item in tables)
				{
					// A list item that is not SDBTableSettings throws here and aborts the rest of
					// the export.
					SDBTableSettings ds = (SDBTableSettings)item;
					ds.BuildLogicalPages();
					// The cell layouts are bounded here too, as for the other exports: a table
					// never painted has no columns in them yet.
					ds.data.MD.UpdateBounds();
					ds.data.ND.UpdateBounds();
					foreach (SDBPrinterPage dp in ds.logicalPages)
					{
						// The page is made current on the table before its elementary tables,
						// spans and header lines are built from it.
						ds.SetPage(dp.pageIndex);
						dp.vPart.UpdateElementaryTables(dp.pageIndex);
						dp.BuildSpans();
						writer.WriteLine(((SDBTableCellData)ds.data.pHeader.allCells[dp.pageIndex]).ToString());
						ArrayList[] lines = dp.vPart.GetLines(dp.pageIndex);
						// Column headers and rows are written only when there are header lines and
						// row cells; otherwise the block holds just the caption line and no
						// closing ";".
						if (lines.Length > 0 && dp.hPart.allCells.Count > 0)
						{
							this.WriteVHeader(writer, lines, dp.pageIndex, dp.vPart);
							this.WriteHHeader(writer, dp, dp.hPart, dp.vPart);
							// A line holding a single ";" closes each page block.
							writer.WriteLine(";");
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Presentation\\Exports\\SDBCSVGenerator.cs", "Export", 50);
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}
		}

		private void DrawLineContent(TextWriter writer, SDBPrinterPage page, SDBTableCell hCell, SDBTableHeader vHeader, int index)
		{
			// Every data line starts with three fields: stage, quoted display text and the row's
			// index inside the cell's rowspan (0 to rowspan-1).
			string line = string.Format("{0};\"{1}\";{2};", hCell.data.stage, hCell.GetDisplayText(), index);
			double[,,,] cube = page.table.request.cube;
			double[,,] tests = page.table.data.tests;
			double[,,] vDynaCells = page.table.data.vDynaCells;
			double[,,] hDynaCells = page.table.data.hDynaCells;
			// Without a cube, each column cell adds colspan empty fields, so the line keeps the
			// width of the header.
			if (cube != null)
			{
				SDBTableCellData pageCell = (SDBTableCellData)page.table.data.pHeader.allCells[page.pageIndex];
				SDBModelItem mi = pageCell.MI;
				// The page cell's index picks the first dimension of the cube; column and row cell
				// indexes pick the second and third.
				int cellIndex = pageCell.cellIndex;
				// The try wraps the whole column loop, so an error stops adding fields and the
				// shortened line is still written below.
				try
				{
					foreach (object item in vHeader.allCells)
					{
						SDBTableCell vCell = (SDBTableCell)item;
						if (vCell.visible && (page.table.data.vHeader.displayEmpty || !vCell.data.empty[page.pageIndex]))
						{
							if (!vCell.data.dynamic && !hCell.data.dynamic)
							{
								// A non-null item from isMNB marks a mean cell. Cube slots 0 and 1
								// are passed as values, and slot 2 is the base.
								SDBModelItem meanItem = SDBRequest.isMNB(vCell.data.MI, hCell.data.MI, mi);
								if (meanItem != null)
								{
									double baseValue = cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2];
									// The base is rounded, and a zero base becomes NaN; for
									// example, 12.6 gives 13.
									baseValue = ((baseValue == 0.0) ? double.NaN : Math.Round(baseValue));
									line += hCell.DrawMeanToCSV(index, page.table.data.MD, 0, meanItem.decimals, meanItem.decimals, hCell.rowspan, vCell.colspan, cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0], cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1], (tests != null) ? tests[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex] : double.NaN, baseValue);
								}
								else
								{
									double value = cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0];
									// A zero count becomes NaN. Slot 1 is passed only when the
									// column item has lbase > 0 and isMiMaMd returns null, and
									// slot 2 under the same rule for the row item. The first
									// argument is true only when both items exist with lbase 0.
									value = ((value == 0.0) ? double.NaN : value);
									line += hCell.DrawDataToCSV(vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0, index, page.table.data.ND, 0, (vCell.data.LMI != null) ? vCell.data.LMI.decimals : 0, (hCell.data.LMI != null) ? hCell.data.LMI.decimals : 0, hCell.rowspan, vCell.colspan, value, (vCell.data.LMI != null && vCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, mi) == null) ? cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1] : double.NaN, (tests == null) ? double.NaN : tests[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex], (hCell.data.LMI != null && hCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, mi) == null) ? cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2] : double.NaN);
								}
							}
							else if (hCell.data.dynamic)
							{
								line += hCell.DrawDataToCSV(vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0, index, page.table.data.ND, hCell.data.LMI.decimals, 0, 0, hCell.rowspan, vCell.colspan, hDynaCells[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex], double.NaN, double.NaN, double.NaN);
							}
							else if (vCell.data.dynamic)
							{
								line += vCell.DrawDataToCSV(vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0, index, page.table.data.ND, vCell.data.LMI.decimals, 0, 0, hCell.rowspan, vCell.colspan, vDynaCells[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex], double.NaN, double.NaN, double.NaN);
							}
						}
					}
				}
				catch (Exception e)
				{
					Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Presentation\\Exports\\SDBCSVGenerator.cs", "DrawLineContent", 139);
				}
			}
			else
			{
				foreach (object item in page.vPart.allCells)
				{
					SDBTableCell vCell = (SDBTableCell)item;
					string empty = "";
					line += empty.PadRight(vCell.colspan, ';');
				}
			}
			writer.WriteLine(line);
		}

		private void WriteHHeader(TextWriter writer, SDBPrinterPage page, SDBTableHeader hHeader, SDBTableHeader vHeader)
		{
			foreach (object item in hHeader.allCells)
			{
				SDBTableCell cell = (SDBTableCell)item;
				// A cell is written when it is visible and either empty cells are shown or its
				// empty flags exist and are false for this page.
				if (cell.visible && (hHeader.displayEmpty || (cell.data.empty != null && !cell.data.empty[page.pageIndex])))
				{
					// Final cells produce data lines. Other cells produce one "stage;text" line,
					// only when their stage is visible.
					if (cell.data.final)
					{
						for (int i = 0; i < cell.rowspan; i++)
						{
							this.DrawLineContent(writer, page, cell, vHeader, i);
						}
					}
					else if (hHeader.visible(cell.data.stage))
					{
						writer.WriteLine("{0};{1}", cell.data.stage, cell.ToString());
					}
				}
			}
		}

		private void WriteVHeader(TextWriter writer, ArrayList[] lines, int pageIndex, SDBTableHeader vHeader)
		{
			for (int i = 0; i < lines.Length; i++)
			{
				ArrayList lineCells = lines[i];
				// The three leading empty fields line up with the three prefix fields of each data
				// line.
				string line = ";;;";
				foreach (object item in lineCells)
				{
					SDBTableCell cell = (SDBTableCell)item;
					string empty = "";
					// Each cell's text is followed by colspan semicolons; for example, "A"
					// spanning 2 and "B" spanning 1 give ";;;A;;B;".
					line += string.Format("{0}{1}", cell.GetDisplayText(), empty.PadRight(cell.colspan, ';'));
				}
				writer.WriteLine(line);
			}
		}
	}
}
