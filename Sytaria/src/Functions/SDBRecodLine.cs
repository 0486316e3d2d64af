/*
 * Holds one recoding line, made of a numeric code with its label, the variable text, the
 * recodification text and a list of intervals, and moves it to and from XML. Each interval is an
 * ArrayList of begin, end and a type name. Load and LoadRecodValues build these intervals from a
 * recodLine element, and ToXML writes the same shape back. The SDBCollection overrides expose the
 * four text fields by index. The constructors, SetValue, SetValues and Load convert Code into
 * ICode, but the Code property setter does not.
 */
using Sytaria.Study;
using Sytaria.Utils;
using System;
using System.Collections;
using System.Xml;

namespace Sytaria.Functions
{
	public class SDBRecodLine : SDBCollection
	{
		/// <summary>
		/// Integer form of m_code, filled by Convert.ToInt32 everywhere the code is set except the
		/// Code setter, so a non-numeric code makes those paths throw.
		/// </summary>
		private int m_iCode;
		private string m_code;
		private string m_label;
		private string m_variableInfo;
		private string m_recodification;
		/// <summary>
		/// Each element is an ArrayList of [begin, end, type name]. Begin and end are strings for
		/// TEXT, doubles for NUMERIC and ints for any other type, as LoadRecodValues builds them.
		/// </summary>
		private ArrayList m_recodificationValues = new ArrayList();
		private SDBVariable m_variable;

		#region Getters & Setters
		public string Code { set{m_code = value;} get{return m_code;} }
		public int ICode { set{m_iCode = value;} get{return m_iCode;} }
		public string Label { set{m_label = value;} get{return m_label;} }
		public string VariableInfo { set{m_variableInfo = value;} get{return m_variableInfo;} }
		public string Recodification { set{m_recodification = value;} get{return m_recodification;} }
		public SDBVariable Variable { set{m_variable = value;} get{return m_variable;} }
		public ArrayList RecodificationValues { set{m_recodificationValues = value;} get{return m_recodificationValues;} }
		#endregion

		#region Constructor
		/// <summary>
		/// Starts with empty strings, while ICode stays 0 and the interval list stays empty.
		/// </summary>
		public SDBRecodLine()
		{
			m_label = "";
			m_variableInfo = "";
			m_code = "";
			m_recodification = "";
		}

		/// <summary>
		/// An empty code skips every assignment, so all fields keep their defaults: null strings,
		/// ICode 0 and the empty interval list.
		/// </summary>
		public SDBRecodLine(object code,object label,object variableInfo,object recodification)
		{
			if("" != (string) code)
			{
				m_code = (string) code;
				m_iCode = Convert.ToInt32(m_code);
				m_label = (string) label;
				m_variableInfo = (string) variableInfo;
				m_recodification = (string) recodification;
			}
		}

		/// <summary>
		/// Stores the given interval list itself rather than a copy, so a change made through
		/// either reference is seen by both.
		/// </summary>
		public SDBRecodLine(object code,object label,object variableInfo,object recodification,ArrayList recodificationValues)
		{
			if("" != (string) code)
			{
				m_code = (string) code;
				m_iCode = Convert.ToInt32(m_code);
				m_label = (string) label;
				m_variableInfo = (string) variableInfo;
				m_recodification = (string) recodification;
				m_recodificationValues = recodificationValues;
			}
		}

		public SDBRecodLine(object code,object label,object variableInfo,object recodification,ArrayList recodificationValues, SDBVariable variable)
		{
			if("" != (string) code)
			{
				m_code = (string) code;
				m_iCode = Convert.ToInt32(m_code);
				m_label = (string) label;
				m_variableInfo = (string) variableInfo;
				m_recodification = (string) recodification;
				m_recodificationValues = recodificationValues;
				m_variable = variable;
			}
		}

		/// <summary>
		/// Load catches its own failures, so a bad element yields a partly filled line instead of
		/// an exception.
		/// </summary>
		public SDBRecodLine(XmlNode xmlRecodLine)
		{
			Load(xmlRecodLine);
		}
		#endregion

