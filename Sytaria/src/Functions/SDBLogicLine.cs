/*
 * One row of a logic function: an operand that is a variable name or a constant, and the operator
 * joining it to the next row. Index 0 reads and writes the operand and index 1 the operator, which
 * lets list editors address them by column. ToXML and Load store both values as attributes of a
 * logicLine element, log any error and return false on failure.
 */
using System;
using System.Xml;
using System.Collections;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBLogicLine.
	/// </summary>
	public class SDBLogicLine : SDBCollection
	{
		private string m_varOrConst;
		private string m_operator;

		public SDBLogicLine()
		{
			m_varOrConst = "";
			m_operator = "";
		}

		public SDBLogicLine(object varOrConst, object oper)
		{
			m_varOrConst = (string)varOrConst;
			m_operator = (string)oper;
		}

		/// <summary>
		/// If reading fails, Load catches the error and the fields stay null.
		/// </summary>
		public SDBLogicLine(XmlNode xmlLogicLine)
		{
			Load(xmlLogicLine);
		}


		protected override object GetValue(int index)
		{
			switch (index)
			{
				case 0:
					return m_varOrConst;
				case 1:
					return m_operator;
			}
			// Any index other than 0 or 1 reads as an empty string.
			return "";
		}

		public override object GetValues()
		{
			return new ArrayList() { m_varOrConst, m_operator };
		}

		public override void SetValues(object o)
		{
			SDBLogicLine line = (SDBLogicLine)o;
			m_varOrConst = line.VarOrConst;
			m_operator = line.Operator;
		}

		protected override void SetValue(int index, object value)
		{
			switch (index)
			{ 
				case 0:
					// Any index other than 0 or 1 is ignored.
					m_varOrConst = value.ToString();
					break;
				case 1:
					m_operator = value.ToString();
					break;
			}
		}

		public bool ToXML(XmlWriter xmlWriter)
		{
			try 
			{
				xmlWriter.WriteStartElement("logicLine");
				// A null operand or operator makes ToString throw; that is caught below and the
				// method returns false.
				xmlWriter.WriteAttributeString("varOrConst", m_varOrConst.ToString());
				xmlWriter.WriteAttributeString("operator", m_operator.ToString());
				xmlWriter.WriteEndElement();
				return true;
			}
			catch (Exception ex)
			{
				{
					Logger.Error(ex.ToString(), @"C:\Projects\Dev\Cotab\Sytaria.Engine\Functions\Logic\SDBLogicLine.cs", "ToXML", 88);
				}
				return false;
			}
			
		}

		public bool Load(XmlNode xmlLogicLine)
		{
			try 
			{
				m_varOrConst = SDBXmlReader.GetString(xmlLogicLine, "varOrConst");
				m_operator = SDBXmlReader.GetString(xmlLogicLine, "operator");
				return true;
			}
			catch (Exception ex)
			{
				{
					Logger.Error(ex.ToString(), @"C:\Projects\Dev\Cotab\Sytaria.Engine\Functions\Logic\SDBLogicLine.cs", "Load", 103);
				}
				return false;
			}
		}


		public void ResetItem()
		{
			m_varOrConst = "";
			m_operator = "";
		}


		public String VarOrConst
		{
			get { return m_varOrConst; }
			set { m_varOrConst = value; }
		}

		public String Operator
		{
			get { return m_operator; }
			set { m_operator = value; }
		}
	}
}
