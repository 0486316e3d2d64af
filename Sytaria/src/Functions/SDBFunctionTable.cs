/*
 * Holds the names of a table variable and an index variable, and gives its subclasses the shared
 * handling of a table lookup; the lookup itself runs in their _Run overrides. The names are set
 * through the properties or by Load and written back by ToXML. Parameters, ToString and
 * PrivateBuild look them up in the owning variable's study on each call.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Class Function Table.
	/// </summary>
	public class SDBFunctionTable : SDBFunction
	{
		#region Data
		/// <summary>
		/// Names only, not variable references, so each use looks them up again through the study.
		/// </summary>
		protected string m_varTable;
		protected string m_varIndex;
		/// <summary>
		/// Containing tabline object.
		/// </summary>
		protected string m_line = "";
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public SDBFunctionTable(SDBVariable variable, String line)
			: base(variable)
		{
			m_line = line;
			m_name = "Table";
			m_type = EFunctionType.TABLE;
		}

		/// <summary>
		/// Get parameters.
		/// </summary>
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			// An empty name on either side means the lookup is unset, so nothing is reported as
			// used or as not found.
			if (VarTable == "" || VarIndex == "")
			{
				return;
			}
			SDBVariable var;

			// Add var to the hashtable.
			var = m_variable.study.GetVariable(VarTable);
			if (var != null)
			{
				// The used table is keyed by variable name, so a variable already registered is
				// skipped rather than making Hashtable.Add throw on a duplicate key.
				if(!used.Contains(var.name))
					used.Add(var.name, var);
			}
			else
			{
				// Not found.
				AddNotFound(notFound, VarTable);
			}
			// Add var to the hashtable.
			var = m_variable.study.GetVariable(VarIndex);
			if (var != null)
			{
				if(!used.Contains(var.name))
					used.Add(var.name, var);
			}
			else
			{
				// Not found.
				AddNotFound(notFound, VarIndex);
			}
		}

		/// <summary>
		/// XML export.
		/// </summary>
		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("varTable", m_varTable);
			xmlWriter.WriteAttributeString("varIndex", m_varIndex);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// XML import.
		/// </summary>
		public override void Load(XmlNode xmlFunction)
		{
			// Only the two names are read back; the type and code written by ToXML stay as the
			// constructor set them.
			m_varTable = SDBXmlReader.GetString(xmlFunction, "varTable");
			m_varIndex = SDBXmlReader.GetString(xmlFunction, "varIndex");
		}

		/// <summary>
		/// String representation.
		/// </summary>
		public override String ToString()
		{
			SDBVariable varTable = m_variable.study.GetVariable(m_varTable);
			SDBVariable varIndex = m_variable.study.GetVariable(m_varIndex);

			return m_name 
				+ ((varTable != null) ? "(" + varTable.name : "") 
				+ ((varIndex != null) ? ", index : " + varIndex.name + ")" : "");
		}

		/// <summary>
		/// Build function and get return code.
		/// </summary>
		protected override bool PrivateBuild()
		{
			SDBVariable varTable = m_variable.study.GetVariable(m_varTable);
			SDBVariable varIndex = m_variable.study.GetVariable(m_varIndex);
			// Building succeeds only when both names resolve to variables in the study.
			if (varTable == null || varIndex == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Init this function from the given one.
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{
			// The cast comes before the base copy, so a function of another class throws before
			// any state is copied.
			SDBFunctionTable func = (SDBFunctionTable)from;
			base.InitFrom(from);
			m_varTable = func.m_varTable;
			m_varIndex = func.m_varIndex;
		}

		#region Properties
		public string line
		{
			get { return m_line; } 
		}
		public string VarTable
		{
			get { return m_varTable; }
			set { m_varTable = value; }
		}
		public string VarIndex
		{
			get { return m_varIndex; }
			set { m_varIndex = value; }
		}
		#endregion
	}
}
