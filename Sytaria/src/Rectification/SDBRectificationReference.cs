/*
 * Holds a weight table for one or two variables, V1 and V2, each chosen with an occurrence index,
 * where -1 means no occurrence. Weights live in a hash table keyed by "line-column" strings.
 * SetV1Indexes and SetV2Indexes bind the variables and build the tables that map label codes to
 * positions, which GetIndex needs before it can turn the variables' current values into a flat
 * cell index. StartTransaction, Commit and Rollback take and restore a snapshot of the weights and
 * of customNA. SDBRectificationReferenceLine exposes one line of the table as an indexed
 * collection.
 */
using System;
using System.Collections;
using Sytaria.Study;
using System.Xml;
using Sytaria.Utils;
namespace Sytaria.Rectification
{
	public class SDBRectificationReference : Utils.SDBCollection
	{
		private string m_V1 = "";
		private int m_occurence1 = -1;
		private string m_V2 = "";
		private int m_occurence2 = -1;
		/// <summary>
		/// Keys come from the GetValue and SetValue format, such as "3-12"; values are boxed
		/// doubles.
		/// </summary>
		private Hashtable m_valuesHT = new Hashtable();
		private ArrayList m_V1Labels;
		private ArrayList m_V2Labels;
		private double[] m_VO;
		private double[] m_VOI;
		private double[] m_VR;
		private double[] m_VI;
		private double[] m_R;
		private SDBVariable m_vV1;
		private SDBVariable m_vV2;
		/// <summary>
		/// Each maps an integer label code to its zero-based position in the matching label list;
		/// the maps are built by SetIndexes.
		/// </summary>
		private Hashtable m_simpleLabels1HT;
		private Hashtable m_simpleLabels2HT;
		private bool m_customNA = true;
		private bool m_copyCustomNA;

		/// <summary>
		/// Snapshot of m_valuesHT taken by StartTransaction; m_copyCustomNA holds the matching
		/// customNA.
		/// </summary>
		private Hashtable m_copyValuesHT = new Hashtable();

		public int dimension
		{
			get
			{
				// The reference is two-dimensional only when V2 is a non-empty name.
				if(m_V2 != null && m_V2.Length > 0)
				{
					return 2;
				}
				else
				{
					return 1;
				}
			}
		}

		public string V1
		{
			get
			{
				return m_V1;
			}
			set
			{
				m_V1 = value;
			}
		}

		public int occurence1
		{
			get
			{
				return m_occurence1;
			}
			set
			{
				m_occurence1 = value;
			}
		}

		public string V2
		{
			get
			{
				return m_V2;
			}
			set
			{
				m_V2 = value;
			}
		}

		public int occurence2
		{
			get
			{
				return m_occurence2;
			}
			set
			{
				m_occurence2 = value;
			}
		}

		public Hashtable valuesHT
		{
			get
			{
				return m_valuesHT;
			}
		}

		public double[] VO
		{
			get
			{
				return m_VO;
			}
			set
			{
				m_VO = value;
			}
		}

		public double[] VR
		{
			get
			{
				return m_VR;
			}
			set
			{
				m_VR = value;
			}
		}

		public double[] VI
		{
			get
			{
				return m_VI;
			}
			set
			{
				m_VI = value;
			}
		}

		public double[] R
		{
			get
			{
				return m_R;
			}
			set
			{
				m_R = value;
			}
		}

		public bool customNA
		{
			get
			{
				return m_customNA;
			}
			set
			{
				m_customNA = value;
			}
		}

		public ArrayList V1Labels
		{
			get
			{
				return m_V1Labels;
			}
			set
			{
				m_V1Labels = value;
			}
		}

		public ArrayList V2Labels
		{
			get
			{
				return m_V2Labels;
			}
			set
			{
				m_V2Labels = value;
			}
		}

		public double[] VOI
		{
			get { return m_VOI; }
			set { m_VOI = value; }
		}

		public SDBRectificationReference() : base()
		{
		}

		public SDBRectificationReference (string v1, int occurence1, string v2, int occurence2)
		{
			m_V1 = v1;
			m_occurence1 = occurence1;
			m_V2 = v2;
			m_occurence2 = occurence2;
		}

