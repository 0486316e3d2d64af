using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// main class of function max
	/// </summary>
	public class SDBFunctionMax : SDBFunction
	{

		#region Member variables

		/// <summary>
		/// line
		/// </summary>
		protected string m_line = "";

		/// <summary>
		/// name of the variable whose maximum is taken
		/// </summary>
		protected string m_var;

		#endregion

		/// <summary>
		/// constructor 
		/// </summary>
		public SDBFunctionMax(SDBVariable variable, string line): base(variable)
		{ 
			m_line = line;
			m_name = "Max";
			m_type = EFunctionType.MAX;
		}

        #region Properties

		/// <summary>
		/// line
		/// </summary>
		public string line
		{
			get{ return m_line; }
		}

        #endregion

        #region public methods

        /// <summary>
        /// list all variables used
        /// </summary>
        public override void Parameters(Hashtable used, Hashtable notFound)
		{
			// Var may carry a title after the name, so the title is stripped before lookup.
			string varName = VarNameWithoutTitle(Var);
			SDBVariable var = m_variable.study.GetVariable(varName);
			if (var!=null)
			{
				// Hashtable.Add throws on a duplicate key, so a variable already listed is
				// skipped.
				if (!used.Contains(var.name))
				{
					used.Add(var.name, var);
				}
			}
			else
			{
				AddNotFound(notFound, varName);
			}
		}

		/// <summary>
		/// saves the function to a variable containers.xml file
		/// </summary>
		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			// Type and code are written as numbers. Load here reads back only var.
			xmlWriter.WriteAttributeString("type", ((short) m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short) m_code).ToString());
			xmlWriter.WriteAttributeString("var", m_var);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// loads the function from a variable containers.xml file
		/// </summary>
		public override void Load(XmlNode xmlFunction)
		{
			m_var = SDBXmlReader.GetString(xmlFunction, "var");
		}

		/// <summary>
		/// text representation of function
		/// </summary>
		public override string ToString()
		{
			SDBVariable v = m_variable.study.GetVariable(m_var);
			// If the variable no longer resolves, only the function name is shown.
			return v != null ? $"{m_name}({v.name})" : m_name;
		}

		#endregion

		/// <summary>
		/// execute the function
		/// </summary>
		protected override bool PrivateBuild()
		{
			// calculated in build
			SDBVariable v = m_variable.study.GetVariable(VarNameWithoutTitle(m_var));
			if (v != null)
			{
				// get the level of the function itself
				// in order to determine if this function
				// should be calculated at the case level or
				// at the occurence level (in the case of a repeating question)
				m_level = v.level;
				return true;
			}
			// An unresolved variable makes the build fail.
			return false;
		}

		/// <summary>
		/// Init class instance from another with the same type
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{
			// This throws unless from is an SDBFunctionMax. Base state is copied first, then the
			// variable name.
			SDBFunctionMax m = (SDBFunctionMax) from;
			base.InitFrom(from);
			m_var = m.m_var;
		}

		#region Properties

		/// <summary>
		/// name of the variable
		/// </summary>
		public string Var
		{
			get { return m_var; }
			set { m_var = value; }
		}

        #endregion
	}
}
