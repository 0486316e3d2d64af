using System;
using System.Collections;

using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	// Base class for chain functions

	public class SDBFunctionChain : SDBFunction 
	{
		/// <summary>
		/// Entries are variable names, possibly with a "&lt;n&gt;" occurrence marker, kept in chain
		/// order.
		/// </summary>
		protected ArrayList m_varsChain = new ArrayList();
		protected bool	 m_updateTitles = true;
		protected string m_line = "";

		// constructor  : 1st parameter = function variable, 2nd parameter = line 

		public SDBFunctionChain(SDBVariable variable, string line) : base(variable)
		{

            m_line = line;
            m_name = "Chain";
            m_type = EFunctionType.CHAIN;
		}

        //populates parameters since they may change dynamically
        public override void Parameters(Hashtable used, Hashtable notFound)
        {
            // add the variables used for the chaining
            foreach(string strVarName in VarsChain)
            {
                SDBVariable varc = m_variable.study.GetVariable(strVarName);
                if (varc != null)
                {
                    // The check is needed because Hashtable.Add throws on a duplicate key, and the
                    // same variable can appear several times in a chain.
                    if (!used.Contains(varc.name))
                    {
                        used.Add(varc.name, varc);
                    }
                }
                else //variable does not exist
                {
                    // A missing name is reported rather than raising an error.
                    AddNotFound(notFound, strVarName);
                }
            }
        }

		// dump the structure of the function into an XML file
		
		public override void ToXML(System.Xml.XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("updateTitles", m_updateTitles?"1":"0");
			xmlWriter.WriteStartElement("varsChain");
			foreach (string strVar in m_varsChain)
			{
				xmlWriter.WriteStartElement("concat");
				xmlWriter.WriteAttributeString("var", strVar);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
		}
		///<summary>
		/// Load the content of the function from an XML Function node
		/// given as a parameter.
		/// </summary>
		public override void Load(System.Xml.XmlNode xmlFunction)
		{
			m_updateTitles = SDBXmlReader.GetBool(xmlFunction, "updateTitles");
			// The load keeps the XML child order, which is the join order.
			m_varsChain = LoadVarsChain(xmlFunction["varsChain"]);
		}
		///<summary>
		/// Load the list of variables to chain
		/// </summary>

		protected ArrayList LoadVarsChain(System.Xml.XmlNode xmlVarsChain)
		{
			ArrayList varsChain = new ArrayList();
			
			foreach (System.Xml.XmlNode xmlVarChain in xmlVarsChain.ChildNodes)
			{
				varsChain.Add(SDBXmlReader.GetString(xmlVarChain, "var"));
			}
			
			return varsChain;
		}

		//string representation for easy printing

		public override string ToString()
		{
			return m_name;
		}

		// check if the function can be built..just do error checking 

        protected override bool PrivateBuild()
        { 
			// The build fails if the chain is empty or if any name no longer resolves.
			if (m_varsChain.Count > 0)
			{
				foreach (string strVarName in m_varsChain)
				{
					if (null == m_variable.study.GetVariable(strVarName))
					{
                        return false;
					}
				}
			}
			else
			{
                return false;
			}
            return true;
		}

		public override void InitFrom(SDBFunction from)
		{
			SDBFunctionChain from2 = (SDBFunctionChain)from;

			base.InitFrom(from);
			// Both functions then share the same list instance.
			m_varsChain = from2.m_varsChain;
			m_updateTitles = from2.m_updateTitles;
		}
		
		public string line
		{
			get {return m_line; }
		}

		// variables which are chained
		public ArrayList VarsChain
		{
			get {return m_varsChain; }
			set { m_varsChain = value; } 
		}
		// update the titles of the chained variables ?
		public bool UpdateTitles 
		{
			get { return m_updateTitles; }
			set { m_updateTitles = value; }
		}
	}

	public class SDBFunctionChainText : SDBFunctionChain
	{
		public SDBFunctionChainText(SDBVariable variable, string line) : base (variable, line)
		{
			m_code = EFunctionCode.TEXT;
		}

		/*
		 * this method is used to get the text value of the textVariable given in 
		 * parameter. If the variable is not available, returns "".
		 */

		private static string GetTextValue(SDBVariable textVariable)
		{
			// NA values add nothing to the join.
			if (!textVariable.NA)
				return (string)textVariable.currentValue[0];
			return "";
		}
		/*
		 * this method is used to execute the text chain : set the function variable to 
		 * the text of all chained variables.
		 */
		protected override void _Run()
		{
			string strValue="";
			SDBVariable var;

			// With an empty chain, the current value and NA flag are left unchanged.
			if (m_varsChain.Count > 0) 
			{	
				foreach (string strVarName in m_varsChain)
				{
					var = m_variable.study.GetVariable(strVarName);
					// A plain variable or a named occurrence adds its own value. A whole repeated
					// variable adds all its occurrences in order; for example, "a", "b" and "c"
					// give "abc".
					if ((var.dimension == 1) || (SDBFunction.VarNameWithoutTitleOccurOK(strVarName).IndexOf("<")>-1))
						{
							strValue += GetTextValue(var);
						}
					else
					{
						for (int j = 0; j < var.dimension; j++)
						{
							strValue += GetTextValue((SDBVariable)var.occurences[j]);
						}
					}
				}
						m_variable.currentValue[0] = strValue;
						// The result is NA when every part was NA or empty.
						m_variable.NA = (strValue.Length <= 0);
			}
		}

	}

// end of class
}