		#region SDBCollection
		/// <summary>
		/// Indexes 0 to 3 give code, label, variable text and recodification, and any other index
		/// gives an empty string. The interval list is reachable only through GetValues.
		/// </summary>
		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0: return m_code;
				case 1: return m_label;
				case 2: return m_variableInfo;
				case 3: return m_recodification;
			}
			return "";
		}
		public override object GetValues()
		{
			return new ArrayList() { m_code, m_label, m_variableInfo, m_recodification, m_recodificationValues };
		}
		/// <summary>
		/// Casts o to SDBRecodLine, so any other type throws. The interval list reference becomes
		/// shared with the source line, and Variable is not copied.
		/// </summary>
		public override void SetValues(object o)
		{
			SDBRecodLine recodLine = (SDBRecodLine) o;
			m_code = recodLine.Code;
			m_iCode = Convert.ToInt32(m_code);
			m_label = recodLine.Label;
			m_variableInfo = recodLine.VariableInfo;
			m_recodification = recodLine.Recodification;
			m_recodificationValues = recodLine.RecodificationValues;
		}
		protected override void SetValue(int index,object value)
		{
			switch(index)
			{
				// The value must convert to a number: "12" sets ICode to 12, while "ab" throws
				// after Code has already changed.
				case 0 : m_code = value.ToString(); m_iCode = Convert.ToInt32(m_code); break;
				case 1 : m_label = value.ToString(); break;
				case 2 : m_variableInfo = value.ToString(); break;
				case 3 : m_recodification = value.ToString(); break;
			}
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Writes one recodLine element with four attributes and a recodificationValues child
		/// holding one interval element per list entry. Any exception is logged and turned into a
		/// false return.
		/// </summary>
		public bool ToXML(XmlWriter xmlWriter)
		{
			try
			{
				xmlWriter.WriteStartElement("recodLine");
				xmlWriter.WriteAttributeString("code",m_code);
				xmlWriter.WriteAttributeString("label",m_label);
				xmlWriter.WriteAttributeString("variable",m_variableInfo);
				xmlWriter.WriteAttributeString("recodification",m_recodification);
				
				xmlWriter.WriteStartElement("recodificationValues");

				foreach(ArrayList values in m_recodificationValues)
				{			
					xmlWriter.WriteStartElement("interval");
					xmlWriter.WriteAttributeString("type",values[2].ToString());
					// The type test runs first, so the double unbox happens only for NUMERIC
					// entries, which hold doubles. Double.MaxValue is written with the "R"
					// round-trip format so that the text parses back to exactly that value.
					if(("NUMERIC" == values[2].ToString()) && (Double.MaxValue == (double) values[0]))
						xmlWriter.WriteAttributeString("begin",Double.MaxValue.ToString("R"));
					else
						xmlWriter.WriteAttributeString("begin",values[0].ToString());

					if(("NUMERIC" == values[2].ToString()) && (Double.MaxValue == (double) values[1]))
						xmlWriter.WriteAttributeString("end",Double.MaxValue.ToString("R"));
					else
						xmlWriter.WriteAttributeString("end",values[1].ToString());

					xmlWriter.WriteEndElement();
				}

				xmlWriter.WriteEndElement();

				xmlWriter.WriteEndElement();

				return true;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString(), "C:\\Projects\\Jsc\\Cotab\\Sytaria.Engine\\Functions\\Recod\\SDBRecodLine.cs", "ToXML", 174);
				return false;
			}
		}
		
		public bool Load(XmlNode xmlRecodLine)
		{
			try
			{
				m_code = SDBXmlReader.GetString(xmlRecodLine,"code");
				// A non-numeric code throws here, and the catch returns false with m_code already
				// replaced and the other fields unchanged.
				m_iCode = Convert.ToInt32(m_code);
				m_label = SDBXmlReader.GetString(xmlRecodLine,"label");
				m_variableInfo = SDBXmlReader.GetString(xmlRecodLine,"variable");
				m_recodification = SDBXmlReader.GetString(xmlRecodLine,"recodification");

				// The indexer gives the first child element of that name, or null if there is
				// none; on null, LoadRecodValues keeps the current list.
				LoadRecodValues(xmlRecodLine["recodificationValues"]);
		
				return true;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString(), "C:\\Projects\\Jsc\\Cotab\\Sytaria.Engine\\Functions\\Recod\\SDBRecodLine.cs", "Load", 193);
				return false;
			}
		}

		private void LoadRecodValues(XmlNode xmlRecodValues)
		{
			if(null != xmlRecodValues)
			{
				ArrayList recodValues = new ArrayList ();
				// Every child node becomes one interval, read from its type, begin and end
				// attributes.
				foreach(XmlNode node in xmlRecodValues.ChildNodes)
				{
					ArrayList interval = new ArrayList();
					string type = SDBXmlReader.GetString(node, "type");
			
					switch(type)
					{
						case "TEXT":
							string stringValue = SDBXmlReader.GetString(node,"begin");
							interval.Add(stringValue);
							stringValue = SDBXmlReader.GetString(node,"end");
							interval.Add(stringValue);
							interval.Add(type);
							recodValues.Add(interval);
							break;
						case "NUMERIC":
							double doubleValue = SDBXmlReader.GetDouble(node, "begin");
							interval.Add(doubleValue);
							doubleValue = SDBXmlReader.GetDouble(node, "end");
							interval.Add(doubleValue);
							interval.Add(type);
							recodValues.Add(interval);
							break;
						// Any type other than TEXT or NUMERIC, including an empty one, is read as
						// integers.
						default:
							int intValue = SDBXmlReader.GetInt(node, "begin");
							interval.Add(intValue);
							intValue = SDBXmlReader.GetInt(node, "end");
							interval.Add(intValue);
							interval.Add(type);
							recodValues.Add(interval);
							break;
					}
				}
				// The list is replaced only after all children are read, so an exception partway
				// through leaves the previous list in place.
				m_recodificationValues = recodValues;
			}
		}
		#endregion
	}
}
