/*
 * Holds a Week function whose date is read from the variable named in Var. Load and ToXML keep
 * that name in the var attribute, Parameters records the dependency, and InitFrom copies the name
 * from another instance. Subclasses turn the date into a year and week number.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionWeek.
	/// </summary>
	public class SDBFunctionWeek : SDBFunction
	{
		/// <summary>
		/// Never cleared in this class, so PrivateBuild always succeeds.
		/// </summary>
		private bool m_valid = true;

		protected string m_var;

		protected string m_line = "";

		public SDBFunctionWeek(SDBVariable variable, string line)
			: base(variable)
		{
			m_line = line;
			m_name = "Week";
			m_type = EFunctionType.WEEK;
		}

		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			string varName = VarNameWithoutTitle(Var);

			SDBVariable var = m_variable.study.GetVariable(varName);
			// A found variable is added to used once under its name. When it is missing, notFound
			// receives Var as stored rather than the name that was looked up.
			if (null != var)
			{
				if (!used.Contains(var.name))
					used.Add(var.name, var);
			}
			else
				AddNotFound(notFound, Var);
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("var", m_var);
			xmlWriter.WriteEndElement();
		}

		public override void Load(XmlNode xmlFunction)
		{
			m_var = SDBXmlReader.GetString(xmlFunction, "var");
		}

		public override void InitFrom(SDBFunction from) 
		{
			SDBFunctionWeek x = (SDBFunctionWeek)from;
			base.InitFrom(from);
			m_var = x.m_var;
		}

		public override string ToString()
		{
			// Shows Week(name) when a stripped name is returned, and Week alone otherwise.
			string var = VarNameWithoutTitleOccurOK(m_var);
			return m_name + (null!=var?"(" + var + ")":"");
		}

		#region Access
		public string line
		{
			get { return m_line; }
		}
		public string Var
		{
			set { m_var = value; }
			get { return m_var; }
		}
		#endregion

		#region Private and protected stuff
		protected override bool PrivateBuild() { return m_valid; }
		#endregion
	}
}
