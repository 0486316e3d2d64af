using System;
using System.Collections;
using System.Text;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Study
{
	/// <summary>
	/// Link to one external table file, matched on a composite key built from up to several study
	/// variables; the keys are kept as SDBExternalStdKey or SDBExternalCsvKey entries.
	/// </summary>
	public class SDBImportLink : SDBCollection
	{
        public Encoding CurrentEncoding
        {
            get { return m_encoding; }
            set { m_encoding = value; }
        }

        /// <summary>
        /// New links are named "L" followed by one more than the given number, so passing 3 yields
        /// "L4".
        /// </summary>
        public SDBImportLink(SDBStudy study, int lastLinkNumber)
		{
			m_name = "L" + (lastLinkNumber + 1).ToString();
			m_file = "";
			m_externalKeys = new ArrayList();
			m_study = study;
		}

		public SDBImportLink(SDBStudy study)
		{
			m_name = "";
			m_file = "";
			m_externalKeys = new ArrayList();
			m_study = study;
		}

		public virtual bool ToXML(XmlWriter xmlWriter)
		{
			try
			{
				xmlWriter.WriteStartElement("importLink");
				xmlWriter.WriteAttributeString("name", m_name);
				xmlWriter.WriteAttributeString("file", m_file.ToString());
				xmlWriter.WriteAttributeString("used", m_used.ToString());
				if (m_externalKeys.Count > 0)
				{
					for (int i = 0; i < m_externalKeys.Count; i++)
					{
						switch (m_externalKeys[i].GetType().Name)
						{
							case "SDBExternalStdKey":
								SDBExternalStdKey ek = (SDBExternalStdKey)m_externalKeys[i];
								// Keys that are not Full are left out of the XML, so an incomplete
								// key is lost on the next save and load.
								if (!ek.Full()) continue;
								ek.ToXML(xmlWriter);
								break;
							case "SDBExternalCsvKey":
								SDBExternalCsvKey ck = (SDBExternalCsvKey)m_externalKeys[i];
								if (!ck.Full()) continue;
								ck.ToXML(xmlWriter);
								break;
						}
					}
				}
				xmlWriter.WriteEndElement();
				return true;
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBImportLink.cs", "ToXML", 86);
				return false;
			}
		}

		public SDBImportLink(SDBStudy study, XmlNode xmlImportLink)
		{
			m_study = study;
			Load(xmlImportLink);
		}

		protected void Load(XmlNode xmlImportLink)
		{
			// name
			m_name = SDBXmlReader.GetString(xmlImportLink, "name");
			// file
			m_file = SDBXmlReader.GetString(xmlImportLink, "file");
			// used. count number of times this link is used in the study
			m_used = SDBXmlReader.GetInt(xmlImportLink, "used");
			// Child nodes with other names are ignored; only the two key element names are turned
			// into keys.
			foreach (XmlNode node in xmlImportLink.ChildNodes)
			{
				switch (node.Name)
				{
					case "externalStdKey":
						LoadExternalKey(node);
						break;
					case "externalCsvKey":
						LoadExternalCsvKey(node);
						break;
				}
			}
		}

		protected SDBExternalKey LoadExternalKey(XmlNode xmlExternalKey)
		{
			SDBExternalStdKey k = new SDBExternalStdKey();
			k.Load(xmlExternalKey);
			m_externalKeys.Add(k);
			return k;
		}

		protected SDBExternalKey LoadExternalCsvKey(XmlNode xmlExternalKey)
		{
			SDBExternalCsvKey k = new SDBExternalCsvKey();
			k.Load(xmlExternalKey);
			m_externalKeys.Add(k);
			return k;
		}

		/// <summary>
		/// The keys are cloned one by one so that the copy does not share key objects with this
		/// link; the used count, index and record length are not copied.
		/// </summary>
		public SDBImportLink Clone()
		{
			SDBImportLink clone = new SDBImportLink(m_study);
			clone.InitFrom(this);

			// export keys
			for (int i = 0; i < m_externalKeys.Count; i++)
			{
				switch (m_externalKeys[i].GetType().Name)
				{
					case "SDBExternalStdKey":
						SDBExternalStdKey ek = (SDBExternalStdKey)m_externalKeys[i];
						clone.ExternalKeys.Add(ek.Clone());
						break;
					case "SDBExternalCsvKey":
						SDBExternalCsvKey ck = (SDBExternalCsvKey)m_externalKeys[i];
						clone.ExternalKeys.Add(ck.Clone());
						break;
				}
			}

			return clone;
		}

		public void InitFrom(SDBImportLink org)
		{
			// Copy attributes
			m_name = org.m_name;
			m_file = org.m_file;
		}

		public void Build()
		{
			// Find external key variable
			m_dimension = 1;
			m_externalKeysVariables.Clear();
			m_indexHT.Clear();
			foreach (SDBExternalKey k in m_externalKeys)
			{
				if (!m_study.VariableExists(k.Variable)) continue;
				SDBVariable kv = m_study.GetVariable(k.Variable);
				m_externalKeysVariables.Add(kv);
				// update dimension. if variable does not have all occurences, use last occurence
				if (kv.dimension > 1)
				{
					// The dimension takes the largest number of occurrences among the key variables.
					if (m_dimension == 1 || kv.dimension > m_dimension) m_dimension = kv.dimension;
				}
			}
		}

        /// <summary>
        /// Each value is trimmed and followed by the separator, so the values "12" and "A" give
        /// "12ÿAÿ"; the same form must be used when filling the index.
        /// </summary>
        public string GetCompositeKey()
		{
			// Composite key: var1 + ' ' + var2 + ' ' + ... + varN + ' '
			string ck = "";
			foreach (SDBVariable v in m_externalKeysVariables)
			{
				if (!v.NA)
				{
					ck += ((string)v.currentValue[0]).Trim() + SDBImportLink.separator;
				}
				else
				{
					// A single NA key variable makes the whole key null, just like a key that is
					// not in the index.
					return null;
				}
			}
			// Return composite key if exists in import link. null otherwise.
			return m_indexHT.ContainsKey(ck) ? ck : null;
		}

		/// <summary>
		/// Same as the parameterless version, but reads occurrence i of each key variable.
		/// </summary>
		public string GetCompositeKey(int i)
		{
			// Composite key: var1 + ' ' + var2 + ' ' + ... + varN + ' '
			string ck = "";
			foreach (SDBVariable v in m_externalKeysVariables)
			{
				SDBVariable ev = v.GetOccurence(i);
				if (!ev.NA)
				{
					ck += ((string)ev.currentValue[0]).Trim() + SDBImportLink.separator;
				}
				else
				{
					return null;
				}
			}
			// Return composite key if exists in import link. null otherwise.
			return m_indexHT.ContainsKey(ck) ? ck : null;
		}

		/// <summary>
		/// On failure the error is only logged and the table stays null, so Fetch and FetchCsv then
		/// return null.
		/// </summary>
		public void OpenLink()
		{
			m_table = null;
			try {
				m_table = new System.IO.FileStream(m_file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBImportLink.cs", "OpenLink", 236);
			}
		}

		public void CloseLink()
		{
			try
			{
				if (m_table != null)
				{
					m_table.Close();
					m_table = null;
				}
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBImportLink.cs", "CloseLink", 252);
			}
		}

		/// <summary>
		/// Fixed-width read: records are RecordLength bytes long, and from and to are 1-based
		/// inclusive columns. With a record length of 80, pos 2, from 5 and to 7, three bytes are
		/// read starting at offset 164, after the file's byte-order mark if it has one.
		/// </summary>
		public string Fetch(long pos, int from, int to)
		{
			// Ranges that end past the record length return null without reading.
			if (m_table != null && to <= m_recordLength)
			{
				try
				{
					// # Seek it.
					m_table.Seek(m_markLength + pos * m_recordLength + from - 1, System.IO.SeekOrigin.Begin);

					//read the bytes
					byte[] bytes = new byte[to - from + 1];
					m_table.Read(bytes, 0, to - from + 1);

					//convert to string
					Char[] chars = new Char[m_encoding.GetCharCount(bytes, 0, bytes.Length)];
					m_encoding.GetChars(bytes, 0, bytes.Length, chars, 0);
					return new string(chars);
				}
				catch (Exception e)
				{
					Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBImportLink.cs", "Fetch", 271);
				}
			}
			return null;
		}

		/// <summary>
		/// Here pos is a byte offset rather than a record number, and RecordLength bytes are read
		/// from it; the text is cut at the first line break ("\r" or "\n") before the field is taken.
		/// </summary>
		public string FetchCsv(long pos, int field)
		{
			if (m_table != null)
			{
				try
				{
					// # Seek it.
					m_table.Seek(pos, System.IO.SeekOrigin.Begin);

					//read the bytes
					byte[] bytes = new byte[m_recordLength];
					m_table.Read(bytes, 0, m_recordLength);

					//convert to string
					Char[] chars = new Char[m_encoding.GetCharCount(bytes, 0, bytes.Length)];
					m_encoding.GetChars(bytes, 0, bytes.Length, chars, 0);
					string line = new string(chars);

					// keep one line
					int posr = line.IndexOfAny(new char[] { '\r', '\n' });
					if (posr > -1) line = line.Substring(0, posr);

					//split
					return m_study.FieldValue(line, field);
				}
				catch (Exception e)
				{
					Logger.Error(e.ToString(), "C:\\Projects\\Pelvelia\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBImportLink.cs", "FetchCsv", 297);
				}
			}
			return null;
		}

		public string Name
		{
			set { m_name = value; }
			get { return m_name; }
		}

		public string File
		{
			set { m_file = value; }
			get { return m_file; }
		}

		public ArrayList ExternalKeys
		{
			set { m_externalKeys = value; }
			get { return m_externalKeys; }
		}

		public ArrayList ExternalKeysVariables
		{
			get { return m_externalKeysVariables; }
		}

		public int Used
		{
			set { m_used = value; }
			get { return m_used; }
		}

		public bool IsUsed()
		{
			return m_used > 0;
		}

		public Hashtable IndexHT
		{
			set { m_indexHT = value; }
			get { return m_indexHT; }
		}

		public int RecordLength
		{
			set { m_recordLength = value; }
			get { return m_recordLength; }
		}

		public int MarkLength
		{
			set { m_markLength = value; }
			get { return m_markLength; }
		}

		private string m_name;
		private string m_file;
		private ArrayList m_externalKeys = new ArrayList();
		private ArrayList m_externalKeysVariables = new ArrayList();
		private int m_used;
		private Hashtable m_indexHT = new Hashtable();
		private int m_recordLength;
		private int m_markLength;
		private SDBStudy m_study;
		private int m_dimension;
		private System.IO.FileStream m_table;
		private Encoding m_encoding;
        /// <summary>
        /// Appended after every key value, so a value containing this character can produce a key
        /// that collides with another.
        /// </summary>
        public static char separator = 'ÿ';

        #region Class Members

        public int dimension
		{
			get { return m_dimension; }
		}
		#endregion
	}
}
