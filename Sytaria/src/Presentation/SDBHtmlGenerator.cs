/*
 * Writes an HTML page as a sequence of template fragments. The single shared instance loads nine
 * strings from an embedded resource set once, and each method writes one of them as its own line.
 * A caller builds a page with Header and TableHeader, then for each row LineHeader, then
 * CellHeader, CellValue and CellFooter per cell, then LineFooter, and finally TableFooter and
 * Footer. The generator keeps nothing between calls beyond its templates, so the nesting order is
 * entirely up to the caller.
 */
using System.IO;
using System.Reflection;
using System.Resources;
using Sytaria.Requests;
using Sytaria.Utils;
using Sytaria.Presentation.Data;
using Sytaria.Presentation.TableCells;
using Sytaria.Presentation.Expressions;

namespace Sytaria.Presentation
{
	public class SDBHtmlGenerator
	{
		/// <summary>
		/// If the resource set is missing, GetString throws during construction, and this surfaces
		/// as a type-initialization error on first use of generator.
		/// </summary>
		static SDBHtmlGenerator m_generator = new SDBHtmlGenerator();
		public static SDBHtmlGenerator generator {
			get { return m_generator ; }
		}

		protected SDBHtmlGenerator()
		{
			//load templates
			ResourceManager resourceManager = new ResourceManager("Sytaria.resources.html",Assembly.GetExecutingAssembly());
			if( resourceManager != null ) {
				m_htmlHeader   = resourceManager.GetString("html.header");
				m_tableHeader  = resourceManager.GetString("table.header");
				m_lineHeader   = resourceManager.GetString("line.header");
				m_cellHeader   = resourceManager.GetString("cell.header");
				m_cellValue    = resourceManager.GetString("cell.value");
				m_cellFooter   = resourceManager.GetString("cell.footer");
				m_lineFooter   = resourceManager.GetString("line.footer");
				m_tableFooter  = resourceManager.GetString("table.footer");
				m_htmlFooter   = resourceManager.GetString("html.footer");
			}
		}

		/// <summary>
		/// Each field stays null when its key is absent from the resources. The plain writer
		/// methods then emit an empty line, but Header throws, because its formatting call rejects
		/// a null format.
		/// </summary>
		private string m_htmlHeader ;
		private string m_tableHeader;
		private string m_lineHeader;
		private string m_cellHeader;
		private string m_cellValue;
		private string m_cellFooter;
		private string m_lineFooter;
		private string m_tableFooter;
		private string m_htmlFooter;
		
		/// <summary>
		/// The header template is a composite format string: the title replaces {0}, and any
		/// literal braces in the template must be doubled.
		/// </summary>
		public void Header( TextWriter stream, string title )
		{
			stream.WriteLine(m_htmlHeader,title);
		}
		
		public void TableHeader( TextWriter stream )
		{
			stream.WriteLine(m_tableHeader);
		}
		
		public void LineHeader( TextWriter stream )
		{
			stream.WriteLine(m_lineHeader);
		}
		
		public void CellHeader( TextWriter stream )
		{
			stream.WriteLine(m_cellHeader);
		}
		
		public void CellValue( TextWriter stream )
		{
			stream.WriteLine(m_cellValue);
		}

		public void CellFooter( TextWriter stream )
		{
			stream.WriteLine(m_cellFooter);
		}
		
		public void LineFooter( TextWriter stream )
		{
			stream.WriteLine(m_lineFooter);
		}
		
		public void TableFooter( TextWriter stream )
		{
			stream.WriteLine(m_tableFooter);
		}
		
		public void Footer( TextWriter stream )
		{
			stream.WriteLine(m_htmlFooter);
		}
		
		public void Export( SDBRequest request, string Directory )
		{
		}

		public void walker_NewLogicalPageEvent(SDBTableCell firstColumn,SDBTableCell firstLine)
		{
		}
	}
}
