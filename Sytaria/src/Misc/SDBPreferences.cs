/*
 * Keeps per-user preferences in one process-wide instance: table, page and index settings lists,
 * option headings keyed by tag, and a default label font. When the type is first used, the
 * instance loads an XML file named after the user in the startup directory, and Save writes the
 * same sections back. StartTransaction, Commit and Rollback bracket edits to the table and page
 * lists so they can be undone; index settings and options stay outside that. The Add, new and
 * delete methods change the lists directly.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Sytaria.Presentation.Data;
using Sytaria.Models;
using Sytaria.Utils;
using Sytaria.SDBGraphics;

namespace Sytaria.Misc
{
	public class SDBPreferences
	{
		/// <summary>
		/// Captured once at type initialisation; later changes of the working directory do not move
		/// the preferences file.
		/// </summary>
		private static string m_currentDirectory=System.Environment.CurrentDirectory;

		public static string currentDirectory
		{
			get{return m_currentDirectory;}
		}
		/// <summary>
		/// Static initialisers run in text order, so this path is set before m_preferences below is
		/// built and its constructor reads it. The file name is the bare user name with no
		/// extension.
		/// </summary>
		private static string m_iniFile=System.IO.Path.Combine(currentDirectory,System.Environment.UserName);
		private ArrayList m_TableSettings=new ArrayList();
		private ArrayList m_PageSettings=new ArrayList();
		private SDBFontData m_defaultLabelFont=new SDBFontData();
		public ArrayList tables
		{
			get{return m_TableSettings;}
		}
		public ArrayList pages
		{
			get{return m_PageSettings;}
		}

		/// <summary>
		/// Snapshots of list membership taken by StartTransaction; they hold the same objects as
		/// the live lists.
		/// </summary>
		private ArrayList m_copyTableSettings=new ArrayList();
		private ArrayList m_copyPageSettings=new ArrayList();

		private ArrayList m_IndexSettings=new ArrayList();
		public ArrayList indexes
		{
			get{return m_IndexSettings;}
		}

		/// <summary>
		/// Must stay below m_iniFile: it is built during type initialisation and its constructor
		/// loads from that path.
		/// </summary>
		private static SDBPreferences m_preferences=new SDBPreferences();

		public static SDBPreferences instance
		{
			get
			{
				return m_preferences;
			}
		}

		/// <summary>
		/// True between StartTransaction and Commit or Rollback; a second StartTransaction
		/// meanwhile does nothing.
		/// </summary>
		private bool m_inTransaction=false;
		private Hashtable m_optionsHT=new Hashtable();

		public Hashtable options
		{
			get{return m_optionsHT;}
		}

		public SDBFontData DefaultLabelFont
		{
			get
			{
				return m_defaultLabelFont;
			}
		}

		/// <summary>
		/// Instance field initialisers run before this body, so the lists exist when LoadIni
		/// appends to them. A missing file leaves every list empty.
		/// </summary>
		private SDBPreferences()
		{
			if(System.IO.File.Exists(m_iniFile))
				LoadIni(m_iniFile);
		}

		~SDBPreferences()
		{
		}

		public void Save()
		{
			XmlTextWriter xml=null;
			try
			{
				// UTF-16 output that replaces any earlier file; failures are logged rather than
				// raised, and the finally block closes the writer either way.
				xml=new XmlTextWriter(m_iniFile,new System.Text.UnicodeEncoding());
				xml.Formatting=Formatting.Indented;
				
				xml.WriteStartElement("preferences");
				
				xml.WriteStartElement("tables");
				foreach(SDBTableSettingsData settings in m_TableSettings)
				{
					settings.ToXML(xml);
				}
				xml.WriteEndElement();
				
				xml.WriteStartElement("pages");
				foreach(SDBTableSettingsData settings in m_PageSettings)
				{
					settings.ToXML(xml);
				}
				xml.WriteEndElement();
				
				xml.WriteStartElement("indexes");
				foreach(SDBTableSettingsData settings in m_IndexSettings)
				{
					settings.ToXML(xml);
				}
				xml.WriteEndElement();
				
				xml.WriteStartElement("options");
				// Options are written in Hashtable enumeration order, which need not match the
				// order they were added.
				foreach(SDBModelItemHeading item in m_optionsHT.Values)
				{
					item.ToXML(xml);
				}
				xml.WriteEndElement();

				xml.WriteStartElement("defaultLabelFont");
				m_defaultLabelFont.ToXML(xml);
				xml.WriteEndElement();

				xml.WriteEndElement();
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
			}
			finally
			{
				if(xml!=null) xml.Close();
			}
		}

		public void LoadTables(XmlNode xmlTables)
		{
			foreach(XmlNode node in xmlTables.ChildNodes)
			{
				SDBTableSettingsData settings=new SDBTableSettingsData();
				settings.Load(node);
				m_TableSettings.Add(settings);
			}
		}

		public void LoadPages(XmlNode xmlPages)
		{
			foreach(XmlNode node in xmlPages.ChildNodes)
			{
				SDBTableSettingsData settings=new SDBTableSettingsData();
				settings.Load(node);
				m_PageSettings.Add(settings);
			}
		}

		public void LoadIndexes(XmlNode xmlIndexes)
		{
			foreach(XmlNode node in xmlIndexes.ChildNodes)
			{
				SDBTableSettingsData settings=new SDBTableSettingsData();
				settings.Load(node);
				m_IndexSettings.Add(settings);
			}
		}


		/// <summary>
		/// Appends to whatever is already loaded, so calling it twice duplicates entries. Any
		/// failure is shown in a message box, and sections read before it stay loaded.
		/// </summary>
		public void LoadIni(string iniFile)
		{
			try
			{
				XmlDocument doc=new XmlDocument();
				// With no resolver, external DTDs or entities referenced by the file are not
				// fetched.
				doc.XmlResolver=null;
				doc.Load(iniFile);
				foreach(XmlNode node in doc.DocumentElement.ChildNodes)
				{
					// A 'styles' section fills both lists: each child yields one settings object
					// in tables and a separate one in pages. Elements with other names are
					// skipped.
					if(node.Name.Equals("styles"))
					{
						LoadTables(node);
						LoadPages(node);
					}
					else if(node.Name.Equals("tables"))
					{
						LoadTables(node);
					}
					else if(node.Name.Equals("pages"))
					{
						LoadPages(node);
					}
					else if(node.Name.Equals("indexes"))
					{
						LoadIndexes(node);
					}
					else if(node.Name.Equals("options"))
					{
						LoadOptions(node);
					}
					else if(node.Name.Equals("defaultLabelFont"))
					{
						LoadDefaultLabelFont(node);
					}
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		/// <summary>
		/// The list receives a new object initialised from table, not table itself; the name is set
		/// after adding, which still reaches the listed entry because it is the same reference.
		/// </summary>
		public void AddTable(string name,SDBTableSettingsData table)
		{
			SDBTableSettingsData newtable=new SDBTableSettingsData();
			newtable.InitFrom(table);
			m_TableSettings.Add(newtable);
			newtable.styleName=name;
		}

		public void AddPage(string name,SDBTableSettingsData table)
		{
			SDBTableSettingsData newage=new SDBTableSettingsData();
			newage.InitFrom(table);
			m_PageSettings.Add(newage);
			newage.styleName=name;
		}

		public void AddIndex(string name,SDBTableSettingsData table)
		{
			SDBTableSettingsData newdex=new SDBTableSettingsData();
			newdex.InitFrom(table);
			m_IndexSettings.Add(newdex);
			newdex.styleName=name;
		}


		public void LoadOptions(XmlNode xmlOptions)
		{
			foreach(XmlNode node in xmlOptions.ChildNodes)
			{
				SDBModelItemHeading item=new SDBModelItemHeading(node);
				// Hashtable.Add throws on a repeated tag, which stops the remaining options from
				// loading.
				m_optionsHT.Add(item.tag,item);
			}
		}
		
		public void LoadDefaultLabelFont(XmlNode xmlDefaultLabelFont)
		{
			m_defaultLabelFont=new SDBFontData();
			m_defaultLabelFont.Load(xmlDefaultLabelFont);
		}

		/// <summary>
		/// Replaces a heading with the same tag or adds a new one, so unlike LoadOptions it does
		/// not throw on duplicates.
		/// </summary>
		public void SetModelItemOptionHeading(SDBModelItemHeading heading)
		{
			if(m_optionsHT.ContainsKey(heading.tag))
			{
				m_optionsHT[heading.tag]=heading;
			}
			else
			{
				m_optionsHT.Add(heading.tag,heading);
			}
		}

		/// <summary>
		/// Falls back to the key itself when no heading is stored, so an unknown option displays
		/// its tag.
		/// </summary>
		public string GetOptionText(string key)
		{
			if(m_optionsHT.ContainsKey(key))
			{
				return ((SDBModelItemHeading)m_optionsHT[key]).text;
			}
			return key;
		}

		/// <summary>
		/// Records which table and page objects are in the lists and tells each one to start its
		/// own transaction; index settings are not included.
		/// </summary>
		public void StartTransaction()
		{
			if(!m_inTransaction)
			{
				m_copyTableSettings.Clear();
				
				foreach(SDBTableSettingsData table in m_TableSettings)
				{
					table.StartTransaction();
					m_copyTableSettings.Add(table);
				}
				
				m_copyPageSettings.Clear();

				foreach(SDBTableSettingsData page  in m_PageSettings)
				{
					page.StartTransaction();
					m_copyPageSettings.Add(page);
				}
				m_inTransaction=true;
			}
		}

		/// <summary>
		/// Commits every object in the current lists and discards the snapshots.
		/// </summary>
		public void Commit()
		{
			if(m_inTransaction)
			{
				m_copyTableSettings.Clear();
				foreach(SDBTableSettingsData table in m_TableSettings)
				{
					table.Commit();
				}

				m_copyPageSettings.Clear();

				foreach(SDBTableSettingsData page in m_PageSettings)
				{
					page.Commit();
				}

				m_inTransaction=false;
			}
		}

		/// <summary>
		/// Restores list membership from the snapshots and has each restored object roll back.
		/// Example: start with [A,B], delete B, add C, roll back, and the list is [A,B] again.
		/// </summary>
		public void Rollback()
		{
			if(m_inTransaction)
			{
				m_TableSettings.Clear();
				m_PageSettings.Clear();

				foreach(SDBTableSettingsData table in m_copyTableSettings)
				{
					table.Rollback();
					m_TableSettings.Add(table);
				}

				foreach(SDBTableSettingsData page in m_copyPageSettings)
				{
					page.Rollback();
					m_PageSettings.Add(page);
				}
				m_inTransaction=false;
			}
		}

		/// <summary>
		/// Creates an empty settings object, adds it to the list and returns it for the caller to
		/// fill.
		/// </summary>
		public SDBTableSettingsData newTable(string name)
		{
			SDBTableSettingsData table=new SDBTableSettingsData();
			m_TableSettings.Add(table);
			table.styleName=name;
			return table;
		}

		public SDBTableSettingsData newPage(string name)
		{
			SDBTableSettingsData page=new SDBTableSettingsData();
			m_PageSettings.Add(page);
			page.styleName=name;
			return page;
		}

		/// <summary>
		/// Null is ignored; removing an object that is not in the list does nothing.
		/// </summary>
		public void deleteTable(SDBTableSettingsData table)
		{
			if(table!=null)
			{
				m_TableSettings.Remove(table);
			}
		}

		public void deletePage(SDBTableSettingsData page)
		{
			if(page!=null)
			{
				m_PageSettings.Remove(page);
			}
		}

		/// <summary>
		/// Callers receive the result of Clone, not the stored DefaultLabelFont object.
		/// </summary>
		public static SDBFontData GetDefaultLabelFont()
		{
			return instance.DefaultLabelFont.Clone();
		}

	}
}
