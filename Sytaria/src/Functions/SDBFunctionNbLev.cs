/*
 * Holds the name of the source variable that the NbLev counters read, plus the XML, display and
 * copy logic shared by the simple and dimensioned variants. Build looks that variable up in the
 * study and takes its level, failing when it is missing. Reset zeroes the counter, and the
 * subclasses' run steps add to the stored value, so a reset must come before counting.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionNbLev.
	/// </summary>
	public class SDBFunctionNbLev : SDBFunction
	{
		protected string m_var;
        protected string m_line = "";

		public SDBFunctionNbLev(SDBVariable variable, string line) : base(variable)
		{
            // Kept only for the line property.
            m_line = line;
            m_name = "NbLev";
			m_type = EFunctionType.NBLEV;
		}

		/// <summary>
		/// Adds the source variable to used under its name, skipping duplicates, or hands the
		/// stripped name to AddNotFound when the study lacks it.
		/// </summary>
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			string s1 = VarNameWithoutTitle(Var);
			SDBVariable v1 = m_variable.study.GetVariable(s1);
			if (v1 != null)
			{
				if (!used.Contains(v1.name))
					used.Add(v1.name, v1);
			}
			else
			{
				AddNotFound(notFound, s1);
			}
		}
	
		protected override bool PrivateBuild()
		{
			SDBVariable v = m_variable.study.GetVariable(VarNameWithoutTitle(m_var));

			if (v != null)
			{
				m_level = v.level;
				return true;
			}
			return false;
		}

		public override void Reset()
		{
		    // With a dimension above 1 each occurrence holds its own counter, so every occurrence
		    // is zeroed; otherwise the variable's own value is.
		    if (m_variable.dimension > 1)
			{
				foreach(SDBOccurence o in m_variable.occurences)
				{
					o.NA = false;
					o.currentValue[0] = 0;
				}
			}
			else
			{
				m_variable.NA = false;
				m_variable.currentValue[0] = 0;
			}
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short) m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short) m_code).ToString());
			xmlWriter.WriteAttributeString("var", m_var);
			xmlWriter.WriteEndElement();
		}

		public override void Load(XmlNode xmlFunction)
		{
			m_var = SDBXmlReader.GetString(xmlFunction, "var");
		}

		public override string ToString()
		{
			// Gives NbLev(name) when the helper returns a name, or bare NbLev when it returns
			// null.
			string v = VarNameWithoutTitleOccurOK(m_var);
			return m_name + ((v != null) ? "(" + v + ")" : "");
		}

		public override void InitFrom(SDBFunction from)
		{
			// The cast throws if from is not an NbLev function; base fields are copied before the
			// variable name.
			SDBFunctionNbLev f = (SDBFunctionNbLev) from;
			base.InitFrom(f);
			m_var = f.m_var;
		}

		public string line
		{
			get{return m_line; }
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
