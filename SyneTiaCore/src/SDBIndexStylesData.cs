/*
 * Keeps an ordered list of SDBTextWithStyle entries that the document index reads by position as
 * per-level fonts and indents. The list is filled from XML by Load or from the built-in default
 * resource, written back by ToXML, copied style by style by Clone, and wrapped in a transaction
 * that snapshots the list and forwards each call to every style.
 */
using System.Collections;
using System.Xml;
using Sytaria.SDBGraphics;
using Sytaria.Utils;

namespace SyneTia.Core
{
	/// <summary>
	/// Description résumée de SDBIndexStylesData.
	/// </summary>
	public class SDBIndexStylesData : SDBCollection
	{
		#region Fields
		private ArrayList m_styles = new ArrayList();

		private ArrayList m_stylesCopy = new ArrayList();
		#endregion
		#region Constructors
		public SDBIndexStylesData()
		{
		}
		#endregion

		#region Overrides
		protected override int GetCount()
		{
			return m_styles.Count;
		}
		protected override object GetValue(int index)
		{
			return m_styles[index];
		}
		protected override void SetValue(int index, object value)
		{
			m_styles[index] = value;
		}
		public override IEnumerator GetEnumerator()
		{
			return m_styles.GetEnumerator();
		}
		/// <summary>
		/// The snapshot keeps the same style objects, not copies, so Rollback restores list
		/// membership and order while each style's own Rollback handles its contents; a call made
		/// inside a transaction does nothing.
		/// </summary>
		public override void StartTransaction()
		{
			if (!inTransaction)
			{
				m_stylesCopy.Clear();
				foreach(SDBTextWithStyle s in m_styles)
				{
					s.StartTransaction();
					m_stylesCopy.Add(s);
				}
				inTransaction = true;
			}
		}
		public override void Commit()
		{
			if (inTransaction)
			{
				foreach(SDBTextWithStyle s in m_styles)
				{
					s.Commit();
				}
				m_stylesCopy.Clear();
				inTransaction = false;
			}
		}
		public override void Rollback()
		{
			if (inTransaction)
			{
				m_styles.Clear();
				foreach(SDBTextWithStyle s in m_stylesCopy)
				{
					s.Rollback();
					m_styles.Add(s);
				}
				m_stylesCopy.Clear();
				inTransaction = false;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Appends one style per child node after any existing styles; nothing is cleared first.
		/// </summary>
		public void Load (XmlNode xmlIndexStyles)
		{
			foreach(XmlNode node in xmlIndexStyles.ChildNodes)
			{
				SDBTextWithStyle st = new SDBTextWithStyle();
				st.Load(node);
				m_styles.Add(st);
			}
		}
		public void ToXML (XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("indexStyles");
			foreach(SDBTextWithStyle st in m_styles)
			{
				xmlWriter.WriteStartElement("style");
				st.ToXML(xmlWriter);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
		}
		public SDBIndexStylesData Clone()
		{
			SDBIndexStylesData st = new SDBIndexStylesData();
			foreach(SDBTextWithStyle t in m_styles)
			{
				st.m_styles.Add(t.Clone());
			}
			return st;
		}
		/// <summary>
		/// Installe la version par défaut des styles
		/// </summary>
		public void InitFromDefault()
		{
			//Lecture de la ressource standard
			string text=null;
			// Reads the "Data" string of the embedded defaultIndexStyles resource and loads its
			// root element's children, appending them as Load does.
			System.Resources.ResourceManager res = 
				new System.Resources.ResourceManager("SyneTia.Core.Resources.defaultIndexStyles", 
					System.Reflection.Assembly.GetExecutingAssembly());
			if (res!=null)
			{
				text = res.GetString("Data");
			}

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			XmlElement parentNode = doc.DocumentElement;
			Load(parentNode);
		}
		#endregion
	}
}
