/*
 * Writes one table as an indented XML document: a request root holding one lpage element per
 * logical page. Each lpage holds a vheader, an hheader and a data element. Header cells are
 * written recursively with their children nested inside them. Data has one row per visible row
 * cell, with one entry per visible column cell taken from the value cube. An error in Export is
 * logged and the writer is closed, while an error in a single data cell is logged and skipped.
 */
using System;
using System.Text;
using System.Xml;
using Sytaria.Models;
using Sytaria.Presentation.TableCells;
using Sytaria.Requests;
using Sytaria.Utils;

namespace Sytaria.Presentation.Exports
{
	public class SDBSimpleXMLGenerator
	{
		public SDBSimpleXMLGenerator()
		{
		}

		public void Export(SDBTableSettings table, string fileName)
		{
			XmlTextWriter writer = null;
			try
			{
				// UnicodeEncoding writes UTF-16 little-endian.
				writer = new XmlTextWriter(fileName, new UnicodeEncoding());
				writer.Formatting = Formatting.Indented;
				table.BuildLogicalPages();
				writer.WriteStartElement("request");
				foreach (SDBPrinterPage dp in table.logicalPages)
				{
					dp.BuildSpans();
					writer.WriteStartElement("lpage");
					// The page attribute is the text of the page header cell at this page's index.
					writer.WriteAttributeString("page", ((SDBTableCell)table.pHeader.allCells[dp.pageIndex]).ToString());
					this.WriteVHeader(writer, dp);
					this.WriteHHeader(writer, dp);
					this.WriteContent(writer, dp);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Presentation\\Exports\\SDBSimpleXMLGenerator.cs", "Export", 45);
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}
		}

		public void WriteHHeader(XmlWriter writer, SDBPrinterPage page)
		{
			writer.WriteStartElement("hheader");
			foreach (SDBTableCell cell in page.hPart.visibleCells)
			{
				this.WriteCell(writer, cell);
			}
			writer.WriteEndElement();
		}

		public void WriteCell(XmlWriter writer, SDBTableCell cell)
		{
			writer.WriteStartElement("cell");
			// The cell writes its own content first, and its children then nest inside it, so the
			// XML follows the header hierarchy.
			cell.DrawToSimpleXML(writer);
			foreach (SDBTableCell child in cell.children)
			{
				this.WriteCell(writer, child);
			}
			writer.WriteEndElement();
		}

		public void WriteVHeader(XmlWriter writer, SDBPrinterPage page)
		{
			writer.WriteStartElement("vheader");
			foreach (SDBTableCell cell in page.vPart.visibleCells)
			{
				this.WriteCell(writer, cell);
			}
			writer.WriteEndElement();
		}

		public void WriteContent(XmlWriter writer, SDBPrinterPage page)
		{
			double[,,,] cube = page.table.request.cube;
			// Without a cube, no data element is written for the page.
			if (cube == null)
			{
				return;
			}
			writer.WriteStartElement("data");
			SDBTableCell pageCell = (SDBTableCell)page.table.pHeader.allCells[page.pageIndex];
			SDBModelItem mi = pageCell.data.MI;
			int cellIndex = pageCell.data.cellIndex;
			foreach (object rowItem in page.hPart.visibleCells)
			{
				SDBTableCell hCell = (SDBTableCell)rowItem;
				writer.WriteStartElement("row");
				foreach (object colItem in page.vPart.visibleCells)
				{
					SDBTableCell vCell = (SDBTableCell)colItem;
					// The try is per cell, so a failing cell is logged and the row goes on with
					// the next column.
					try
					{
						SDBModelItem meanItem = SDBRequest.isMNB(vCell.data.MI, hCell.data.MI, mi);
						if (meanItem != null)
						{
							// Mean cells pass cube slots 0 and 1 as values, NaN for the test, and
							// slot 2 as the base unchanged, with no rounding and no zero-to-NaN
							// step.
							hCell.DrawMeanToSimpleXML(writer, page.table.data.MD, meanItem.decimals, meanItem.decimals, cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0], cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1], double.NaN, cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2]);
						}
						else
						{
							// Slot 0 is passed as it is. Slots 1 and 2 follow the same lbase and
							// isMiMaMd rule used for data cells, and the test value is always NaN.
							hCell.DrawDataToSimpleXML(writer, page.table.data.ND, (vCell.data.LMI != null) ? vCell.data.LMI.decimals : 0, (hCell.data.LMI != null) ? hCell.data.LMI.decimals : 0, cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0], (vCell.data.LMI != null && vCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, mi) == null) ? cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1] : double.NaN, double.NaN, (hCell.data.LMI != null && hCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, mi) == null) ? cube[cellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2] : double.NaN);
						}
					}
					catch (Exception e)
					{
						Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Presentation\\Exports\\SDBSimpleXMLGenerator.cs", "WriteContent", 126);
					}
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
