/*
 * Singleton keyword table, built once when the class is first used. Its source is an XML string
 * stored as the "Data" entry of the embedded "CPLLib.Resources.keywords" resource, where each
 * child element gives a key and a numeric code. The static lookups lowercase their argument before
 * searching.
 */
using System;
using System.Xml;
using System.Collections;
using System.Reflection;
using System.Resources;
using Sytaria.Utils;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLKeywords.
	/// </summary>
	public class CPLKeywords
	{
		private Hashtable	m_keywordsHT	= new Hashtable();
		private ArrayList	m_keywords		= new ArrayList();

		private CPLKeywords()
		{ 
			Load();
		}

		/// <summary>
		/// Any failure, including a duplicate key rejected by Hashtable.Add, is logged and stops
		/// the load; only the entries read before it are kept.
		/// </summary>
		private void Load()
		{
			try
			{
				string xml = "";

				ResourceManager rm = new ResourceManager("CPLLib.Resources.keywords", Assembly.GetExecutingAssembly());
				if(rm != null)
				{
					xml = rm.GetString("Data");				
				}
				
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);

				foreach(System.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
				{
					int		code = Convert.ToInt32(node.Attributes["code"].Value);
					string	key = node.Attributes["key"].Value;

					m_keywords.Add(key);
					m_keywordsHT.Add(key, (ECPLKeyword)(short)code);
				}
			}
			catch (Exception anException)
			{
				Logger.Error(anException.ToString());
			}
		}

		private bool _isKeyword(string key)
		{
			// Because the key is lowercased here, any key stored with capitals in the XML can
			// never match.
			return m_keywordsHT.ContainsKey(key.ToLower());
		}

		public static bool IsKeyword(string key)
		{
			return m_instance._isKeyword(key);
		}

		private ECPLKeyword _keyword(string key)
		{
			if(_isKeyword(key.ToLower()))
			{
				return (ECPLKeyword)m_keywordsHT[key.ToLower()];
			}

			return ECPLKeyword.UNKNOWN;
		}

		public static ECPLKeyword Keyword(string key)
		{
			return m_instance._keyword(key);
		}

		private string _ToString(ECPLKeyword code)
		{
			// Looks the name up by load order, so it returns the right text only when each code
			// equals its element's position in the XML.
			return (string)m_instance.m_keywords[(int)code];
		}

		public static string ToString(ECPLKeyword code)
		{
			return m_instance._ToString(code);
		}

		private static CPLKeywords m_instance = new CPLKeywords();
	}
}
