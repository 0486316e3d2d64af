/*
 * Describes one record type of the study: a record number, a sub-record count and step, and rules
 * that must all accept a data line for it to match. It can snapshot and restore its fields and
 * rule list in a transaction, copy itself or another record type, and read and write itself as a
 * recordtype XML element. Its collection overrides expose two cells, the record number and the
 * rule description.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Study
{
	/// <summary>
	/// Summary description for SDBRecordType.
	/// </summary>
	public class SDBRecordType : SDBCollection
	{
		private SDBStudy m_study;
		private int m_recordNumber = 1;
		private int m_subRecordsStep;
		private int m_subRecordsNumber;
		private ArrayList m_rules = new ArrayList();
		/// <summary>
		/// Items that SetRead(true) marks as read; this class does not clone, copy or save them.
		/// </summary>
		private ArrayList m_fileStructureItems = new ArrayList();

		private int m_copyRecordNumber;
		private int m_copySubRecordsStep;
		private int m_copySubRecordsNumber;
		private ArrayList m_copyRules = new ArrayList();

		public int recordNumber
		{
			get { return m_recordNumber; }
			set { m_recordNumber = value; }
		}

		public int subRecordsStep
		{
			get { return m_subRecordsStep; }
			set { m_subRecordsStep = value; }
		}

		public int subRecordsNumber
		{
			get { return m_subRecordsNumber; }
			set { m_subRecordsNumber = value; }
		}

		public ArrayList rules
		{
			get { return m_rules; }
		}

		public ArrayList fileStructureItems
		{
			get { return m_fileStructureItems; }
		}

		public SDBRecordTypesList Siblings
		{
			get { return m_study.RecordTypes; }
		}

		private bool m_read = false;
		public bool read
		{
			get { return m_read; }
			set { SetRead(value); }
		}

		public SDBRecordType(SDBStudy study)
		{
			m_study = study; 
		}

		protected override int GetCount()
		{
			return 2;
		}

		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0: return m_recordNumber;
				case 1: return this.ToString();
				default: return null;
			}
		}

		/// <summary>
		/// Cell edits are ignored, so this view cannot change the record number or the rules.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			switch(index)
			{
				case 0: break;
			}
		}

		/// <summary>
		/// Concatenates each rule's text and adds the sub-record message only when the count is
		/// positive; with no rules and no sub-records the result is empty.
		/// </summary>
		public override string ToString()
		{
			string text = "";
			foreach(SDBRecordTypeRule rule in m_rules)
			{
				text += rule.ToString();
			}
			if(m_subRecordsNumber > 0)
			{
				text += " " + SDBMessages.GetMessage("RecordTypeSubRecords", m_subRecordsNumber.ToString(), m_subRecordsStep.ToString());
			}
			return text;
		}

		/// <summary>
		/// The copy holds the same rule objects, and each rule snapshots its own fields. Rollback
		/// can therefore restore both the list membership and each rule's values, and rules added
		/// in the meantime are dropped.
		/// </summary>
		public override void StartTransaction()
		{
			if(!this.inTransaction)
			{
				m_copyRecordNumber = m_recordNumber;
				m_copySubRecordsStep = m_subRecordsStep;
				m_copySubRecordsNumber = m_subRecordsNumber;
				m_copyRules.Clear();
				foreach(SDBRecordTypeRule rule in m_rules)
				{
					rule.StartTransaction();
					m_copyRules.Add(rule);
				}
				this.inTransaction = true;
			}
		}

		public override void Rollback()
		{
			if(this.inTransaction)
			{
				m_recordNumber = m_copyRecordNumber;
				m_subRecordsStep = m_copySubRecordsStep;
				m_subRecordsNumber = m_copySubRecordsNumber;
				m_rules.Clear();
				foreach(SDBRecordTypeRule rule in m_copyRules)
				{
					rule.Rollback();
					m_rules.Add(rule);
				}
				this.inTransaction = false;
			}
		}

		public override void Commit()
		{
			if(this.inTransaction)
			{
				m_copyRules.Clear();
				foreach(SDBRecordTypeRule rule in m_rules)
				{
					rule.Commit();
				}
				this.inTransaction = false;
			}
		}

		/// <summary>
		/// The copy gets its own rule clones and the same study, but not the file structure items
		/// or the read flag.
		/// </summary>
		public SDBRecordType Clone()
		{
			SDBRecordType result = new SDBRecordType(m_study);
			result.recordNumber = this.m_recordNumber;
			result.subRecordsStep = this.m_subRecordsStep;
			result.subRecordsNumber = this.m_subRecordsNumber;
			foreach(SDBRecordTypeRule rule in m_rules)
			{
				result.rules.Add(rule.Clone());
			}
			return result;
		}

		/// <summary>
		/// Updates existing rules in place by position, appends clones of extra source rules and
		/// removes surplus ones. With 3 rules here and 2 in org, the first two take org's values
		/// and the third is removed.
		/// </summary>
		public void InitFrom(SDBRecordType org)
		{
			recordNumber = org.recordNumber;
			subRecordsStep = org.subRecordsStep;
			subRecordsNumber = org.subRecordsNumber;

			int i = 0;
			foreach(SDBRecordTypeRule rule in org.rules)
			{
				if(i < m_rules.Count)
				{
					((SDBRecordTypeRule) m_rules[i]).InitFrom(rule);
				}
				else
				{
					m_rules.Add(rule.Clone());
				}
				++i;
			}
			while(i < m_rules.Count)
			{
				m_rules.RemoveAt(i);
			}
		}


		#region XML Methods
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("recordtype");
			xmlWriter.WriteAttributeString("recordNumber", m_recordNumber.ToString());
			xmlWriter.WriteAttributeString("subRecordsStep", m_subRecordsStep.ToString());
			xmlWriter.WriteAttributeString("subRecordsNumber", m_subRecordsNumber.ToString());
			foreach (SDBRecordTypeRule rule in m_rules)
			{
				rule.ToXML(xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
    
		/// <summary>
		/// Each child node is loaded as a rule and appended, so rules already present are kept.
		/// </summary>
		public void Load(XmlNode xmlRecordTypeRule)
		{
			m_recordNumber = SDBXmlReader.GetInt(xmlRecordTypeRule, "recordNumber");
			m_subRecordsStep = SDBXmlReader.GetInt(xmlRecordTypeRule, "subRecordsStep");
			m_subRecordsNumber = SDBXmlReader.GetInt(xmlRecordTypeRule, "subRecordsNumber");
			foreach(XmlNode xmlRule in xmlRecordTypeRule)
			{
				SDBRecordTypeRule rule = new SDBRecordTypeRule();
				rule.Load(xmlRule);
				m_rules.Add(rule);
			}
		}
		#endregion

		#region business methods

		/// <summary>
		/// A record type with no rules accepts every line.
		/// </summary>
		public bool Check(string line)
		{
			foreach(SDBRecordTypeRule rule in m_rules)
			{
				if(!rule.Check(line))
				{
					return false;
				}
			}
			return true;
		}


		public void SetRead(bool value)
		{
			if(value)
			{
				foreach (SDBFileStructureItem item in m_fileStructureItems)
				{
					item.read=true;
				}
				m_read = true;
			}
			else
			{
				m_read = false;
			}
		}

		#endregion
	}
}
