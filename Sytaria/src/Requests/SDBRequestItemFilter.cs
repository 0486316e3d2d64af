/*
 * Keeps a set of label numbers and either rejects the listed numbers or rejects every number not
 * listed, depending on the exclude flag. Load reads the flag and the numbers from XML, and ToXML
 * writes them back in the same shape. Check builds the lookup table that IsFiltred reads, so it
 * must run after the list changes. Clone copies the flag, type and list but not the table, so a
 * clone also needs Check first.
 */
using System;
using System.Collections;
using System.Xml;

using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Requests
{
	public class SDBRequestItemFilter
	{
		public bool excludeSelection
		{
			get
			{
				return m_excludeSelection;
			}
			set
			{
				m_excludeSelection = value; 
			}
		}

		public ArrayList labels
		{
			get
			{
				return m_labels;
			}
		}

		private bool m_excludeSelection = true;
		private ArrayList m_labels = new ArrayList();
		private Hashtable m_labelsHT = new Hashtable();
		private EVariableType m_labelsType;

		public SDBRequestItemFilter()
		{
		}

		public void Load(SDBLabels labels, XmlNode xmlFilter)
		{
			m_excludeSelection = Sytaria.Utils.SDBXmlReader.GetBool(xmlFilter, "exclude");
			// With null labels only the exclude flag is read. Otherwise each child node's number
			// is appended to the existing list.
			if (labels != null)
			{
				m_labelsType = labels.type;
				foreach (XmlNode node in xmlFilter.ChildNodes)
				{
					m_labels.Add(Sytaria.Utils.SDBXmlReader.GetInt(node, "number"));
				}
			}
		}

		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("filter");
			xmlWriter.WriteAttributeString("exclude", m_excludeSelection ? "1" : "0");
			foreach (int labelNumber in m_labels)
			{
				xmlWriter.WriteStartElement("label");
				xmlWriter.WriteAttributeString("number", labelNumber.ToString());
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
		}

		public void Check()
		{
			m_labelsHT.Clear();
			foreach (int number in m_labels)
			{
				// Hashtable.Add throws on a key that is already present, so a number listed twice
				// makes Check fail.
				m_labelsHT.Add(number, number);
			}
		}

		public bool IsFiltred(int number)
		{
			// With exclude on and labels {2,5}, 2 is filtered and 3 is not. With exclude off, 3 is
			// filtered and 2 is not.
			return m_excludeSelection && m_labelsHT.Contains(number) || !m_excludeSelection && !m_labelsHT.Contains(number);
		}

		public SDBRequestItemFilter Clone()
		{
			SDBRequestItemFilter clone = new SDBRequestItemFilter();
			clone.m_excludeSelection = this.m_excludeSelection;
			clone.m_labelsType = this.m_labelsType;
			clone.m_labels.AddRange(this.m_labels);
			return clone;
		}
	}
}
