/*
 * Exports a study as a standalone read-only image: a directory holding the CotabReader program
 * files, a trimmed study definition and a binary data file built from the study's rows. Export
 * resets the progress state and opens a progress dialog that is handed this object through its
 * IRunningThread methods. Execute runs BuildImage, which copies the reader files, assembles a new
 * SDBStudy from clones of the selected variables, labels, models and folders, saves it under the
 * Data subdirectory and then calls BuildCache to write the rows. The export settings can be edited
 * as a two-column collection inside transactions, cloned, and saved to or loaded from XML, and
 * SDBExportStudyImageRequests keeps a transactional list of such requests.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;

using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Requests;

namespace Sytaria.Study
{
	public class SDBExportStudyImage : SDBCollection, IRunningThread
	{
		public SDBStudy Study
		{
			get;
			set;
		}
		public DateTime Date
		{
			get;
			set;
		}
		public string Title
		{
			get;
			set;
		}
		public string ImageDirectory
		{
			get;
			set;
		}
		public List<SDBRequestFolder> Folders
		{
			get;
			set;
		}
		public List<SDBVariable> Variables
		{
			get;
			set;
		}
		public string UniverseName
		{
			get;
			set;
		}
		/// <summary>
		/// Always 0; progress for this job is reported through Processed, which counts the rows
		/// written to the image.
		/// </summary>
		public int Iteration()
		{
			return 0;
		}
		public int Processed()
		{
			return this._processed;
		}
		public void Canceled()
		{
			this._canceled = true;
		}
		public Boolean IsCanceled()
		{
			return _canceled;
		}
		public Boolean Started()
		{
			return _started;
		}
		public Boolean Running()
		{
			return _running;
		}
		/// <summary>
		/// Runs synchronously, and Running is true only while BuildImage runs. A failed BuildCache,
		/// or a cancel during it, shows as IsCanceled. A study with variable errors, or an image
		/// that fails its check, returns without setting that flag.
		/// </summary>
		public void Execute()
		{
			_started = true;
			this._running = true;
			BuildImage();
			this._running = false;
		}
		/// <summary>
		/// Leaves Title, UniverseName, ImageDirectory and Date unset; Clone fills them afterwards,
		/// and Load can read them from XML.
		/// </summary>
		public SDBExportStudyImage(SDBStudy study)
		{
			this.Study = study;
			Folders = new List<SDBRequestFolder>();
			Variables = new List<SDBVariable>();
		}
		/// <summary>
		/// Resolves each folder name with GetFolder and each variable key with GetVariableByKey,
		/// keeping the given order and adding each result as returned.
		/// </summary>
		public SDBExportStudyImage(SDBStudy study, String title, String universe, String imageDirectory, IList<String> folders, IList<String> variables)
		{
			this.Study = study;
			this.Title = title;
			UniverseName = universe;
			ImageDirectory = imageDirectory;
			Folders = new List<SDBRequestFolder>();
			foreach (String folder in folders)
				Folders.Add(study.GetFolder(folder));
			Variables = new List<SDBVariable>();
			foreach (String variable in variables)
				Variables.Add(study.GetVariableByKey(variable));
		}
		/// <summary>
		/// Clears the flags and the row count left by a previous run before the dialog sees this
		/// object, so each export starts from zero. Returns true only if the dialog closes with OK.
		/// </summary>
		public Boolean Export()
		{
			FRequestExecutionDlg dlg;
			this._canceled = false;
			this._started = false;
			this._running = false;
			this._processed = 0;
			dlg = new FRequestExecutionDlg(this, Title);
			return (dlg.ShowDialog() == DialogResult.OK);
		}
		/// <summary>
		/// Writes one record per accepted row to ImageDirectory/Data/imageDataFile, replacing any
		/// existing file. Scripts are reset, begin scripts run and used links opened before
		/// reading, and the finally block closes the writer, the stream and the links whatever
		/// happens. Returns false if any exception escapes and true otherwise, including after a
		/// cancel.
		/// </summary>
		private Boolean BuildCache(String imageDataFile)
		{
			String imageDataFilePath = Path.Combine(Path.Combine(ImageDirectory, "Data"), imageDataFile);
			FileStream output = null;
			BinaryWriter bw = null;
            Study.ResetScripts();
            Study.RunBeginScripts();
            Study.OpenUsedLinks();
			try
			{
				
				output = new FileStream(imageDataFilePath, System.IO.FileMode.Create);
				bw = new System.IO.BinaryWriter(output);
				SDBStudyImageWriter cache = new SDBStudyImageWriter(bw);
				// The universe variable acts as a row filter: a row is written only when its value
				// is not NA. When the lookup yields null, every row is written.
				SDBVariable filter = Study.GetVariableByKey(UniverseName);
				foreach (String dataFile in this.Study.dataFiles)
				{
					SDBDataReader d = null;
					try
					{
						d = SDBDataReader.GetStream(this.Study, dataFile, true);
						if (d != null)
						{
							// Read is evaluated before the cancel flag, so after a cancel each
							// remaining data file is still opened and one row read, but nothing
							// more is written.
							while (d.Read() && !this._canceled)
							{
								if ((filter == null) || (filter.NA == false))
								{
									this._processed++;
									// Each record holds the current level NQ and the current line,
									// then the selected variables whose level is 0 or the current
									// level, then the keys; a reader of the image has to consume
									// these parts in this order.
									cache.WriteRowHeaderToImage(this.Study.NQ, this.Study.currentLine);
									foreach (SDBVariable v in Variables)
									{
										if (v.level == 0 || v.level == this.Study.NQ)
										{
											cache.WriteVariableToImage(v);
										}
									}
									cache.WriteKeys(this.Study.keys);
								}
							}
						}
					}
					catch
					{
						// A failure while reading one data file closes its reader and is passed on,
						// so BuildCache returns false. The reader is closed only on failure.
						if (d != null)
						{
							d.Close();
						}
						throw;
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (output != null)
					output.Close();
				// Links opened before the try are closed here even when reading failed.
				Study.CloseUsedLinks();
			}
			return true;
		}
		private void CopyFile(String sourceFile, String destinationDirectory)
		{
			File.Copy(sourceFile, Path.Combine(destinationDirectory, Path.GetFileName(sourceFile)), true);
		}
		private void CopyDirectory(String sourceDirectory, String destinationDirectory)
		{
			// The text after the last separator names the copy: copying C:\src\Lib into D:\img
			// creates D:\img\Lib and fills it recursively. A trailing separator gives an empty
			// name, so the contents go into the destination itself.
			String directoryName = sourceDirectory.Substring(sourceDirectory.LastIndexOf(Path.DirectorySeparatorChar) + 1);
			destinationDirectory = Path.Combine(destinationDirectory, directoryName);
			Directory.CreateDirectory(destinationDirectory);
			foreach (String entry in Directory.GetFileSystemEntries(sourceDirectory))
			{
				if (Directory.Exists(entry))
				{
					CopyDirectory(entry, destinationDirectory);
				}
				else
				{
					CopyFile(entry, destinationDirectory);
				}
			}
		}
		private void BuildCotabReader()
		{
			// Copies what is inside the CotabReader folder under SDBPreferences.currentDirectory,
			// not the folder itself, so its files and subfolders land directly in ImageDirectory.
			foreach (String entry in Directory.GetFileSystemEntries(Path.Combine(SDBPreferences.currentDirectory, "CotabReader")))
			{
				if (Directory.Exists(entry))
				{
					CopyDirectory(entry, ImageDirectory);
				}
				else
				{
					CopyFile(entry, ImageDirectory);
				}
			}
		}
		private void BuildImage()
		{
            // Variable errors end the export before any file is written; no message is shown here
            // and the cancel flag stays false.
            Study.CheckVariables(false);
            if (Study.errors.Count > 0)
            {
                return;
            }
			// The reader files are copied before the image study is checked, so they stay in
			// ImageDirectory even when that check fails.
			BuildCotabReader();
			SDBStudy imageStudy = new SDBStudy();
			imageStudy.IsImage = true;
			imageStudy.hasLevels = Study.hasLevels;
			imageStudy.levels = Study.levels;
            imageStudy.Topics.InitFrom(Study.Topics);
            foreach (SDBVariable variable in Variables)
			{
				SDBVariable copyVariable;
				// Each variable is cloned so the source study is left untouched; the clone is made
				// read-only and its run is cleared.
				copyVariable = variable.Clone();
				copyVariable.IsReadOnly = true;
				copyVariable.run = null;
				imageStudy.AddVariable(copyVariable);
				// The topic is re-pointed to the image study's own topic with the same key, built
				// by InitFrom above, so the copy does not refer to the source study's topic
				// objects.
				if (variable.Topic != null)
				{
					copyVariable.Topic = imageStudy.Topics.GetTopic(variable.Topic.Key);
				}
			}
			foreach (String key in Study.labels.Keys)
			{
				imageStudy.AddLabels(key, ((SDBLabels)Study.labels[key]).Clone(key));
			}
			// index is incremented before the default test, so it is the 1-based position of the
			// model: with models A, B and C and B the default, SetDefaultModel receives 2. If
			// several models are marked default, the last one wins.
			Int32 index = 0;
			Int32 defaultModelIndex = -1;
			foreach (Models.SDBModel model in Study.models)
			{
				index++;
				Models.SDBModel copyModel = model.Clone();
				if (model.isDefault)
				{
					copyModel.isDefault = true;
					defaultModelIndex = index;
				}
				imageStudy.AddModel(copyModel);
			}
			if (defaultModelIndex != -1)
				imageStudy.SetDefaultModel(defaultModelIndex);
			foreach (SDBRequestFolder folder in Folders)
			{
				SDBRequestFolder copyFolder = folder.Clone();
				imageStudy.AddFolder(copyFolder);
			}
            // If the assembled study fails its own check, its errors are shown and nothing is
            // saved or written; the cancel flag stays false.
            if (!imageStudy.Check())
            {
                FStudyErrors frs = new FStudyErrors(imageStudy);
                frs.ShowDialog();
                return;
            }
            
			// The definition is saved in the Data subdirectory, where BuildCache then writes the
			// row file named by ImageDataFileName; a failed cache marks the run as canceled so the
			// caller can see it.
			imageStudy.SaveAs(Path.Combine(ImageDirectory, "Data"), 0, Title);
			if (!BuildCache(imageStudy.ImageDataFileName()))
				this._canceled = true;
		}
		#region SDBCollection Member
		/// <summary>
		/// Two display columns: 0 is the date as a short date string and 1 is the title.
		/// </summary>
		protected override int GetCount()
		{
			return 2;
		}
		protected override object GetValue(int index)
		{
			switch (index)
			{
				case 0:
					return Date.ToShortDateString();
				case 1:
					return Title;
				default:
					return null;
			}
		}
		/// <summary>
		/// Only the title can be edited; a value given for column 0 is ignored.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			switch (index)
			{
				case 0:
					break;
				case 1:
					Title = (String)value;
					break;
			}
		}
		/// <summary>
		/// Snapshot taken by StartTransaction. The lists hold the same folder and variable objects,
		/// so Rollback restores which items are selected, not their contents.
		/// </summary>
		private DateTime m_copyDate;
		private String m_copyTitle;
		private String m_copyImageDirectory;
		private List<SDBRequestFolder> m_copyFolders = new List<SDBRequestFolder>();
		private List<SDBVariable> m_copyVariables = new List<SDBVariable>();
		private String m_copyUniverseName;
		/// <summary>
		/// Nested calls are ignored while a transaction is open, so the first snapshot is the one
		/// Rollback returns to.
		/// </summary>
		public override void StartTransaction()
		{
			if (!inTransaction)
			{
				this.m_copyDate = this.Date;
				this.m_copyTitle = this.Title;
				this.m_copyImageDirectory = this.ImageDirectory;
				this.m_copyFolders.AddRange(this.Folders);
				this.m_copyVariables.AddRange(this.Variables);
				this.m_copyUniverseName = this.UniverseName;
				inTransaction = true;
			}
		}
		public override void Commit()
		{
			if (inTransaction)
			{
				m_copyFolders.Clear();
				m_copyVariables.Clear();
				inTransaction = false;
			}
		}
		public override void Rollback()
		{
			if (inTransaction)
			{
				this.Date = this.m_copyDate;
				this.Title = this.m_copyTitle;
				this.ImageDirectory = this.m_copyImageDirectory;
				this.Folders.Clear();
				this.Folders.AddRange(this.m_copyFolders);
				this.Variables.Clear();
				this.Variables.AddRange(this.m_copyVariables);
                this.UniverseName = this.m_copyUniverseName;
				m_copyFolders.Clear();
				m_copyVariables.Clear();
				inTransaction = false;
			}
		}
		/// <summary>
		/// Shallow copy: the clone shares the study and the same folder and variable objects but
		/// gets its own lists, so adding or removing items in one leaves the other alone.
		/// </summary>
		public SDBExportStudyImage Clone()
		{
            SDBExportStudyImage copy = new SDBExportStudyImage(this.Study);
			copy.Date = this.Date;
			copy.Title = this.Title;
            copy.UniverseName = this.UniverseName;
			copy.ImageDirectory = this.ImageDirectory;
			copy.Folders.AddRange(this.Folders);
			copy.Variables.AddRange(this.Variables);
			return copy;
		}
		/// <summary>
		/// Reads the attributes written by ToXML, then resolves the exportVariables and
		/// exportFolders children against the study; items are appended to the current lists, which
		/// are not cleared first.
		/// </summary>
		public void Load(XmlNode xmlExportRequest)
		{
			Date = SDBXmlReader.GetShortDate(xmlExportRequest, "date");
			Title = SDBXmlReader.GetString(xmlExportRequest, "title");
            UniverseName = SDBXmlReader.GetString(xmlExportRequest, "universeName");
			ImageDirectory = SDBXmlReader.GetString(xmlExportRequest, "imageDirectory");
			foreach (XmlNode child in xmlExportRequest.ChildNodes)
			{
				switch (child.Name)
				{
					case "exportVariables":
						LoadExportVariables(child);
						break;
					case "exportFolders":
						LoadFolders(child);
						break;
				}
			}
		}
		/// <summary>
		/// Variable names that the study does not resolve are skipped without notice.
		/// </summary>
		private void LoadExportVariables(XmlNode xmlVariables)
		{
			foreach (XmlNode variableNode in xmlVariables)
			{
				String variableName = SDBXmlReader.GetString(variableNode, "name");
				SDBVariable variable = Study.GetVariableByKey(variableName);
				if (variable != null)
				{
					Variables.Add(variable);
				}
			}
		}
		private void LoadFolders(XmlNode xmlFolders)
		{
			foreach (XmlNode folderNode in xmlFolders)
			{
				String folderName = SDBXmlReader.GetString(folderNode, "name");
				SDBRequestFolder folder = Study.GetFolder(folderName);
				if (folder != null)
				{
					Folders.Add(folder);
				}
			}
		}
		/// <summary>
		/// Variables are saved by name and folders by title; Load looks them up again with
		/// GetVariableByKey and GetFolder, so a round trip works only while those lookups accept
		/// these values.
		/// </summary>
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("exportRequest");
			xmlWriter.WriteAttributeString("date", Date.ToShortDateString());
			xmlWriter.WriteAttributeString("title", Title);
			xmlWriter.WriteAttributeString("universeName", UniverseName);
			xmlWriter.WriteAttributeString("imageDirectory", ImageDirectory);
			xmlWriter.WriteStartElement("exportVariables");
			foreach (SDBVariable variable in Variables)
			{
				xmlWriter.WriteStartElement("variable");
				xmlWriter.WriteAttributeString("name", variable.name);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("exportFolders");
			foreach (SDBRequestFolder folder in Folders)
			{
				xmlWriter.WriteStartElement("folder");
				xmlWriter.WriteAttributeString("name", folder.title);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
		}
		#endregion
		#region IRunningThread members
		private Boolean _started;
		private Boolean _canceled;
		private Boolean _running;
		private Int32 _processed;
		#endregion
	}
	/// <summary>
	/// Untyped list of export requests that delegates to an ArrayList and adds a transaction
	/// snapshot of its membership.
	/// </summary>
	public class SDBExportStudyImageRequests : IList
	{
		private ArrayList m_requests = new ArrayList();
		private ArrayList m_copyRequests = new ArrayList();
		private Boolean m_transaction = false;
		public SDBExportStudyImageRequests()
		{
		}
		#region IList Members
		public bool IsReadOnly
		{
			get { return m_requests.IsReadOnly; }
		}
		public object this[int index]
		{
			get
			{
				return m_requests[index];
			}
			set
			{
				m_requests[index] = value;
			}
		}
		public void RemoveAt(int index)
		{
			m_requests.RemoveAt(index);
		}
		public void Insert(int index, object value)
		{
			m_requests.Insert(index, value);
		}
		public void Remove(object value)
		{
			m_requests.Remove(value);
		}
		public bool Contains(object value)
		{
			return m_requests.Contains(value);
		}
		public void Clear()
		{
			m_requests.Clear();
		}
		public int IndexOf(object value)
		{
			return m_requests.IndexOf(value);
		}
		public int Add(object value)
		{
			return m_requests.Add(value);
		}
		#endregion

		#region ICollection Members

		public bool IsFixedSize
		{
			get { return m_requests.IsFixedSize; }
		}

		public bool IsSynchronized
		{
			get { return m_requests.IsSynchronized; }
		}

		public int Count
		{
			get { return m_requests.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			m_requests.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return m_requests.SyncRoot; }
		}
		#endregion
		#region IEnumerable Members
		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_requests.GetEnumerator();
		}

		#endregion
		#region ITransaction members
		/// <summary>
		/// Copies the element references, so Rollback restores which requests are in the list and
		/// their order, but not changes made inside a request. Every element must be an
		/// SDBExportStudyImage, since the foreach casts each one.
		/// </summary>
		public void StartTransaction()
		{
			if (!m_transaction)
			{
				foreach (SDBExportStudyImage image in m_requests)
				{
					m_copyRequests.Add(image);
				}
				m_transaction = true;
			}
		}
		public void Commit()
		{
			if (m_transaction)
			{
				m_copyRequests.Clear();
				m_transaction = false;
			}
		}
		/// <summary>
		/// Rebuilds the list from the snapshot, dropping requests added since StartTransaction and
		/// restoring those removed.
		/// </summary>
		public void Rollback()
		{
			if (m_transaction)
			{
				m_requests.Clear();
				foreach (SDBExportStudyImage image in m_copyRequests)
				{
					m_requests.Add(image);
				}
				m_copyRequests.Clear();
				m_transaction = false;
			}
		}
		#endregion
	}
}
