/*
 * Holds the settings of an AddTime function on a study variable. The base date comes from the
 * variable named in VarTime or from the text in CstTime. The amount comes from the variable named
 * in VarAdd or from the integer CstAdd, and AddUnit holds the unit. Load reads these settings from
 * attributes of a function element, and ToXML writes them back under the same attribute names
 * along with the numeric type and code, so the two methods must change together. Execution is left
 * to subclasses such as the text variant.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionAddTime.
	/// </summary>
	public class SDBFunctionAddTime : SDBFunction
	{
		/// <summary>
		/// Returned by PrivateBuild and never set false in this class, so building always succeeds
		/// here.
		/// </summary>
		private bool m_valid = true;

		protected string m_varTime;
		protected string m_varAdd;
		protected string m_cstTime;
		protected int m_cstAdd;
		protected string m_addUnit;

		protected string m_line = "";

		public SDBFunctionAddTime(SDBVariable variable, string line)
			: base(variable)
		{
			m_line = line;
			m_name = "AddTime";
			m_type = EFunctionType.ADDTIME;
		}

		/// <summary>
		/// Registers the base date variable, and the amount variable when VarAdd names one.
		/// </summary>
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			// Looks the stripped name up in the study. A match is added to used only once, keyed
			// by its name, and a miss goes to notFound under the stripped name.
			string varName = VarNameWithoutTitle(VarTime);

			SDBVariable varTime = m_variable.study.GetVariable(varName);
			if (null != varTime)
			{
				if (!used.Contains(varTime.name))
					used.Add(varTime.name, varTime);
			}
			else
				AddNotFound(notFound, varName);

			AddOptionalParameter(VarAdd, used, notFound);
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("varTime", m_varTime);
			xmlWriter.WriteAttributeString("varAdd", m_varAdd);
			xmlWriter.WriteAttributeString("cstTime", m_cstTime);
			xmlWriter.WriteAttributeString("cstAdd", m_cstAdd.ToString());
			xmlWriter.WriteAttributeString("addUnit", m_addUnit);
			xmlWriter.WriteEndElement();
		}

		public override void Load(XmlNode xmlFunction)
		{
			m_varTime = SDBXmlReader.GetString(xmlFunction, "varTime");
			m_varAdd = SDBXmlReader.GetString(xmlFunction, "varAdd");
			m_cstTime = SDBXmlReader.GetString(xmlFunction, "cstTime");
			m_cstAdd = SDBXmlReader.GetInt(xmlFunction, "cstAdd");
			m_addUnit = SDBXmlReader.GetString(xmlFunction, "addUnit");
		}

		public override void InitFrom(SDBFunction from) 
		{
			// The cast throws InvalidCastException when from is another function kind, before
			// base.InitFrom or any copy runs.
			SDBFunctionAddTime x = (SDBFunctionAddTime)from;
			base.InitFrom(from);
			m_varTime = x.m_varTime;
			m_varAdd = x.m_varAdd;
			m_cstTime = x.m_cstTime;
			m_cstAdd = x.m_cstAdd;
			m_addUnit = x.m_addUnit;
		}

		public override string ToString()
		{
			return m_name;
		}

		#region Access
		public string line
		{
			get { return m_line; }
		}

		public string VarTime
		{
			set { m_varTime = value; }
			get { return m_varTime; }
		}
		public string VarAdd
		{
			set { m_varAdd = value; }
			get { return m_varAdd; }
		}
		public string CstTime
		{
			set { m_cstTime = value; }
			get { return m_cstTime; }
		}
		public int CstAdd
		{
			set { m_cstAdd = value; }
			get { return m_cstAdd; }
		}
		public string AddUnit
		{
			set { m_addUnit = value; }
			get { return m_addUnit; }
		}
		#endregion

		#region Private and protected stuff
		protected override bool PrivateBuild() { return m_valid; }
		#endregion
	}
}
