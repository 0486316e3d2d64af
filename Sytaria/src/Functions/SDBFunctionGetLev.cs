/*
 * Writes the study's NQ value into the variable's first current value and clears NA, either on the
 * variable itself or on one occurrence of it. It takes no arguments, so its XML holds only type
 * and code, Load reads nothing, and build returns m_valid.
 */
using System.Xml;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionGetLev.
	/// </summary>
	public class SDBFunctionGetLev : SDBFunction
	{
		private bool m_valid = true;
		
		public SDBFunctionGetLev(SDBVariable variable, string line) : base(variable)
		{
			m_name = "GetLev";
			m_type = EFunctionType.GETLEV;
		}

		protected override void _Run()
		{
			GetLevel();
		}

		/// <summary>
		/// Targets the occurrence at the given index and does nothing when GetOccurence returns
		/// null; line and shift are not read.
		/// </summary>
		protected override void _Run(int occurence, string line, int shift)
		{
			SDBVariable o = m_variable.GetOccurence(occurence);

			if (o != null)
			{
				o.currentValue[0] = m_variable.study.NQ;
				o.NA = false;
			}
		}

		private void GetLevel()
		{
			m_variable.currentValue[0] = m_variable.study.NQ;
			m_variable.NA = false;
		}

		public override string ToString()
		{
			return m_name + "()";
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short) m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short) m_code).ToString());
			xmlWriter.WriteEndElement();
		}

		public override void Load(XmlNode xmlFunction)
		{
		}

		protected override bool PrivateBuild()
		{
			return m_valid;
		}

	}
}
