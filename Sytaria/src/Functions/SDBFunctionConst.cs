/*
 * Base for constant functions: it keeps the list of SDBConstLine values that subclasses read when
 * run, and saves or loads them inside a function XML element. That element carries the type and
 * code numbers and a constLines child with one constLine per entry. Building reports invalid when
 * the list is empty. The flag then stays false until it is set through Valid.
 */
namespace Sytaria.Functions
{
	using System;

	using System.Xml;
	using System.Collections;
	using System.Windows.Forms;
    using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;



	public class SDBFunctionConst: SDBFunction
	{
		protected ArrayList m_constLines = new ArrayList();
		protected string m_line = "";
		private bool m_valid = true;
		
		public SDBFunctionConst(SDBVariable variable, String line):base(variable)
		{
			m_line = line;
			m_name = "Const";
			m_type = EFunctionType.CONST;
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());

			xmlWriter.WriteStartElement("constLines");
			for (int i = 0; i < m_constLines.Count; i++)
			{
				// Writing stops at the first line whose ToXML fails, but both end elements are
				// still written, so the element nesting stays balanced.
				if(!((SDBConstLine)m_constLines[i]).ToXML(xmlWriter))
					break;
			}
			xmlWriter.WriteEndElement();
							
			xmlWriter.WriteEndElement();
		}

		protected ArrayList LoadConstLines(System.Xml.XmlNode xmlConstLines)
		{
			ArrayList tmp_ConstLines = new  ArrayList();
			// Every child node becomes a line, whatever its name, and a child that fails to load
			// is still added.
			foreach (XmlNode xmlConstLine in xmlConstLines.ChildNodes)
			{
				SDBConstLine constLine = new SDBConstLine(xmlConstLine);
				tmp_ConstLines.Add(constLine);
			}

			return tmp_ConstLines;
		}
     
		public override string ToString()
		{   
			return m_name;
		}

		public override void Load(XmlNode xmlConst)
		{
			// Replaces the whole list; when the constLines element is missing, the indexer returns
			// null and LoadConstLines throws.
			m_constLines = LoadConstLines(xmlConst["constLines"]);			

		}

		public string line
		{
			get
			{
				return m_line;
			}
		}
		
		public ArrayList ConstLines
		{
			get
			{
				return m_constLines;
			}
			set
			{
				m_constLines = value;
			}
		}

		protected override bool PrivateBuild()
		{
			if (m_constLines.Count == 0)
			{
				m_valid = false;
			}
			return m_valid;
		}

		public bool Valid
		{
			get
			{
				return m_valid;
			}
			set
			{
				m_valid = value;
			}
		}

		public override void InitFrom(SDBFunction from)
		{
			SDBFunctionConst f= (SDBFunctionConst)from;
			base.InitFrom(from);
			// Shares the source's list object instead of copying it, so later edits to the lines
			// show in both functions.
			m_constLines = f.m_constLines;
		}

	}
}
