/*
 * Holds the study's record types as an IList over an ArrayList, coordinates transactions across
 * them, saves and loads them as a recordtypes XML element, and checks user-entered lists of record
 * numbers against them. A transaction snapshots list membership and starts a transaction in each
 * record type. Rollback restores the old membership and rolls each snapshotted record type back,
 * while Commit commits the current ones.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Study
{
	/// <summary>
	/// Summary description for SDBRecordTypesList.
	/// </summary>
	public class SDBRecordTypesList : IList
	{
		private ArrayList m_recordTypes = new ArrayList();
		/// <summary>
		/// Snapshot of list membership, holding the same record type objects, filled only while a
		/// transaction is open.
		/// </summary>
		private ArrayList m_copyRecordTypes = new ArrayList();
		private bool m_inTransaction;
		private SDBStudy m_study;

		public SDBRecordTypesList(SDBStudy study)
		{
			m_study = study;
		}		
		
		public void StartTransaction()
		{
			if(!m_inTransaction)
			{
				m_copyRecordTypes.Clear();
				foreach(SDBRecordType recordType in m_recordTypes)
				{
					recordType.StartTransaction();
					m_copyRecordTypes.Add(recordType);
				}
				m_inTransaction = true;
			}
		}

		public void Commit()
		{
			if(m_inTransaction)
			{
				m_copyRecordTypes.Clear();
				foreach(SDBRecordType recordType in m_recordTypes)
				{
					recordType.Commit();
				}
				m_inTransaction = false;
			}		
		}

		public void Rollback()
		{
			if(m_inTransaction)
			{
				m_recordTypes.Clear();
				foreach(SDBRecordType recordType in m_copyRecordTypes)
				{
					recordType.Rollback();
					m_recordTypes.Add(recordType);
				}
				m_inTransaction = false;
			}		
		}

		#region XML Methods
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("recordtypes");
			foreach(SDBRecordType recordType in m_recordTypes)
			{
				recordType.ToXML(xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
    
		/// <summary>
		/// Appends one record type per child node without clearing the list first.
		/// </summary>
		public void Load(XmlNode xmlRecordTypes)
		{
			foreach(XmlNode xmlRecordType in xmlRecordTypes)
			{
				SDBRecordType recordType = new SDBRecordType(m_study);
				recordType.Load(xmlRecordType);
				m_recordTypes.Add(recordType);
			}
		}
		#endregion

		/// <summary>
		/// Accepts null or empty text. Otherwise the text must be numbers of up to 5 digits
		/// separated by single commas, each must equal the recordNumber of some record type here,
		/// and none may repeat. With record types 1 and 3, "1,3" passes, "1,2" fails as a
		/// non-member and "1,1" as a duplicate; each failure shows its own error message and
		/// returns false.
		/// </summary>
		public bool Check(string text)
		{
			if(text == null || text == "")
			{
				return true; // not an error : empty is OK
			}
			Regex re = new Regex(@"^(\d{1,5})?(,?(\d{1,5}))*$");
			if(!re.IsMatch(text))
			{
				SDBMessages.DisplayError(text, "FunctionInput.Errors.RecordTypesFormat");
				return false;
			}
			// A leading comma passes the pattern but yields an empty item, which fails conversion,
			// is logged and is reported as a non-member.
			string[] recordNumbers = Regex.Split(text, ",");
			bool result = true;
			bool memberOk = false;
			foreach(string recordNumber in recordNumbers)
			{
				try
				{
					int j = Convert.ToInt32(recordNumber);
					foreach(SDBRecordType recordType in m_recordTypes)
					{
						if(j == recordType.recordNumber)
						{
							memberOk = true;
						}
					}
					result &= memberOk;
					memberOk = false;
				}
				catch(Exception e)
				{
					Logger.Error(e.ToString());
					result = false;
				}
			}		
			if(!result)
			{
				SDBMessages.DisplayError(text, "FunctionInput.Errors.RecordTypesMember");
				return false;
			}
			// Duplicates are found by comparing the items as text.
			for(int i=0; i<recordNumbers.Length; i++)
			{
				string rn1 = recordNumbers[i];
				for(int j=0; j<recordNumbers.Length; j++)
				{
					if(j != i)
					{
						string rn2 = recordNumbers[j];
						if(rn1 == rn2)
						{
							SDBMessages.DisplayError(text, "FunctionInput.Errors.RecordTypesDouble");
							return false;
						}
					}
				}
			}
			return true;
		}

		#region IList Membres

		public bool IsReadOnly
		{
			get
			{
				return m_recordTypes.IsReadOnly;
			}
		}

		public object this[int index]
		{
			get
			{
				return m_recordTypes[index];
			}
			set
			{
				m_recordTypes[index] = value;
			}
		}

		public void RemoveAt(int index)
		{
		}

		public void Insert(int index, object value)
		{
			m_recordTypes.Insert(index, value);
		}

		public void Remove(object value)
		{
			m_recordTypes.Remove(value);
		}

		public bool Contains(object value)
		{
			return m_recordTypes.Contains(value);
		}

		public void Clear()
		{
		}

		public int IndexOf(object value)
		{
			return m_recordTypes.IndexOf(value);
		}

		public int Add(object value)
		{
			return m_recordTypes.Add(value);
		}

		public bool IsFixedSize
		{
			get
			{
				return m_recordTypes.IsFixedSize;
			}
		}
		#endregion

		#region ICollection Membres

		public bool IsSynchronized
		{
			get
			{
				return m_recordTypes.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return m_recordTypes.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
		}

		public object SyncRoot
		{
			get
			{
				return m_recordTypes.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Membres

		public IEnumerator GetEnumerator()
		{
			return m_recordTypes.GetEnumerator();
		}

		#endregion
	}
}
