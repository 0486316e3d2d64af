/*
 * Holds one model of a study: its number, name, default flag and an ordered list of SDBModelItem
 * rows. It loads from an XML node or a reader, writes back to XML, and keeps track of bases. Each
 * item's base is a 1-based row number into Items, with 0 meaning none. UpdateBases, SwapBases and
 * Check keep or verify that link as options and row order change. As an SDBCollection it exposes
 * three values by index. Loading a model flagged as default makes it the study's default.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBModel.
	/// </summary>
	public class SDBModel : SDBCollection
	{
		private int m_number;
		private string m_name;
		private bool m_default;
		/// <summary>
		/// Row order sets each item's number, so reordering the list changes what every base refers
		/// to.
		/// </summary>
		private ArrayList m_items = new ArrayList();
		/// <summary>
		/// Filled by Check with each distinct option in use; the key and the value are both the
		/// option.
		/// </summary>
		private Hashtable m_optionsHT = new Hashtable();
		private SDBStudy m_study;
		
		public SDBStudy study
		{
			get { return m_study; }
			set { m_study = value; }
		}

		public int number
		{
			get{ return m_number;}
			set{ m_number = value;}
		}
		
		public string name
		{
			get{ return m_name;}
			set{ m_name = value;}
		}

		public ArrayList Items
		{
			get{ return m_items;}
		}

		public bool isDefault
		{
			get { return m_default;}
			set { m_default = value;}
		}

		public Hashtable options
		{
			get { return m_optionsHT;}
		}

		public SDBModel(SDBStudy study)
		{
			m_name = "";
			m_number = 0;
			m_study = study;

		}

		public SDBModel(SDBStudy study, int number, string model)
		{
			m_name = model;
			m_number = number;
			m_study = study;
		}

		public SDBModel(SDBStudy study, XmlReader xmlReader)
		{
			m_name = "";
			m_number = 0;
			m_study = study;
			if(xmlReader != null)
			{
				Load(xmlReader);
			}
		}

		public SDBModel(SDBStudy study, XmlNode xmlModel)
		{
			m_name = "";
			m_number = 0;
			m_study = study;
			if(xmlModel != null)	
			{
				Load(xmlModel);
			}
		}

		public override string ToString()
		{
			return m_name;
		}

		public SDBModel Clone()
		{
			// The items are cloned, bound to the new model and kept in the same order, so their
			// copied base numbers still point at the matching rows.
			SDBModel model = new SDBModel(m_study, number, name);
			foreach(SDBModelItem mi in this.Items)
			{
				model.Items.Add(mi.Clone(model));
			}
			return model;
		}

		public bool Load(XmlNode xmlModel)
		{
			try
			{
				// If any step throws, the exception is logged and false is returned; fields
				// already read keep their new values.
				m_number = SDBXmlReader.GetInt(xmlModel, "number");
				m_name = SDBXmlReader.GetString(xmlModel, "name");
				m_default = SDBXmlReader.GetBool(xmlModel, "default");
				if(m_default == true)
				{
					m_study.defaultModel = this;
				}
				LoadModelItems(xmlModel);
				return true;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
				return false;
			}
		}
		
		/// <summary>
		/// Each child node becomes an item in document order, and that order fixes the item
		/// numbers.
		/// </summary>
		public void LoadModelItems(XmlNode xmlModel)
		{
			foreach (XmlNode node in xmlModel.ChildNodes)
			{
				SDBModelItem mi = new SDBModelItem(this, node);
				m_items.Add(mi);
			}
		}
		
		/// <summary>
		/// Reads only the model's attributes; items are not loaded by this overload.
		/// </summary>
		public bool Load(XmlReader xmlReader)
		{
			try
			{
				m_number = Convert.ToInt32(xmlReader["number"]);
				m_name = xmlReader["name"];
				// The flag is stored as an integer, and any nonzero value means true.
				m_default = Convert.ToBoolean(Convert.ToInt32(xmlReader["default"]));
				if(m_default && m_study != null)
				{
					m_study.defaultModel = this;
				}
				return true;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
				return false;
			}
		}

		/// <summary>
		/// Writes the number, name and default flag as attributes, then each item as a child
		/// element in row order.
		/// </summary>
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("model");
			xmlWriter.WriteAttributeString("number", number.ToString());
			xmlWriter.WriteAttributeString("name", m_name);
			xmlWriter.WriteAttributeString("default", m_default?"1":"0");
			
			foreach(SDBModelItem mi in Items)
			{
				mi.ToXML(xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Runs after modelItem's option has changed from oldOption. It stops early only when the
		/// new option is NB and the old one was not T, C, NT or A. Otherwise, bases that point at
		/// this row are cleared if the new option is not one that can serve as a base. Example:
		/// changing row 3 from T to Mi clears every base of 3, while changing it from T to C leaves
		/// them.
		/// </summary>
		public void UpdateBases(SDBModelItem modelItem, EModelItemOption oldOption)
		{
			switch(oldOption)
			{
				case EModelItemOption.T:
				case EModelItemOption.C:
				case EModelItemOption.NT:
					break;
				
				default:
					if(oldOption != EModelItemOption.A && modelItem.option == EModelItemOption.NB)
						return;
					break;
			}

			// When the new option cannot serve as a base (anything but T, C, NT, A or NB), bases
			// pointing at this row are cleared.
			if(modelItem.option != EModelItemOption.T && modelItem.option != EModelItemOption.C && modelItem.option != EModelItemOption.NT && modelItem.option != EModelItemOption.A && modelItem.option != EModelItemOption.NB)
			{
				foreach(SDBModelItem mi in m_items)
				{
					if(mi.lbase == modelItem.number)
					{
						mi.lbase = 0;
					}
				}
			}
		}

		/// <summary>
		/// Takes 0-based indexes and turns them into row numbers. All matches are collected before
		/// any base is rewritten, so a base moved from i to j is not moved back. Example: for
		/// indexes 0 and 2, bases of 1 become 3 and bases of 3 become 1.
		/// </summary>
		public void SwapBases(int i, int j)
		{
			i++;
			j++;
			ArrayList basesToI = new ArrayList();
			ArrayList basesToJ = new ArrayList();
			foreach(SDBModelItem mi in m_items)
			{
				if(mi.lbase == i)
					basesToI.Add(mi);
				else if(mi.lbase == j)
					basesToJ.Add(mi);
			}
			
			foreach(SDBModelItem mi in basesToI)
				mi.lbase = j;
			
			foreach(SDBModelItem mi in basesToJ)
				mi.lbase = i;
		}
		
		protected override int GetCount()
		{
			// The count is three: number, default flag and name, in the order GetValue uses.
			return 3;
		}

		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0: return m_number;
				case 1: return m_default;
				case 2: return m_name;
				default: return null;
			}
		}

		protected override void SetValue(int index, object value)
		{
			switch(index)
			{
				case 0:
					// The number cannot be changed through the indexer.
					break;
				case 1:
					// Setting the flag goes through the study. A false value does nothing here.
					if((bool)value)
					{
						study.SetDefaultModel(number);
					}
					break;
				case 2:
					m_name = (string)value;
					break;
			}
		}

		/// <summary>
		/// Rebuilds the set of options in use and reports every row whose base is out of range, is
		/// set on an M or NB row, or points at a row whose option is not A, C, NT, T or NB.
		/// </summary>
		public void Check()
		{
			// Example with 4 rows: a base of 5 or -1 is reported. So is a base of 2 on an M row,
			// and any base pointing at a row whose option is Mi.
			m_optionsHT.Clear();
			foreach (SDBModelItem mi in m_items)
			{
				if (!m_optionsHT.ContainsKey(mi.option))
				{
					m_optionsHT.Add(mi.option, mi.option);
				}
				
				if (mi.lbase != 0)
				{
					// The range is tested before m_items[lbase-1] is read, so short-circuit
					// evaluation prevents an out-of-range index.
					if (!(mi.lbase > 0 && mi.lbase <= m_items.Count && mi.option != EModelItemOption.M && mi.option != EModelItemOption.NB && 
						(((SDBModelItem)m_items[mi.lbase-1]).option == EModelItemOption.A || 
						((SDBModelItem)m_items[mi.lbase-1]).option == EModelItemOption.C || 
						((SDBModelItem)m_items[mi.lbase-1]).option == EModelItemOption.NT || 
						((SDBModelItem)m_items[mi.lbase-1]).option == EModelItemOption.T || 
						((SDBModelItem)m_items[mi.lbase-1]).option == EModelItemOption.NB)))
					{
						m_study.AddError(0, 0, mi, "Study.Errors.InvalidBase");
					}
				}
			}
		}
	}
}
