using System;

namespace CPLLib
{
	/// <summary>
	/// A token
	/// </summary>
	public class CPLToken
	{
		/// <summary>
		/// Type
		/// </summary>
		private ECPLTokenType m_type;
		/// <summary>
		/// Lower-case property names are what the parser uses throughout.
		/// </summary>
		public ECPLTokenType type
		{ 
			get{return m_type;}
		}
		/// <summary>
		/// Value
		/// </summary>
		private String m_value = "";
		public String value
		{
			get{return m_value;}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">Type of token(required because some tokens are operators, semi, etc</param>
		/// <param name="value">the value</param>
		public CPLToken(ECPLTokenType type, String value)
		{
			m_type = type;
			m_value = value;
		}
	}
}
