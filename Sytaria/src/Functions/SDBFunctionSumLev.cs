/*
 * Base of the SumLev functions, which accumulate the values of one named variable into this
 * variable. The subclasses add to the current value in _Run, so Reset supplies the starting empty
 * list or zero. PrivateBuild succeeds only when the named variable exists, and then copies its
 * level. Parameters, ToXML, Load and InitFrom all handle the single name kept in m_var.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using Sytaria.Study;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	public class SDBFunctionSumLev : SDBFunction
	{
		protected string m_var = null;
		protected string m_line = "";

		public SDBFunctionSumLev(SDBVariable variable, string line) : base(variable)
		{
			this.m_line = line;
			this.m_name = "SumLev";
			this.m_type = EFunctionType.SUMLEV;
		}

		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			// An unknown name goes to notFound. The Contains check avoids a duplicate-key
			// exception from Hashtable.Add.
			string name = VarNameWithoutTitle(Var);
			SDBVariable var = m_variable.study.GetVariable(name);
			if(null == var)
				AddNotFound(notFound, name);
			else
			{
				if(false == used.Contains(var.name))
					used.Add(var.name, var);
			}
		}

		#region Properties

		public string line
		{
			get{return m_line;}
		}

		public string Var
		{
			get{return m_var;}
			set{m_var = value;}
		}

		#endregion

		protected override bool PrivateBuild()
		{			
			SDBVariable sVariable = m_variable.study.GetVariable(VarNameWithoutTitle(m_var));
			if (null != sVariable)
			{
				m_level = sVariable.level;			
				return true;
			}
			else return false;
		}
		
		public override void Reset()
		{
			// With more than one dimension, each occurrence is reset instead of the variable
			// itself.
			if (1 < m_variable.dimension)
			{			
				foreach (SDBOccurence occur in m_variable.occurences)
				{
					occur.NA = false;
					if (EVariableType.MULTIPLE == occur.type)
						occur.currentValue.Clear();
					else if (EVariableType.NUMERIC == m_variable.type)
					{
						// A numeric result starts as a double 0.0 and other types start as an int
						// 0. SumLevNumeric tests for an Int32 before unboxing as double, so either
						// form starts its sum at zero.
						occur.currentValue[0] = 0.0;
					}
					else {
						occur.currentValue[0] = 0;
					}
				}
			}
			else
			{
				m_variable.NA = false;
				if (EVariableType.MULTIPLE == m_variable.type)
					m_variable.currentValue.Clear();
				else if (EVariableType.NUMERIC == m_variable.type)
				{ 
					m_variable.currentValue[0] = 0.0;
				}
				else 
				{
					m_variable.currentValue[0] = 0;
				}
			}
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", Convert.ToInt16(m_type).ToString());
			xmlWriter.WriteAttributeString("code", Convert.ToInt16(m_code).ToString());
			xmlWriter.WriteAttributeString("var", m_var);
			xmlWriter.WriteEndElement();
		}

		public override void Load(XmlNode xmlFunction)
		{
			m_var = SDBXmlReader.GetString(xmlFunction, "var");
		}

		public override String ToString()
		{
			// Gives for example "SumLev(X)", or the bare name when the variable part is null.
			string varName = VarNameWithoutTitleOccurOK(m_var);
			return m_name + (null!=varName ? "("+ varName +")" : "");
		}

		public override void InitFrom(SDBFunction from)
		{	
			SDBFunctionSumLev f = ((SDBFunctionSumLev) from);
			base.InitFrom(from);
			m_var = f.m_var;
		}
	}
}