		public override string ToString()
		{
			string repr = m_V1;
			// Occurrences are stored zero-based but shown one-based: V1 "A", occurrence 0, V2 "B",
			// occurrence -1 gives "A<1> - B".
			if (m_occurence1 >= 0)
			{
				repr += "<" + (m_occurence1 + 1) + ">";
			}

			if (m_V2.Length > 0)
			{
				repr += " - " + m_V2;
				if (m_occurence2 >= 0)
				{
					repr += "<" + (m_occurence2 + 1) + ">";
				}
			}
			return repr;
		}

		public string GetV1Label(int index)
		{
			// Returns "" for a null label list or an out-of-range index.
			if(m_V1Labels != null && index >= 0 && index < m_V1Labels.Count)
			{
				return ((SDBLabel) m_V1Labels[index]).label;
			}
			return "";
		}

		public string GetV2Label(int index)
		{
			if(m_V2Labels != null && index >= 0 && index < m_V2Labels.Count)
			{
				return ((SDBLabel) m_V2Labels[index]).label;
			}
			return "";
		}


		public double GetValue(int line, int column)
		{
			string key = String.Format("{0:d}-{1:d}", line, column);
			if(m_valuesHT.ContainsKey(key))
			{
				return (double)m_valuesHT[key];
			}
			return 0;
		}

		public void SetValue(int line, int column, double value)
		{
			string key = String.Format("{0:d}-{1:d}", line, column);
			if(m_valuesHT.ContainsKey(key))
			{
				m_valuesHT[key] = value;
			}
			else
			{
				m_valuesHT.Add(key,value);
			}
		}

		public int GetIndex()
		{
			int line = 0;
			// Uses the line mapped from V1's current value, truncated to int, when the variable is
			// bound, not NA and its code is known. Otherwise it falls back to the int.MinValue
			// entry. That entry must be in the table, or unboxing the missing value throws; the
			// table itself exists only if SetV1Indexes ran with hash true.
			if(m_vV1 != null && m_vV1.NA == false && m_simpleLabels1HT.ContainsKey((int)m_vV1.currentValue[0]))
			{
				line = (int)m_simpleLabels1HT[(int)m_vV1.currentValue[0]];
			}
			else
			{
				line = (int)m_simpleLabels1HT[int.MinValue];
			}

			int col = 0;
			if(m_vV2 != null && m_vV2.NA == false && m_simpleLabels2HT.ContainsKey((int)m_vV2.currentValue[0]))
			{
				col = (int)m_simpleLabels2HT[(int)m_vV2.currentValue[0]];
			}
			else
			{
				col = (int)m_simpleLabels2HT[int.MinValue];
			}
			return line * m_V2Labels.Count + col;
		}

		public override void StartTransaction()
		{
			// A second StartTransaction while one is open changes nothing. The snapshot holds
			// boxed doubles, and SetValue replaces entries rather than changing them, so later
			// edits do not reach the copy.
			if(!inTransaction)
			{
				m_copyValuesHT.Clear();
				foreach(string key in m_valuesHT.Keys)
				{
					m_copyValuesHT.Add(key, m_valuesHT[key]);
				}
				m_copyCustomNA = m_customNA;
				inTransaction = true;
			}
		}

		public override void Commit()
		{
			if(inTransaction)
			{
				// Committing only drops the snapshot; the current weights stay as they are.
				m_copyValuesHT.Clear();
				inTransaction = false;
			}
		}

		public override void Rollback()
		{
			if(inTransaction)
			{
				// Only the weights and customNA are restored; names, occurrences, labels and bound
				// variables keep their current values.
				m_valuesHT.Clear();
				foreach(string key in m_copyValuesHT.Keys)
				{
					m_valuesHT.Add(key, m_copyValuesHT[key]);
				}
				m_customNA = m_copyCustomNA;
				inTransaction = false;
			}
		}

		public void Reset()
		{
			// Throws away edits made since the snapshot and opens a new transaction; when no
			// transaction is open, Rollback does nothing and the current state becomes the
			// snapshot.
			Rollback();
			StartTransaction();
		}

		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("reference");
			xmlWriter.WriteAttributeString("V1", m_V1);
			xmlWriter.WriteAttributeString("O1", m_occurence1.ToString());
			xmlWriter.WriteAttributeString("V2", m_V2);
			xmlWriter.WriteAttributeString("O2", m_occurence2.ToString());
			xmlWriter.WriteAttributeString("customNA", m_customNA ? "1" : "0");

			foreach(string key in m_valuesHT.Keys)
			{
				xmlWriter.WriteStartElement("weight");
				xmlWriter.WriteAttributeString("key", key);
				// Five decimals, with any comma turned into a point, so a culture that uses a
				// decimal comma still writes "0.12346" for 0.123456.
				xmlWriter.WriteAttributeString("value", ((double)m_valuesHT[key]).ToString("0.00000").Replace(',','.'));
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
		}

