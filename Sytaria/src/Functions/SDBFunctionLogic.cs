/*
 * Holds a logic function as an ordered list of logic lines, each pairing a variable or constant
 * operand with an operator that joins it to the next line. The constructor reads the texts for
 * and, or, xor and except from an embedded XML resource into m_logicOper, whose positions 0 to 3
 * subclasses use to map an operator to a symbol. PrivateBuild marks the function invalid when an
 * operand is neither a constant nor a known study variable. Parameters sorts operands into used
 * variables and not-found names. ToXML and Load write and read the lines and the valid flag as
 * XML.
 */
using System;
using System.Collections;
using System.Resources;
using System.Text.RegularExpressions;
using System.Xml;

using System.Reflection;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// SDBFunctionLogic.
	/// </summary>
	public class SDBFunctionLogic : SDBFunction
	{
		/// <summary>
		/// Left unset here; the subclasses create the Postfix evaluator in their constructors.
		/// </summary>
		protected Postfix m_postfix;
		protected ArrayList m_logicLines = new ArrayList();
		/// <summary>
		/// Operator texts in the fixed order and, or, xor, except; an operator's index here selects
		/// the symbol the subclasses emit in _Run.
		/// </summary>
		protected ArrayList m_logicOper = new ArrayList();
		protected string m_line = "";
		private bool m_valid = true;

		public SDBFunctionLogic(SDBVariable variable, string line) : base(variable)
		{
			m_line = line;
			m_name = "Logic";
			m_type = EFunctionType.LOGIC;

			String data = null;
			ResourceManager rm = new ResourceManager("Sytaria.Resources.logicOperators", Assembly.GetExecutingAssembly());
			if (rm != null)
			{
				data = rm.GetString("Data");
			}
			XmlDocument operators = new XmlDocument();
			// LoadXml throws if the resource text is missing or not XML, and a missing element
			// makes .Value throw below, so construction fails instead of leaving the operator list
			// short.
			operators.LoadXml(data);
			m_logicOper.Add(operators.SelectSingleNode("//and/text()").Value);
			m_logicOper.Add(operators.SelectSingleNode("//or/text()").Value);
			m_logicOper.Add(operators.SelectSingleNode("//xor/text()").Value);
			m_logicOper.Add(operators.SelectSingleNode("//except/text()").Value);
		}

		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			for (int i=0; i<LogicLines.Count; i++)
			{
				string varOrConst = SDBFunction.VarNameWithoutTitle(((SDBLogicLine)LogicLines[i]).VarOrConst);
				SDBVariable current = m_variable.study.GetVariable(varOrConst);
				if (current != null)
				{
					if (!used.Contains(current.name))
						used.Add(current.name, current);
				}
				else
				{
					// A name that is not a variable counts as missing unless it is a quoted word
					// such as "abc" or a number such as -3 or 2.5.
					if (!Regex.IsMatch(varOrConst, @"^\""([\w])+\""$") && !Regex.IsMatch(varOrConst, @"^-?\d+(\.\d+)?$"))
						AddNotFound(notFound, varOrConst);
				}
			}
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("valid", ((m_valid) ? "1" : "0"));

			xmlWriter.WriteStartElement("logicLines");
			for (int i=0; i<m_logicLines.Count; i++)
			{
				// Stops at the first line that fails to write, so any later lines are left out of
				// the output.
				if (!((SDBLogicLine)m_logicLines[i]).ToXML(xmlWriter))
					break;
			}
			xmlWriter.WriteEndElement();

			xmlWriter.WriteEndElement();
		}

		protected ArrayList LoadLogicLines(XmlNode xmlLogicLines)
		{
			ArrayList lines = new ArrayList();
			foreach (XmlNode xmlLogicLine in xmlLogicLines.ChildNodes)
			{
				SDBLogicLine line = new SDBLogicLine(xmlLogicLine);
				lines.Add(line);
			}
			return lines;
		}

		protected override bool PrivateBuild()
		{
			foreach (SDBLogicLine logicLine in LogicLines)
			{
				// An operand that starts with a digit, a quoted word or a signed decimal number is
				// taken as a constant. At the first operand
				// that is neither a constant nor a variable, the function is marked invalid.
				string varOrConst = SDBFunction.VarNameWithoutTitle(logicLine.VarOrConst);
				// The digit test looks at the raw operand, before its title is stripped.
				if (!IsNumber(logicLine.VarOrConst[0]) && !Regex.IsMatch(varOrConst, @"^\""([\w])+\""$") && !Regex.IsMatch(varOrConst, @"^-?\d+(\.\d+)?$") && m_variable.study.GetVariable(varOrConst) == null)
				{
					m_valid = false;
					break;
				}
			}
			return m_valid;
		}

		public override string ToString()
		{
			return m_name;
		}

		public override void Load(XmlNode xmlLogic)
		{
			// Only the flag and the lines are read; the name, type and operator list come from the
			// constructor.
			m_valid = SDBXmlReader.GetBool(xmlLogic, "valid");
			m_logicLines = LoadLogicLines(xmlLogic["logicLines"]);
		}

		public override void InitFrom(SDBFunction from)
		{
			SDBFunctionLogic logic = (SDBFunctionLogic)from;
			base.InitFrom(from);
			// The source's ArrayList is shared rather than copied, so a change made to the lines
			// through either function shows in both.
			m_logicLines = logic.m_logicLines;
		}

		public string line
		{
			get { return m_line; }
		}


		public ArrayList LogicLines
		{
			get { return m_logicLines; }
			set { m_logicLines = value; }
		}

		public bool Valid
		{
			get { return m_valid; }
			set { m_valid = value; }
		}


	}
}
