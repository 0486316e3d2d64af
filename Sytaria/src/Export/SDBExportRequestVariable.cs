/*
 * Holds the settings of one column of an export request: the study variable's name, occurrence,
 * length, decimals, by-values flag, value count and NA text. The same object is shown as an
 * eight-cell row through GetValue and SetValue, saved and loaded as an "exportVariable" XML
 * element, and can be edited inside a transaction that snapshots the editable fields and restores
 * them on Rollback. The study variable behind the name is looked up lazily through the owning
 * request's study and then kept.
 */
using System;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Export
{
	public class SDBExportRequestVariable : SDBCollection
	{
		// private variables
		private SDBExportRequest m_request;
		/// <summary>
		/// First position is 1 unless the caller sets another.
		/// </summary>
		private int m_position = 1;
		private string m_name = "";
		/// <summary>
		/// -1 stands for the whole variable rather than one occurrence; GetRequestVariableLongName
		/// tests for it.
		/// </summary>
		private int m_occurence = -1;
		private int m_length = 2;
		private int m_decimals = -1;
		private bool m_byValues = false;
		private int m_nbValues;
		private string m_NA = "";
		private int m_positionFrom = 0;
		private int m_positionTo = 0;
		private int m_fieldFrom = 0;
		private int m_fieldTo = 0;

		/// <summary>
		/// Either given to the constructor or filled on the first GetVariable call.
		/// </summary>
		private SDBVariable m_variable;

		// transaction data
		private string m_copyName = "";
		private int m_copyOccurence = -1;
		private int m_copyLength;
		private int m_copyDecimals = -1;
		private bool m_copyByValues;
		private int m_copyNbValues;
		private string m_copyNA = "";

		// constructor
		public SDBExportRequestVariable(SDBExportRequest request, SDBVariable variable = null)
		{
			m_request = request;
            m_variable = variable;
        }

		// properties
		public SDBExportRequest request
		{
			get { return m_request; }
		}

		public int position
		{
			get { return m_position; }
			set { m_position = value; }
		}

		public string name
		{ 
			get { return m_name; }
			set { m_name = value; }
		}

		public string requestVariableLongName
		{
			get { return GetRequestVariableLongName(); }
		}

		public int level
		{
			// A name the study cannot resolve gives level 0 instead of failing.
			get
			{
				SDBVariable v = variable;
				if (v != null) return v.level;
				return 0; // else
			}
		}

		public SDBVariable variable
		{
			get { return GetVariable(); }
		}

		public int occurence
		{
			get { return m_occurence; }
			set { m_occurence = value; }
		}

		public int length
		{
			get { return m_length; }
			set { m_length = value; }
		}

		public int decimals
		{
			get { return m_decimals; }
			set { m_decimals = value; }
		}

		public bool ByValues
		{
			get { return m_byValues; }
			set { m_byValues = value; }
		}

		public int nbValues
		{
			get { return m_nbValues; }
			set { m_nbValues = value; }
		}

		public string NA
		{
			get { return m_NA; }
			set { m_NA = value; }
		}

		public int positionFrom
		{
			get { return m_positionFrom; }
			set { m_positionFrom = value; }
		}
		public int positionTo
		{
			get { return m_positionTo; }
			set { m_positionTo = value; }
		}
		public int fieldFrom
		{
			get { return m_fieldFrom; }
			set { m_fieldFrom = value; }
		}
		public int fieldTo
		{
			get { return m_fieldTo; }
			set { m_fieldTo = value; }
		}

		// overrides
		protected override int GetCount()
		{
			// One more than the highest index GetValue handles, so the last cell reads as null.
			return 8;
		}

		protected override object GetValue(int index)
		{
			// Without levels the level cell is hidden, so every index moves up by one: cell 0
			// becomes the long name and cell 1 becomes the length.
			if (! m_request.study.hasLevels) index++;
			switch (index)
			{
				case 0: return level;
				case 1: return GetRequestVariableLongName();
				case 2: return m_length;
				case 3: return m_decimals;
				case 4: return m_byValues;
				case 5: return m_nbValues;
				case 6: return m_NA;

				default: return null;
			}
		}

		/// <summary>
		/// Only length, decimals, by-values, value count and NA can be set; level and name cells
		/// fall to the default and are ignored. Casts to bool and string throw if the value has
		/// another type, while Convert.ToInt32 also accepts numeric strings.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			// Same index shift as GetValue, so both agree on which cell is which.
			if (! m_request.study.hasLevels) index++;

			switch (index)
			{
				case 2: m_length = Convert.ToInt32(value); break;
				case 3: m_decimals = Convert.ToInt32(value); break;
				case 4: m_byValues = ((bool) value); break;
				case 5: m_nbValues = Convert.ToInt32(value); break;
				case 6: m_NA = (string) value; break;

				default: break;
			}
		}

		// methods
		public string GetRequestVariableLongName()
		{
			if (m_occurence == -1)
			{
				SDBVariable v = variable;
				// A whole multi-dimension variable shows its dimension, e.g. name "Q" with
				// dimension 4 gives "Q[4]".
				if ((v != null) && (v.dimension > 1)) return m_name + string.Format("[{0}]",v.dimension);
				return m_name;
			}
			// else
			return m_name;
		}

		public SDBVariable GetVariable()
		{
			// The lookup result is stored, so later calls reuse it; a null result is not kept and
			// the next call looks up again.
			return (m_variable ?? (m_variable = m_request.study.GetVariable(m_name)));
		}

		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("exportVariable");

			xmlWriter.WriteAttributeString("name", m_name);
			xmlWriter.WriteAttributeString("occurence", m_occurence.ToString());
			xmlWriter.WriteAttributeString("length", m_length.ToString());
			xmlWriter.WriteAttributeString("decimals", m_decimals.ToString());
			// Written as "1" or "0"; Load reads the same attribute names back, position and field
			// ranges are not stored.
			xmlWriter.WriteAttributeString("byValues", (m_byValues ? "1" : "0"));
			xmlWriter.WriteAttributeString("nbValues", m_nbValues.ToString());
			xmlWriter.WriteAttributeString("NA", m_NA);
	
			xmlWriter.WriteEndElement();
		}

		public void Load(XmlNode xmlExportVariable)
		{
			m_name = SDBXmlReader.GetString(xmlExportVariable, "name");
			m_occurence = SDBXmlReader.GetInt(xmlExportVariable, "occurence");
			m_length = SDBXmlReader.GetInt(xmlExportVariable, "length");
			m_decimals = SDBXmlReader.GetInt(xmlExportVariable, "decimals");
			m_byValues = SDBXmlReader.GetBool(xmlExportVariable, "byValues");
			m_nbValues = SDBXmlReader.GetInt(xmlExportVariable, "nbValues");
			m_NA = SDBXmlReader.GetString(xmlExportVariable, "NA");
		}

		public override void StartTransaction()
		{
			// A second call while a transaction is open keeps the first snapshot, so Rollback
			// returns to the state before the outermost start.
			if (! inTransaction)
			{
				m_copyName		= m_name;
				m_copyOccurence = m_occurence;
				m_copyLength	= m_length;
				m_copyDecimals	= m_decimals;
				m_copyByValues	= m_byValues;
				m_copyNbValues	= m_nbValues;
				m_copyNA		= m_NA;
				inTransaction	= true;
			}
		}

		public override void Commit()
		{
			if (inTransaction)
			{
				// The snapshot stays in the copy fields; only the flag changes.
				inTransaction = false;
			}
		}

		public override void Rollback()
		{
			if (inTransaction)
			{
				m_name		= m_copyName;
				m_occurence = m_copyOccurence;
				m_length	= m_copyLength;
				m_decimals	= m_copyDecimals;
				m_byValues	= m_copyByValues;
				m_nbValues	= m_copyNbValues;
				m_NA		= m_copyNA;
				inTransaction = false;
			}
		}

		public SDBExportRequestVariable Clone(SDBExportRequest request)
		{
			// The copy carries no resolved variable, so it is looked up again in the new request's
			// study; position, field ranges and transaction state are not copied.
			SDBExportRequestVariable copy = new SDBExportRequestVariable(request, null);
			copy.name = m_name;
			copy.occurence = m_occurence;
			copy.length = m_length;
			copy.decimals = m_decimals;
			copy.ByValues = m_byValues;
			copy.nbValues = m_nbValues;
			copy.NA = m_NA;

			return copy;
		}

	}
}
