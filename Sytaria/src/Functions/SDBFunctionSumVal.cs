/*
 * Base for the SUMVAL functions: keeps the name of one referenced variable, which is looked up in
 * the study on every use. It reports that dependency, writes and reads it as XML, copies it and
 * checks it at build, while subclasses supply _Run to combine the variable's occurrences. The name
 * must be set by Load, InitFrom or the Var setter before Parameters, PrivateBuild or a run can
 * find the variable.
 */
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// La classe scalaire représentant une fonction SUMVAL.
	/// </summary>
	public class SDBFunctionSumVal: SDBFunction
	{
		protected string m_var;
		protected string m_line = "";

		public SDBFunctionSumVal(SDBVariable variable, string line) : base(variable)
		{
			m_line = line;
			m_name = "SumVal";
			m_type = EFunctionType.SUMVAL;
		}

		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			// Adds the variable once, keyed by its name, to used, or passes the unresolved name to
			// notFound.
			SDBVariable var = m_variable.study.GetVariable(m_var);
			if(var != null)
			{
				if(!used.Contains(var.name))
					used.Add(var.name, var);
			}
			else
				AddNotFound(notFound, m_var);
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
		
		public override string ToString()
		{
			SDBVariable var = m_variable.study.GetVariable(m_var);
			// Gives e.g. SumVal(Q1), or just SumVal when the name does not resolve.
			return m_name + ((var != null) ? "("+var.name+")" : "");
		}

		protected override bool PrivateBuild()
		{
			if(m_variable.study.GetVariable(m_var) != null)
				return true;
			return false;
		}

		public override void InitFrom(SDBFunction from)
		{
			SDBFunctionSumVal from2 = (SDBFunctionSumVal)from;
			base.InitFrom(from);
			m_var = from2.Var;
		}

		public string line
		{
			get 
			{
				return m_line;
			}
		}

		public string Var
		{
			get 
			{
				return m_var;
			}
			set 
			{
				m_var = value;
			}
		}
	}
}
