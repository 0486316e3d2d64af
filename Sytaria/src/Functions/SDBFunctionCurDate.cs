/*
 * Holds a CurDate function for a study variable. It takes no parameters, so ToXML writes only the
 * numeric type and code, and subclasses do the computing.
 */
using System.Xml;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionCurDate.
	/// </summary>
	public class SDBFunctionCurDate : SDBFunction
	{
		/// <summary>
		/// Never changed in this class, so PrivateBuild always reports success.
		/// </summary>
		private bool m_valid = true;

		protected string m_line = "";


		public SDBFunctionCurDate(SDBVariable variable, string line)
			: base(variable)
		{
			m_line = line;
			m_name = "CurDate";
			m_type = EFunctionType.CURDATE;		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteEndElement();
		}

		public override string ToString()
		{
			return m_name;
		}

		#region Access
		public string line
		{
			get { return m_line; }
		}
		#endregion

		#region Private and protected stuff
		protected override bool PrivateBuild() { return m_valid; }
		#endregion
	}
}
