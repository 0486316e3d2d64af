/*
 * Describes one level of a hierarchical data file layout and checks it against the study. Each
 * SDBFileStructureItem holds a name, the 1-based position of its parent item (0 for none), a
 * comma-separated list of record type numbers, a 1-based inclusive column range that GetId uses to
 * cut an identifier from a line, and the name of a filter variable. Check, run once the whole list
 * is in place, turns the parent chain into keys, registers the item with its record types while
 * checking they share one sub-record count, and resolves the filter used by isFiltred.
 * SDBFileStructureItemsList keeps the items in order, cascades transactions to each of them and
 * reads and writes them as XML.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using Sytaria.Utils;

namespace Sytaria.Study
{
	public class SDBFileStructureItem : SDBCollection
	{
		private SDBStudy m_study;
		public SDBStudy study
		{
			get { return m_study; }
		}
		/// <summary>
		/// 1-based position in the study's list, computed on each call; an item that is not in the
		/// list gives 0.
		/// </summary>
		public int level
		{
			get { return m_study.FileStructureItems.IndexOf(this) + 1; }
		}
		private String m_name;
		public String name
		{
			get { return m_name; }
		}
		private int m_parent;
		public int parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}
		private String m_recordTypes;
		public String recordTypes
		{
			get { return m_recordTypes; }
			set { m_recordTypes = value; }
		}
		private int m_from;
		public int from
		{
			get { return m_from; }
			set { m_from = value; }
		}
		private int m_to;
		public int to
		{
			get { return m_to; }
			set { m_to = value; }
		}
		private String m_writeIf;
		public String writeIf
		{
			get { return m_writeIf; }
			set { m_writeIf = value; }
		}
		private ArrayList m_keys = new ArrayList();
		private bool m_read;
		public bool read
		{
			get { return m_read; }
			set { m_read = value; }
		}
		private String m_id;
		public String id
		{
			get { return m_id; }
		}
		private int m_index;
		public int index
		{
			get { return m_index; }
		}
		public ArrayList keys
		{
			get { return m_keys; }
		}
		private SDBFileStructureItem m_parentFS;
		public SDBFileStructureItem parentFS
		{
			get { return m_parentFS; }
		}
		private bool m_terminal;
		public bool terminal
		{
			get { return m_terminal; }
			set { m_terminal = false; }
		}
		private int m_subRecordsNumber;
		public int subRecordsNumber
		{
			get { return m_subRecordsNumber; }
		}
		public SDBFileStructureItem(SDBStudy study)
		{
			m_study = study;
		}
		/// <summary>
		/// Six columns: name, parent, record types, from, to and write-if.
		/// </summary>
		protected override int GetCount()
		{
			return 6;
		}
		/// <summary>
		/// Without levels the parent column is hidden, so display indices above 0 shift up by one:
		/// column 1 reads recordTypes and column 5 falls through to null.
		/// </summary>
		protected override object GetValue(int index)
		{
			if (!m_study.hasLevels && index > 0)
				index++;
			switch (index)
			{
				case 0:
					return m_name;
				case 1:
					return m_parent;
				case 2:
					return m_recordTypes;
				case 3:
					return m_from;
				case 4:
					return m_to;
				case 5:
					return m_writeIf;
				default:
					return null;
			}
		}
		/// <summary>
		/// Uses the same shift as GetValue. A failed cast or conversion is swallowed and leaves the
		/// field unchanged.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			try
			{
				if (!m_study.hasLevels && index > 0)
					index++;

				switch (index)
				{
					case 0:
						m_name = (String)value;
						break;
					case 1:
						m_parent = Convert.ToInt32(value);
						break;
					case 2:
						m_recordTypes = (String)value;
						break;
					case 3:
						m_from = Convert.ToInt32(value);
						break;
					case 4:
						m_to = Convert.ToInt32(value);
						break;
					case 5:
						m_writeIf = (String)value;
						break;
				}
			}
			catch (Exception e)
			{
			}
		}
		private String m_copyName;
		private int m_copyParent;
		private String m_copyRecordTypes;
		private int m_copyFrom;
		private int m_copyTo;
		private String m_copyWriteIf;
		/// <summary>
		/// Snapshots only the editable fields; state computed by Check, such as keys, index and the
		/// filter, is not restored by Rollback.
		/// </summary>
		public override void StartTransaction()
		{
			if (!inTransaction)
			{
				m_copyName = m_name;
				m_copyParent = m_parent;
				m_copyRecordTypes = m_recordTypes;
				m_copyFrom = m_from;
				m_copyTo = m_to;
				m_copyWriteIf = m_writeIf;
				inTransaction = true;
			}
		}
		public override void Rollback()
		{
			if (inTransaction)
			{
				m_name = m_copyName;
				m_parent = m_copyParent;
				m_recordTypes = m_copyRecordTypes;
				m_from = m_copyFrom;
				m_to = m_copyTo;
				m_writeIf = m_copyWriteIf;
				inTransaction = false;
			}
		}
		public override void Commit()
		{
			if (inTransaction)
				inTransaction = false;
		}
		/// <summary>
		/// Writes only the fields that Load reads back; computed state is rebuilt by Check.
		/// </summary>
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("filestructureitem");
			xmlWriter.WriteAttributeString("name", m_name);
			xmlWriter.WriteAttributeString("parent", m_parent.ToString());
			xmlWriter.WriteAttributeString("recordTypes", m_recordTypes);
			xmlWriter.WriteAttributeString("from", m_from.ToString());
			xmlWriter.WriteAttributeString("to", m_to.ToString());
			xmlWriter.WriteAttributeString("writeIf", m_writeIf);
			xmlWriter.WriteEndElement();
		}
		public void Load(XmlNode xmlFileStructureItem)
		{
			m_name = SDBXmlReader.GetString(xmlFileStructureItem, "name");
			m_parent = SDBXmlReader.GetInt(xmlFileStructureItem, "parent");
			m_recordTypes = SDBXmlReader.GetString(xmlFileStructureItem, "recordTypes");
			m_from = SDBXmlReader.GetInt(xmlFileStructureItem, "from");
			m_to = SDBXmlReader.GetInt(xmlFileStructureItem, "to");
			m_writeIf = SDBXmlReader.GetString(xmlFileStructureItem, "writeIf");
		}
		/// <summary>
		/// from and to are 1-based and inclusive: with from 3 and to 5 the id is characters 3 to 5,
		/// Substring(2, 3). A from of 0 or less, or a range past the end of the line, yields null.
		/// The result is also kept in id.
		/// </summary>
		public String GetId(String line)
		{
			try
			{
                if (m_from > 0)
                {
                    m_id = line.Substring(m_from - 1, m_to - m_from + 1);
                }
                else
                {
                    m_id = null;
                }
			}
			catch (Exception e)
			{
				m_id = null;
			}
			return m_id;
		}
		/// <summary>
		/// Needs every item already in the study's list, since its own index and the parent chain
		/// are looked up there. Each run also adds this item to the fileStructureItems of the
		/// record types it matches.
		/// </summary>
		public void Check(SDBStudy study)
		{
			m_index = study.FileStructureItems.IndexOf(this);
			m_terminal = true;
			Stack stack = new Stack();
			int i = m_parent;
			if (i > 0)
			{
				// parent is 1-based, hence the minus one.
				m_parentFS = (SDBFileStructureItem)study.FileStructureItems[i - 1];
				// Walks up the chain, pushing each ancestor; popping then gives the keys root
				// first. Item 3 with parent 2, whose parent is 1 with parent 0, pushes 2 then 1
				// and ends with keys [1, 2].
				while (i > 0)
				{
					SDBFileStructureItem fs = (SDBFileStructureItem)study.FileStructureItems[i - 1];
					stack.Push(fs);
					i = fs.parent;
				}
			}
			else
			{
				m_parentFS = null;
			}
			m_keys.Clear();
			while (stack.Count > 0)
			{
				SDBFileStructureItem fs = (SDBFileStructureItem)stack.Pop();
				m_keys.Add(fs);
			}
			// The first listed record type sets the sub-record count; a later one with a different
			// count is reported as an error naming that entry and this item's 1-based position.
			m_subRecordsNumber = 0;
			if ((m_recordTypes != null) && (m_recordTypes.Length > 0))
			{
				String[] recordTypes = System.Text.RegularExpressions.Regex.Split(m_recordTypes,",");
				int j = 0;
				bool b;
				b = false;
				String originalRecordStr = "";
				foreach (String recordStr in recordTypes)
				{
					b = false;
					originalRecordStr = recordStr;
					try
					{
						int recordType = Convert.ToInt32(recordStr);
						foreach (SDBRecordType rt in study.RecordTypes)
						{
							if (recordType == rt.recordNumber)
							{
								rt.fileStructureItems.Add(this);
								if (rt.subRecordsNumber != m_subRecordsNumber && j != 0)
								{
									m_study.AddError("Study.Errors.InvalidRecordTypeReference", recordStr, (m_index + 1).ToString());
								}
								else if (j == 0)
								{
									m_subRecordsNumber = rt.subRecordsNumber;
								}
								b = true;
								break;
							}
						}
					}
					catch (Exception e)
					{
						// A non-numeric entry is logged rather than reported as a study error, and
						// j still advances, so the next entry is not treated as the first.
						Logger.Error(e.ToString());
					}
					j++;
				}
				// b is reset for each entry, so here it tells only whether the last entry matched
				// a known record type.
				if (!b)
				{
					m_study.AddError("Study.Errors.InvalidRecordTypeReference", originalRecordStr, (m_index + 1).ToString());
				}
			}
			else
			{
				// With no record types listed, the item joins every record type, and these must
				// all share one sub-record count; a mismatch is reported with "0" as the
				// reference.
				bool first_ = true;
				foreach (SDBRecordType rt in study.RecordTypes)
				{
					rt.fileStructureItems.Add(this);
					if (rt.subRecordsNumber != m_subRecordsNumber && ! first_)
					{
						m_study.AddError("Study.Errors.InvalidRecordTypeReference", "0", (m_index + 1).ToString());
					}
					else
					{
						m_subRecordsNumber = rt.subRecordsNumber;
						first_ = false;
					}
				}
			}
			// The filter is kept only if the named variable is found and is of type BASE;
			// otherwise it is cleared.
			if ((m_writeIf != null) && (m_writeIf.Length > 0))
			{
				m_filter = m_study.GetVariable(m_writeIf);
				if ((m_filter != null) && (m_filter.type != EVariableType.BASE))
				{
					m_filter = null;
					return;
				}
			}
			else
			{
				m_filter = null;
			}
		}
		private SDBVariable m_filter;
		/// <summary>
		/// True only when Check resolved a BASE filter and that variable's current value is NA.
		/// </summary>
		public bool isFiltred()
		{
			return (m_filter != null) && (m_filter.NA);
		}
	}
	/// <summary>
	/// Ordered list of file structure items; an item's position here is its level and the number
	/// that other items use as their parent.
	/// </summary>
	public class SDBFileStructureItemsList : IList
	{
		private bool m_inTransaction;
		private SDBStudy m_study;
		private ArrayList m_fileStructureItems = new ArrayList();
		private ArrayList m_copyFileStructureItems = new ArrayList();
		public SDBFileStructureItemsList(SDBStudy study)
		{
			m_study = study;
		}
		/// <summary>
		/// Snapshots the membership and starts a transaction on each item, so Rollback can restore
		/// both the list and every item's fields.
		/// </summary>
		public void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyFileStructureItems.Clear();
				foreach (SDBFileStructureItem item in m_fileStructureItems)
				{
					item.StartTransaction();
					m_copyFileStructureItems.Add(item);
				}
				m_inTransaction = true;
			}
		}
		public void Commit()
		{
			if (m_inTransaction)
			{
				m_copyFileStructureItems.Clear();
				foreach (SDBFileStructureItem item in m_fileStructureItems)
				{
					item.Commit();
				}
				m_inTransaction = false;
			}
		}
		/// <summary>
		/// Restores the items present at StartTransaction in their original order, rolling each one
		/// back; items added since then are dropped.
		/// </summary>
		public void Rollback()
		{
			if (m_inTransaction)
			{
				m_fileStructureItems.Clear();
				foreach (SDBFileStructureItem item in m_copyFileStructureItems)
				{
					item.Rollback();
					m_fileStructureItems.Add(item);
				}
				m_inTransaction = false;
			}
		}
		public void ToXML(System.Xml.XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("filestructure");
			foreach (SDBFileStructureItem item in m_fileStructureItems)
			{
				item.ToXML(xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
		/// <summary>
		/// Appends one item per child node without clearing the list first.
		/// </summary>
		public void Load(System.Xml.XmlNode xmlFileStructure)
		{
			foreach (XmlNode node in xmlFileStructure)
			{
				SDBFileStructureItem item = new SDBFileStructureItem(m_study);
				item.Load(node);
				m_fileStructureItems.Add(item);
			}
		}
		#region IList Members
		public bool IsReadOnly
		{
			get { return false; }
		}
		public object this[int index]
		{
			get
			{
				return m_fileStructureItems[index];
			}
			set
			{
				m_fileStructureItems[index] = value;
			}
		}
		public void RemoveAt(int index)
		{
			m_fileStructureItems.RemoveAt(index);
		}
		public void Insert(int index, object value)
		{
			m_fileStructureItems.Insert(index, value);
		}
		public void Remove(object value)
		{
			m_fileStructureItems.Remove(value);
		}
		public bool Contains(object value)
		{
			return m_fileStructureItems.Contains(value);
		}
		public void Clear()
		{
			m_fileStructureItems.Clear();
		}
		public int IndexOf(object value)
		{
			return m_fileStructureItems.IndexOf(value);
		}
		public int Add(object value)
		{
			return m_fileStructureItems.Add(value);
		}
		#endregion

		#region ICollection Members
		public bool IsFixedSize
		{
			get { return m_fileStructureItems.IsFixedSize; }
		}
		public bool IsSynchronized
		{
			get { return m_fileStructureItems.IsSynchronized; }
		}
		public int Count
		{
			get { return m_fileStructureItems.Count; }
		}
		public void CopyTo(Array array, int index)
		{
			m_fileStructureItems.CopyTo(array, index);
		}
		public object SyncRoot
		{
			get { return m_fileStructureItems.SyncRoot; }
		}
		#endregion
		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_fileStructureItems.GetEnumerator();
		}

		#endregion

	}
}
