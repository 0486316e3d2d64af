/*
 * Holds a DiffTime function with two dates and a unit. Each date is given by the name of a
 * variable (VarRecent or VarOld) or by text (CstRecent or CstOld), and DiffUnit names the unit.
 * Load and ToXML map each setting to an attribute of the same name, and InitFrom copies all five
 * settings from another instance. Parameters registers only the variables that are actually named,
 * and computing the difference is left to subclasses.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionDiffTime.
	/// </summary>
	public class SDBFunctionDiffTime : SDBFunction
	{
		/// <summary>
		/// Left true in this class, so PrivateBuild always succeeds.
		/// </summary>
		private bool m_valid = true;

		protected string m_varRecent;
		protected string m_varOld;
		protected string m_cstRecent;
		protected string m_cstOld;
		protected string m_diffUnit;

		protected string m_line = "";

		public SDBFunctionDiffTime(SDBVariable variable, string line)
			: base(variable)
		{
			m_line = line;
			m_name = "DiffTime";
			m_type = EFunctionType.DIFFTIME;
		}

		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			// An empty or null VarRecent means the recent date comes from text, so nothing is
			// looked up and nothing is reported missing.
			if(""!=VarRecent && null!=VarRecent)
			{
				string varName = VarNameWithoutTitle(VarRecent);
				SDBVariable varRecent = m_variable.study.GetVariable(varName);
				if (null != varRecent)
				{
					if (!used.Contains(varRecent.name))
						used.Add(varRecent.name, varRecent);
				}
				else
					AddNotFound(notFound, varName);
			}

			// The same rule applies to VarOld. A variable named by both settings is added to used
			// only once.
			if(""!=VarOld && null!=VarOld)
			{
				string varName = VarNameWithoutTitle(VarOld);
				SDBVariable varOld = m_variable.study.GetVariable(varName);
				if (null != varOld)
				{
					if (!used.Contains(varOld.name))
						used.Add(varOld.name, varOld);
				}
				else
					AddNotFound(notFound, varName);
			}
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("varRecent", m_varRecent);
			xmlWriter.WriteAttributeString("varOld", m_varOld);
			xmlWriter.WriteAttributeString("cstRecent", m_cstRecent);
			xmlWriter.WriteAttributeString("cstOld", m_cstOld);
			xmlWriter.WriteAttributeString("diffUnit", m_diffUnit);
			xmlWriter.WriteEndElement();
		}

		public override void Load(XmlNode xmlFunction)
		{
			m_varRecent = SDBXmlReader.GetString(xmlFunction, "varRecent");
			m_varOld = SDBXmlReader.GetString(xmlFunction, "varOld");
			m_cstRecent = SDBXmlReader.GetString(xmlFunction, "cstRecent");
			m_cstOld = SDBXmlReader.GetString(xmlFunction, "cstOld");
			m_diffUnit = SDBXmlReader.GetString(xmlFunction, "diffUnit");
		}

		public override void InitFrom(SDBFunction from) 
		{
			// When from is another function kind, the cast throws before base.InitFrom runs.
			SDBFunctionDiffTime x = (SDBFunctionDiffTime)from;
			base.InitFrom(from);
			m_varRecent = x.m_varRecent;
			m_varOld = x.m_varOld;
			m_cstRecent = x.m_cstRecent;
			m_cstOld = x.m_cstOld;
			m_diffUnit = x.m_diffUnit;
	}

		public override string ToString()
		{
			// Unlike the single-variable date functions, the display text here is the bare name
			// with no arguments.
			return m_name;
		}

		#region Access
		public string line
		{
			get { return m_line; }
		}

		public string VarRecent
		{
			set { m_varRecent = value; }
			get { return m_varRecent; }
		}
		public string VarOld
		{
			set { m_varOld = value; }
			get { return m_varOld; }
		}
		public string CstRecent
		{
			set { m_cstRecent = value; }
			get { return m_cstRecent; }
		}
		public string CstOld
		{
			set { m_cstOld = value; }
			get { return m_cstOld; }
		}
		public string DiffUnit
		{
			set { m_diffUnit = value; }
			get { return m_diffUnit; }
		}
		#endregion

		#region Private and protected stuff
		protected override bool PrivateBuild() { return m_valid; }
		#endregion
	}
}
