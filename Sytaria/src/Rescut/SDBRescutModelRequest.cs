/*
 * Holds what every rescut model request shares: its date, title and study, exposed to
 * SDBCollection as indexed values. It also holds the progress and cancel flags that a running
 * request updates, which IRunningThread lets a caller read or set. Subclasses supply XML storage,
 * cloning and the actual Execute.
 */
#region Using directives

using System;
using System.Collections;

using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

#endregion

namespace Sytaria.Rescut
	{
	public abstract class SDBRescutModelRequest : SDBCollection, IRunningThread
		{
		#region Fields
	
		protected DateTime		m_date = DateTime.Now;
		protected string		m_title = "";
		protected SDBStudy		m_study;
		
		protected ArrayList		m_dataFile = new ArrayList ();
		protected int			m_processed;
		protected bool			m_canceled;
		protected bool			m_started;
		protected bool			m_running;
		protected int			m_iteration = -1;

		#endregion

		#region Constructor

		public SDBRescutModelRequest (SDBStudy study) {
			m_study = study;
			}

		#endregion
		#region Properties
		
		public SDBStudy			study		{	get {return (m_study);} }
		public string			title		{	get {return (m_title);} 
													set{m_title = value;} 
													}

		#endregion
		#region Collection

		/// <summary>
		/// Three values are reported, but only index 0 (the short date) and index 1 (the title)
		/// return data; any other index gives null.
		/// </summary>
		protected override int GetCount() {
			return (3);
			}

		protected override Object GetValue (int index) {
			switch (index) {
				case 0 :	return m_date.ToShortDateString ();
				case 1 :	return m_title;
				}
			return (null);
			}

		/// <summary>
		/// Only the title is writable; a value set at index 0 is ignored.
		/// </summary>
		protected override void SetValue (int index, Object value) {
			switch (index) {
				case 0 :	break;
				case 1 :	m_title = (string)value; return;
				}
			}

		#endregion
		#region XMLStorage
		
		public abstract void ToXML (System.Xml.XmlTextWriter xmlWriter);
		public abstract void Load (System.Xml.XmlNode	xmlRescutModelRequest);
		#endregion
		#region Clonage

		public abstract SDBRescutModelRequest Clone ();

		#endregion
		#region IRunningThread members - Gestion asynchrone du rescut

		public int Iteration () {return m_iteration;}
		public int Processed () {return m_processed;}
		/// <summary>
		/// This only raises a flag. Execute polls m_canceled between records and between passes.
		/// </summary>
		public void Canceled () {m_canceled = true;}
		public bool IsCanceled () {return m_canceled;}
		public bool Started () {return m_started;}
		public bool Running () {return m_running;}
		#endregion
		#region Execute
		
		public abstract void Execute ();

		/// <summary>
		/// Stores the file list, resets run state, then shows the execution dialog modally on this
		/// request, so the call returns only when the dialog closes.
		/// </summary>
		public void Execute (ArrayList dataFiles) {
			m_dataFile = dataFiles;
			m_canceled = false;
			m_started = false;
			m_running = false;
			m_processed = 0;
			FRequestExecutionDlg Dialog = new Sytaria.Misc.FRequestExecutionDlg(this, "");
			Dialog.ShowDialog();
			}

		#endregion
		}
	}
