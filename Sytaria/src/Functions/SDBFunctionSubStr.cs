/*
 * Holds the settings of a substring function: the name of a source text variable, plus a start and
 * a length that are each given either as a variable name or as an integer constant. Subclasses
 * compute the result in _Run. This class registers the referenced variables, saves the settings to
 * XML attributes and reloads them, and copies them between instances. Load and InitFrom fill the
 * same five fields that ToXML writes.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	public class SDBFunctionSubStr : SDBFunction
	{
		protected string m_varSubStr = null;
		protected string  m_varExtractStart  = null;
		/// <summary>
		/// The start is 1-based: the subclasses subtract 1 before calling Substring, so the
		/// defaults of start 1 and length 1 take the first character.
		/// </summary>
		protected int m_cstExtractStart = 1;
		protected string m_varLength = null;
		protected int m_cstLength = 1;
		protected string m_line = "";
		/// <summary>
		/// PrivateBuild reports this flag, and nothing in this class sets it to false.
		/// </summary>
		bool m_valid = true;

		public SDBFunctionSubStr(SDBVariable variable, string line) : base (variable)
		{
			m_line = line;
			m_name = "SubStr";
			m_type = EFunctionType.SUBSTR;
		}

		/// <summary>
		/// The source text variable is registered here, and so are the start and length variables
		/// when they are given by name.
		/// </summary>
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			AddOptionalParameter(VarExtractStart, used, notFound);
			AddOptionalParameter(VarLength, used, notFound);
			// The source variable is required, so an unknown name goes to notFound. The Contains
			// check keeps an already listed variable from being added again, because Hashtable.Add
			// throws on a duplicate key.
			string name = VarNameWithoutTitle(VarSubStr);
			SDBVariable var = m_variable.study.GetVariable(name);
			if(null == var)
				AddNotFound(notFound, name);
			else
			{
				if(false == used.Contains(var.name))
					used.Add(var.name, var);
			}
		}

		public string line
		{
			get{return m_line;}
		}

		public string VarSubStr
		{
			get{return m_varSubStr;}
			set{m_varSubStr = value;}
		}
		
		public string VarExtractStart
		{
			get{return m_varExtractStart;}
			set{m_varExtractStart = value;}
		}

		public int CstExtractStart
		{
			get{return m_cstExtractStart;}
			set{m_cstExtractStart = value;}
		}

		public string VarLength
		{
			get{return m_varLength;}
			set{m_varLength = value;}
		}

		public int CstLength
		{
			get{return m_cstLength;}
			set{m_cstLength = value;}
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", Convert.ToInt16(m_type).ToString());
			xmlWriter.WriteAttributeString("code", Convert.ToInt16(m_code).ToString());
			xmlWriter.WriteAttributeString("varSubStr", m_varSubStr);
			xmlWriter.WriteAttributeString("varExtractStart", m_varExtractStart);
			xmlWriter.WriteAttributeString("cstExtractStart", m_cstExtractStart.ToString());
			xmlWriter.WriteAttributeString("varLength", m_varLength);
			xmlWriter.WriteAttributeString("cstLength", m_cstLength.ToString());
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Only the parameter attributes are read back here; the type and code that ToXML writes
		/// are not read.
		/// </summary>
		public override void Load(XmlNode xmlFunction)
		{
			m_varSubStr = SDBXmlReader.GetString(xmlFunction, "varSubStr");
			m_varExtractStart = SDBXmlReader.GetString(xmlFunction, "varExtractStart");
			m_cstExtractStart = SDBXmlReader.GetInt(xmlFunction, "cstExtractStart");
			m_varLength = SDBXmlReader.GetString(xmlFunction, "varLength");
			m_cstLength = SDBXmlReader.GetInt(xmlFunction, "cstLength");
		}

		public override void InitFrom(SDBFunction from)
		{	
			// The cast comes first, so a function of another type throws InvalidCastException
			// before the base copies anything.
			SDBFunctionSubStr f = ((SDBFunctionSubStr) from);
			base.InitFrom(from);
			m_varSubStr = f.m_varSubStr;
			m_varExtractStart = f.m_varExtractStart;
			m_cstExtractStart = f.m_cstExtractStart;
			m_varLength = f.m_varLength;
			m_cstLength = f.m_cstLength;
		}

		public override String ToString()
		{
			
			return m_name;
		}
        
        protected override bool PrivateBuild()
        {
            return m_valid;
        }

    }

}
