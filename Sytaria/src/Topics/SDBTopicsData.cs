/*
 * Stores a study's topics in order, each with an integer key and text style. It supports XML load
 * and save, copying, lookup by key and a simple transaction. StartTransaction snapshots the list
 * and starts a transaction on each topic. Rollback restores the list from that snapshot and rolls
 * each topic back, while Commit keeps the current list. Insert gives each new topic a key one
 * above the largest existing key.
 */
using System.Xml;
using Sytaria.Utils;
using System.Collections;
using Sytaria.SDBGraphics;

namespace Sytaria.Topics
{
	public class SDBTopicData : SDBTextWithStyle
	{
		private int m_key;

		public int Key
		{
			get {return m_key;}
			set {m_key = value;}
		}
		
		public SDBTopicData()
		{
		}

		public override bool ToXML(XmlWriter xmlWriter)
		{
			// XmlWriter needs attributes before any child content, so the key is written before
			// the base class writes its part.
			xmlWriter.WriteAttributeString("key",m_key.ToString());
			return base.ToXML(xmlWriter);
		}

		public override void Load(XmlNode xmlData)
		{
			m_key = SDBXmlReader.GetInt(xmlData,"key");
			base.Load(xmlData);
		}

		public override object Clone()
		{
			SDBTopicData clone = new SDBTopicData();
			clone.InitFrom(this);
			// InitFrom copies the text and style; the key is copied separately so the clone is
			// still found by the same GetTopic key.
			clone.m_key = m_key;
			return clone;
		}
	}

	public class SDBTopicsData : SDBCollection
	{
		private ArrayList m_topics = new ArrayList();
		/// <summary>
		/// List order saved by StartTransaction. It holds the same topic objects, not copies.
		/// </summary>
		private ArrayList m_topicsCopy = new ArrayList();

		public SDBTopicsData()
		{
		}

		protected override int GetCount()
		{
			return m_topics.Count;
		}

		protected override object GetValue(int index)
		{
			return m_topics[index];
		}

		protected override void SetValue(int index, object value)
		{
			m_topics[index] = value;
		}

		public override IEnumerator GetEnumerator()
		{
			return m_topics.GetEnumerator();
		}

		public override void StartTransaction()
		{
			// Repeated calls during a transaction are ignored, so only the first one takes the
			// snapshot.
			if (!inTransaction)
			{
				m_topicsCopy.Clear();
				foreach (SDBTopicData topic in m_topics)
				{
					topic.StartTransaction();
					m_topicsCopy.Add(topic);
				}
				inTransaction = true;
			}
		}

		public override void Commit()
		{
			if (inTransaction)
			{
				foreach (SDBTopicData topic in m_topics)
				{
					topic.Commit();
				}
				m_topicsCopy.Clear();
				inTransaction = false;
			}
		}

		public override void Rollback()
		{
			if (inTransaction)
			{
				// Topics added since the snapshot are dropped and removed ones come back, in their
				// old order.
				m_topics.Clear();
				foreach (SDBTopicData topic in m_topicsCopy)
				{
					topic.Rollback();
					m_topics.Add(topic);
				}
				m_topicsCopy.Clear();
				inTransaction = false;
			}
		}
	
		public void Load(XmlNode xmlTopics)
		{
			// Appends to the current list without clearing it; each child node becomes one topic.
			foreach (XmlNode xmlTopic in xmlTopics.ChildNodes)
			{
				SDBTopicData topic = new SDBTopicData();

				topic.Load(xmlTopic);
				m_topics.Add(topic);
			}
		}
	
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("topics");

			foreach (SDBTopicData topic in m_topics)
			{
				xmlWriter.WriteStartElement("topic");

				topic.ToXML(xmlWriter);

				xmlWriter.WriteEndElement();
			}
			
			xmlWriter.WriteEndElement();
		}

		public SDBTopicData Insert(int index)
		{
			SDBTopicData newTopic = new SDBTopicData();

			// Keys start at 1. For example, existing keys 2, 7 and 4 give the new topic key 8, and
			// deleted keys below the maximum are not reused.
			int key = 0;
			foreach (SDBTopicData topic in m_topics)
			{
				if (key < topic.Key)
				{
					key = topic.Key;
				}
			}
			newTopic.Key = key + 1;

			// New topics start aligned to the start of the line.
			newTopic.fontData.stringFormat.Alignment = System.Drawing.StringAlignment.Near;
			m_topics.Insert(index,newTopic);

			return newTopic;
		}

		public override void Remove(object value)
		{
			m_topics.Remove(value);
		}

		public SDBTopicData GetTopic(int key)
		{
			foreach (SDBTopicData topic in m_topics)
			{
				if (key == topic.Key)
				{
					return topic;
				}
			}
			// Null when no topic has the key.
			return null;
		}

		public void InitFrom(SDBTopicsData from)
		{
			m_topics.Clear();

			foreach (SDBTopicData fromTopic in from.m_topics)
			{
				// Each topic is cloned, so the two collections hold different topic objects with
				// the same keys.
				m_topics.Add(fromTopic.Clone());
			}
		}
	}
}