		public void Load(XmlNode xmlReference)
		{
			m_V1 = SDBXmlReader.GetString(xmlReference, "V1");
			m_occurence1 = SDBXmlReader.GetInt(xmlReference, "O1");
			m_V2 = SDBXmlReader.GetString(xmlReference, "V2");
			m_occurence2 = SDBXmlReader.GetInt(xmlReference, "O2");
			m_customNA = SDBXmlReader.GetBool(xmlReference, "customNA");


			// Every child node is read as a weight; Hashtable.Add throws on a key that is already
			// present, so Load expects an empty table and unique keys.
			foreach(XmlNode child in xmlReference.ChildNodes)
			{
				string key = SDBXmlReader.GetString(child, "key");
				double value = SDBXmlReader.GetDouble(child, "value");
				m_valuesHT.Add(key, value);
			}
		}

		public SDBRectificationReference Clone()
		{
			// The copy takes names, occurrences, weights and customNA, but not labels, bound
			// variables or code maps, so the Set…Indexes methods must run again on it before
			// GetIndex.
			SDBRectificationReference clone = new SDBRectificationReference(m_V1, m_occurence1, m_V2, m_occurence2);
			foreach(string key in m_valuesHT.Keys)
			{
				clone.valuesHT.Add(key, m_valuesHT[key]);
			}
			clone.customNA = m_customNA;
			return clone;
		}

		private void SetIndexes(ArrayList simpleLabels, Hashtable simpleLabelsHT)
		{
			int i = 0;
			foreach(SDBLabel label in simpleLabels)
			{
				// When a code repeats, the first position wins: codes 5, 7, 5 give {5→0, 7→1}, and
				// i keeps counting so positions still match the list index.
				int value = Convert.ToInt32(label.values);
				if(!simpleLabelsHT.ContainsKey(value))
				{
					simpleLabelsHT.Add(value, i);
				}
				i++;
			}
		}

		public void SetV1Indexes(SDBVariable v1, ArrayList simpleLabels, bool hash)
		{
			if(v1 != null)
			{
				// The reference binds the variable returned by GetOccurence for m_occurence1, not
				// v1 itself.
				m_vV1 = v1.GetOccurence(m_occurence1);
			}
			else
			{
				m_vV1 = v1;
			}
			m_V1Labels = simpleLabels;
			// With hash false the label list is replaced, but the previous code map stays in
			// place.
			if(hash)
			{
				m_simpleLabels1HT = new Hashtable();
				SetIndexes(simpleLabels, m_simpleLabels1HT);
			}
		}

		public void SetV2Indexes(SDBVariable v2, ArrayList simpleLabels, bool hash)
		{
			if(v2 != null)
			{
				m_vV2 = v2.GetOccurence(m_occurence2);
			}
			else
			{
				m_vV2 = v2;
			}
			m_V2Labels = simpleLabels;
			if(hash)
			{
				m_simpleLabels2HT = new Hashtable();
				SetIndexes(simpleLabels, m_simpleLabels2HT);
			}
		}

		public string GetTitle()
		{
			// Requires a bound V1; the second title line is added only when a V2 variable is
			// bound.
			string title = string.Format("{0} {1} {2}", m_vV1.name, m_vV1.typeAsString, m_vV1.title);
			if(m_vV2 != null)
			{
				title += "\n" + string.Format("{0} {1} {2}", m_vV2.name, m_vV2.typeAsString, m_vV2.title);
			}
			return title;
		}
	}

	/// <summary>
	/// A view of one line of a reference, holding no values of its own. Reads and writes go
	/// straight to the reference's weight table, so they fall under its transaction snapshot, and
	/// SetValue expects a boxed double.
	/// </summary>
	public class SDBRectificationReferenceLine : SDBCollection
	{
		private SDBRectificationReference m_reference;
		private int m_line;

		public SDBRectificationReference reference
		{
			get
			{
				return m_reference;
			}
		}

		public SDBRectificationReferenceLine(SDBRectificationReference reference, int line)
		{
			m_reference = reference;
			m_line = line;
		}

		protected override object GetValue(int index)
		{
			return m_reference.GetValue(m_line, index);
		}

		protected override void SetValue(int index, object value)
		{
			m_reference.SetValue(m_line, index, (double)value);
		}
	}
}
