/*
 * Represents one row of a model: an option, a base row number, weight and edition flags, a styled
 * heading, a decimal count, a position and a link back to its model. The row's number is not
 * stored. It is computed from the item's index in the model's Items, so it changes whenever rows
 * are inserted, removed or reordered. As an SDBCollection it exposes eight values by index. It is
 * saved to and loaded from XML, with the option and position written as 16-bit integers.
 */
using System;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Misc;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBModelItem.
	/// </summary>
	public class SDBModelItem : SDBCollection
	{
		private EModelItemOption m_option;
		/// <summary>
		/// Holds the 1-based number of another row in the same model, or 0 for none.
		/// </summary>
		private int m_base;
		private bool m_weight;
		private SDBModelItemHeading m_heading;
		private int m_decimals;
		private EModelItemPosition m_position;
		private bool m_edition;
		private SDBModel m_model;

		public int number
		{
			get{ return GetNumber(); }
		}
		
		public EModelItemOption option
		{
			get{ return m_option; }
			set{ m_option = value; }
		}

		public int lbase
		{
			get{ return m_base; }
			set{ m_base = value; }
		}

		public bool weight
		{
			get{ return m_weight; }
			set{ m_weight = value; }
		}

		public SDBModelItemHeading heading
		{
			get{ return m_heading; }
			set{ m_heading = value; }
		}

		public int decimals
		{
			get{ return m_decimals; }
			set{ m_decimals = value; }
		}

		public EModelItemPosition position
		{
			get{ return m_position; }
			set{ m_position = value; }
		}

		public bool edition
		{
			get{ return m_edition; }
			set{ m_edition = value; }
		}

		public SDBModel model
		{
			get{ return m_model;}
		}

		public bool isMNB
		{
			get { return (m_option == EModelItemOption.M || m_option == EModelItemOption.NB); }
		}
		
		public bool isCNTMMiMaMdNB
		{
			get { return (m_option == EModelItemOption.C || m_option == EModelItemOption.NT || m_option == EModelItemOption.M || m_option == EModelItemOption.Mi || m_option == EModelItemOption.Ma || m_option == EModelItemOption.Md || m_option == EModelItemOption.NB); }
		}

		public bool isCNTMiMaMd
		{
			get { return (m_option == EModelItemOption.C || m_option == EModelItemOption.NT || m_option == EModelItemOption.Mi || m_option == EModelItemOption.Ma || m_option == EModelItemOption.Md); }
		}

		public bool isMiMaMd
		{
			get { return (m_option == EModelItemOption.Mi || m_option == EModelItemOption.Ma || m_option == EModelItemOption.Md); }
		}

		public SDBModelItem(SDBModel model)
		{
			m_option = EModelItemOption.T;
			m_base = 0;
			m_weight = false;
			// The heading is created after m_option is set, because its constructor reads the
			// option to pick the default text.
			m_heading = new SDBModelItemHeading(this);
			m_decimals = 0;
			m_position = EModelItemPosition.NONE;
			m_edition = false;
			m_model = model;
		}
		
		public SDBModelItem(SDBModel model, XmlNode xmlModelItem)
		{
			// The values are read as int and narrowed to Int16 before the enum cast, matching how
			// ToXML writes them.
			m_option = (EModelItemOption)(Int16)SDBXmlReader.GetInt(xmlModelItem, "option");
			m_base = SDBXmlReader.GetInt(xmlModelItem, "base");
			m_weight = SDBXmlReader.GetBool(xmlModelItem, "weight");
			// A default heading is made first. Each child node then replaces it, so the last child
			// wins, and with no child the default text from preferences stays.
			m_heading = new SDBModelItemHeading(this);
			m_decimals = SDBXmlReader.GetInt(xmlModelItem, "decimals");
			m_position = (EModelItemPosition)(Int16)SDBXmlReader.GetInt(xmlModelItem, "position");
			m_edition = SDBXmlReader.GetBool(xmlModelItem, "edition");
			foreach (XmlNode node in xmlModelItem.ChildNodes)
			{
				m_heading = new SDBModelItemHeading(node);			
			}
			m_model = model;
		}

		/// <summary>
		/// Index 0 is the computed row number; any unknown index returns an empty string.
		/// </summary>
		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0: return number;
				case 1: return m_option;
				case 2: return m_base;
				case 3: return m_weight;
				case 4: return m_heading;
				case 5: return m_decimals;
				case 6: return m_position;
				case 7: return m_edition;
				default: return "";  
			}
		}

		/// <summary>
		/// Index 0 and unknown indexes are ignored, and string values are ignored for option and
		/// position. A failed conversion or cast is logged, and the field keeps its old value.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			try
			{
				switch(index)
				{
					case 1:
						if(!(value is string))
							m_option = (EModelItemOption)value;
						break;
					case 2:
						m_base = Convert.ToInt32(value);
						break;
					case 3:
						m_weight = (bool)value;
						break;
					case 4:
						// A string changes only the text; a heading object is cloned and bound to
						// this item, not shared.
						if(value is string)
							m_heading.text = (string)value;
						else
							m_heading = ((SDBModelItemHeading)value).Clone(this);
						break;
					case 5:
						m_decimals = Convert.ToInt32(value);
						break;
					case 6:
						if(!(value is string))
							m_position = (EModelItemPosition)value;
						break;
					case 7:
						m_edition = (bool)value;
						break;
				}		
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
			}
		}

		public override string ToString()
		{
			// Example: row 7 with option T gives "007 - T " with a trailing space.
			return String.Format("{0:000} - {1} ", number, option.ToString());
		}

		public int GetNumber()
		{
			// IndexOf searches the list linearly. An item missing from its model's list gets
			// number 0.
			return m_model.Items.IndexOf(this) + 1;
		}


		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("modelitem");
			xmlWriter.WriteAttributeString("option", ((Int16)m_option).ToString());
			xmlWriter.WriteAttributeString("base", m_base.ToString());
			xmlWriter.WriteAttributeString("weight", m_weight?"1":"0");
			xmlWriter.WriteAttributeString("decimals", m_decimals.ToString());
			xmlWriter.WriteAttributeString("position", ((Int16)m_position).ToString());
			xmlWriter.WriteAttributeString("edition", m_edition?"1":"0");
			m_heading.ToXML(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// The copy is bound to the given model and keeps the same base number. Its heading copies
		/// the text and font but not the tag.
		/// </summary>
		public SDBModelItem Clone(SDBModel model)
		{
			SDBModelItem mi = new SDBModelItem(model);
			mi.option = m_option;
			mi.lbase = m_base;
			mi.weight = m_weight;
			mi.heading = m_heading.Clone(mi);
			mi.decimals = m_decimals;
			mi.position = m_position;
			mi.edition = m_edition;
			return mi;
		}
		
		protected override int GetCount()
		{
			// Eight values, matching the eight editors in SDBModelItemTemplate.
			return 8;
		}
	}
}
