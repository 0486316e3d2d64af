/*
 * A function attached to a study variable that names another variable of the same study, plus an
 * integer range from From to To. Parameters sorts the named variable into the used or not-found
 * tables. ToXML and Load write and read var, from and to as attributes. ToString prints the name
 * and range, and PrivateBuild fails when the name does not resolve in the study.
 */
using System;
using System.Xml;
using System.Collections;

using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	public class SDBFunctionDicho2 : SDBFunction
	{
		/// <summary>
		/// Variable name looked up through the owning variable's study each time it is needed.
		/// </summary>
		protected string m_var;
		protected int m_from;
		protected int m_to;
		protected string m_line = "";
		/// <summary>
		/// Nothing resets this to true, so after one failed build every later build also fails.
		/// </summary>
		private bool m_valid = true;

		public SDBFunctionDicho2(SDBVariable variable, string line)
			:base(variable)
		{
			m_line = line;
			m_name = "Dicho2";
			m_type = EFunctionType.DICHO2;
		}

		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			SDBVariable variable = m_variable.study.GetVariable(this.Var);
			if (null != variable)
			{
				// The table is keyed by variable name, so a variable that is already listed is not
				// added again.
				if (!used.Contains(variable.name))
				{
					used.Add(variable.name, variable);
				}
			}
			else
			{
				AddNotFound(notFound, this.Var);
			}
		}

         public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			// The enum values are written as short integers.
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("var",  m_var);
			xmlWriter.WriteAttributeString("from", m_from.ToString());
			xmlWriter.WriteAttributeString("to",   m_to.ToString());
			xmlWriter.WriteEndElement();
		}

        public override void Load (XmlNode xmlFunction)
		{
			this.m_var    = SDBXmlReader.GetString(xmlFunction, "var");
			this.m_from   = SDBXmlReader.GetInt(xmlFunction, "from");
			this.m_to     = SDBXmlReader.GetInt(xmlFunction, "to");
		}

		public override string ToString ()
		{           
            SDBVariable variable = m_variable.study.GetVariable(this.Var);
            string result;
            // A From of zero prints no range. With variable AGE, From 3 and To 7 give "Dicho2(AGE
            // 3-7)", and From 3 with To 3 gives "Dicho2(AGE 3)".
            if (0 != this.From)
            {
                result = m_name + ((null != variable) ? "(" + variable.name + " " : "") + this.From.ToString() + ((this.From != this.To) ? "-" + this.To.ToString() + ")" : ")");
            }
            else
            {
                result = m_name + ((null != variable) ? "(" + variable.name + ")" : "");
            }
			return result;
		}

		protected override bool PrivateBuild()
		{
            if (null == this.m_variable.study.GetVariable(this.Var)) m_valid = false;
			return m_valid;
		}

		#region Cloning
		/// <summary>
		/// comme son nom l'indique, copier les valeurs d'une fonction à l'autre
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{
			// The cast throws InvalidCastException if from is not a SDBFunctionDicho2.
			SDBFunctionDicho2 sdbFrom = (SDBFunctionDicho2)from;
			base.InitFrom(from);
			this.m_var    = sdbFrom.m_var;
			this.m_from   = sdbFrom.m_from;
			this.m_to     = sdbFrom.m_to;
		}
		#endregion

		#region Accessors
		public string line { get { return m_line; } }

		public string Var
		{
			get { return m_var; }
			set { m_var = value; }
		}
		public int From
		{
			get { return m_from; }
			set { m_from = value; }
		}
		public int To
		{
			get { return m_to; }
			set { m_to = value; }
		}
		#endregion
	}
}
