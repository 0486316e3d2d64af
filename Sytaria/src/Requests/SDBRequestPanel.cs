/*
 * Hosts three panes (folders, request editor, viewer) and switches between them by index 0, 1 and
 * 2. The selected index decides which requests print, preview and export act on. Those requests
 * come from the folder selection on pane 0, or from the current request on panes 1 and 2, and are
 * checked before use. LoadFolders must set the study before DisplayPanel runs, because
 * DisplayPanel reads it.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Misc;
using Sytaria.Presentation;
using Sytaria.Study;

using SDBGraphics;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBRequestPanel : System.Windows.Forms.UserControl
	{
		private Sytaria.Requests.SDBFoldersPanel sdbFoldersPanel;
		private Sytaria.Requests.SDBRequestEditor sdbRequestEditor;
		private Sytaria.Presentation.SDBRequestViewer sdbRequestViewer;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		/// 
		private System.ComponentModel.Container components = null;

		public SDBRequestPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Array positions must match the index values that DisplayPanel, Preview and
			// GetRequestsList compare against.
			m_panes[0] = sdbFoldersPanel;
			m_panes[1] = sdbRequestEditor;
			m_panes[2] = sdbRequestViewer;
			for (int i=0; i<3 ;i++)
			{			
				// Gives each pane a back-reference to this panel, which the designer code left
				// null.
				m_panes[i].requestPanel = this;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SDBRequestPanel));
			this.sdbFoldersPanel = new Sytaria.Requests.SDBFoldersPanel();
			this.sdbRequestEditor = new Sytaria.Requests.SDBRequestEditor();
			this.sdbRequestViewer = new Sytaria.Presentation.SDBRequestViewer();
			this.SuspendLayout();
			// 
			// sdbFoldersPanel
			// 
			this.sdbFoldersPanel.AccessibleDescription = ((string)(resources.GetObject("sdbFoldersPanel.AccessibleDescription")));
			this.sdbFoldersPanel.AccessibleName = ((string)(resources.GetObject("sdbFoldersPanel.AccessibleName")));
			this.sdbFoldersPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sdbFoldersPanel.Anchor")));
			this.sdbFoldersPanel.AutoScroll = ((bool)(resources.GetObject("sdbFoldersPanel.AutoScroll")));
			this.sdbFoldersPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sdbFoldersPanel.AutoScrollMargin")));
			this.sdbFoldersPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sdbFoldersPanel.AutoScrollMinSize")));
			this.sdbFoldersPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sdbFoldersPanel.BackgroundImage")));
			this.sdbFoldersPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sdbFoldersPanel.Dock")));
			this.sdbFoldersPanel.Enabled = ((bool)(resources.GetObject("sdbFoldersPanel.Enabled")));
			this.sdbFoldersPanel.Font = ((System.Drawing.Font)(resources.GetObject("sdbFoldersPanel.Font")));
			this.sdbFoldersPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sdbFoldersPanel.ImeMode")));
			this.sdbFoldersPanel.Location = ((System.Drawing.Point)(resources.GetObject("sdbFoldersPanel.Location")));
			this.sdbFoldersPanel.Name = "sdbFoldersPanel";
			this.sdbFoldersPanel.requestPanel = null;
			this.sdbFoldersPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sdbFoldersPanel.RightToLeft")));
			this.sdbFoldersPanel.Size = ((System.Drawing.Size)(resources.GetObject("sdbFoldersPanel.Size")));
			this.sdbFoldersPanel.TabIndex = ((int)(resources.GetObject("sdbFoldersPanel.TabIndex")));
			this.sdbFoldersPanel.Visible = ((bool)(resources.GetObject("sdbFoldersPanel.Visible")));
			// 
			// sdbRequestEditor
			// 
			this.sdbRequestEditor.AccessibleDescription = ((string)(resources.GetObject("sdbRequestEditor.AccessibleDescription")));
			this.sdbRequestEditor.AccessibleName = ((string)(resources.GetObject("sdbRequestEditor.AccessibleName")));
			this.sdbRequestEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sdbRequestEditor.Anchor")));
			this.sdbRequestEditor.AutoScroll = ((bool)(resources.GetObject("sdbRequestEditor.AutoScroll")));
			this.sdbRequestEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sdbRequestEditor.AutoScrollMargin")));
			this.sdbRequestEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sdbRequestEditor.AutoScrollMinSize")));
			this.sdbRequestEditor.BackColor = System.Drawing.SystemColors.Control;
			this.sdbRequestEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sdbRequestEditor.BackgroundImage")));
			this.sdbRequestEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sdbRequestEditor.Dock")));
			this.sdbRequestEditor.Enabled = ((bool)(resources.GetObject("sdbRequestEditor.Enabled")));
			this.sdbRequestEditor.Font = ((System.Drawing.Font)(resources.GetObject("sdbRequestEditor.Font")));
			this.sdbRequestEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sdbRequestEditor.ImeMode")));
			this.sdbRequestEditor.Location = ((System.Drawing.Point)(resources.GetObject("sdbRequestEditor.Location")));
			this.sdbRequestEditor.Name = "sdbRequestEditor";
			this.sdbRequestEditor.requestPanel = null;
			this.sdbRequestEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sdbRequestEditor.RightToLeft")));
			this.sdbRequestEditor.Size = ((System.Drawing.Size)(resources.GetObject("sdbRequestEditor.Size")));
			this.sdbRequestEditor.TabIndex = ((int)(resources.GetObject("sdbRequestEditor.TabIndex")));
			this.sdbRequestEditor.Visible = ((bool)(resources.GetObject("sdbRequestEditor.Visible")));
			// 
			// sdbRequestViewer
			// 
			this.sdbRequestViewer.AccessibleDescription = ((string)(resources.GetObject("sdbRequestViewer.AccessibleDescription")));
			this.sdbRequestViewer.AccessibleName = ((string)(resources.GetObject("sdbRequestViewer.AccessibleName")));
			this.sdbRequestViewer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sdbRequestViewer.Anchor")));
			this.sdbRequestViewer.AutoScroll = ((bool)(resources.GetObject("sdbRequestViewer.AutoScroll")));
			this.sdbRequestViewer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sdbRequestViewer.AutoScrollMargin")));
			this.sdbRequestViewer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sdbRequestViewer.AutoScrollMinSize")));
			this.sdbRequestViewer.BackColor = System.Drawing.SystemColors.Control;
			this.sdbRequestViewer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sdbRequestViewer.BackgroundImage")));
			this.sdbRequestViewer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sdbRequestViewer.Dock")));
			this.sdbRequestViewer.Enabled = ((bool)(resources.GetObject("sdbRequestViewer.Enabled")));
			this.sdbRequestViewer.Font = ((System.Drawing.Font)(resources.GetObject("sdbRequestViewer.Font")));
			this.sdbRequestViewer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sdbRequestViewer.ImeMode")));
			this.sdbRequestViewer.Location = ((System.Drawing.Point)(resources.GetObject("sdbRequestViewer.Location")));
			this.sdbRequestViewer.Name = "sdbRequestViewer";
			this.sdbRequestViewer.requestPanel = null;
			this.sdbRequestViewer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sdbRequestViewer.RightToLeft")));
			this.sdbRequestViewer.Size = ((System.Drawing.Size)(resources.GetObject("sdbRequestViewer.Size")));
			this.sdbRequestViewer.TabIndex = ((int)(resources.GetObject("sdbRequestViewer.TabIndex")));
			this.sdbRequestViewer.Visible = ((bool)(resources.GetObject("sdbRequestViewer.Visible")));
			// 
			// SDBRequestPanel
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.sdbFoldersPanel);
			this.Controls.Add(this.sdbRequestEditor);
			this.Controls.Add(this.sdbRequestViewer);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SDBRequestPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// 0 means folders, 1 the editor and 2 the viewer.
		/// </summary>
		private int m_selectedIndex = 0;
		private Sytaria.Study.SDBStudy m_study;
		private SDBRequestFolder m_currentFolder;
		public SDBRequestFolder currentFolder
		{
			get
			{
				return m_currentFolder;
			}
			set
			{
				m_currentFolder = value;
			}
		}
		private SDBRequest m_currentRequest;
		public SDBRequest currentRequest
		{
			get
			{
				return m_currentRequest;
			}
			set
			{
				m_currentRequest = value;
			}
		}
		public int selectedIndex
		{
			get
			{
				return m_selectedIndex;
			}
		}

		IRequestPanelPane[] m_panes = new IRequestPanelPane[3];

		/// <summary>
		/// Every pane is refreshed, and only the pane at index gets true. The toolbar update needs
		/// this control to sit inside FMain and the study to be loaded.
		/// </summary>
		public void DisplayPanel(int index)
		{
			for (int i = 0; i < 3; i++)
				m_panes[i].DoRefreshDisplay(i == index);
			m_selectedIndex = index;
			((FMain)TopLevelControl).ShowWorkbookToolbar(true, true, true, m_study.IsImage, m_selectedIndex);
		}

		public void LoadFolders(SDBStudy study)
		{
			m_study = study;
			sdbFoldersPanel.LoadFolders(study);
		}

		/// <summary>
		/// The editor is checked before the folders; the viewer never supplies a list, so null is
		/// returned when neither is visible.
		/// </summary>
		public SDBListView.SDBListView GetActiveList()
		{
			if (sdbRequestEditor.Visible)
				return sdbRequestEditor.GetActiveList();
			if (sdbFoldersPanel.Visible)
				return sdbFoldersPanel.GetActiveList();
			return null;
		}


		public void Locate(SDBListView.SDBErrorMarker marker, SDBError error)
		{
			sdbRequestEditor.Locate(marker, error);
		}

		/// <summary>
		/// Acts as a toggle: from the viewer it goes back to the editor. Otherwise the current
		/// request, which must be set, is checked, and the viewer opens only if that check adds no
		/// errors.
		/// </summary>
		public void Preview()
		{
			if (m_selectedIndex == 2)
				DisplayPanel(1);
			else
			{
				// Errors are cleared first so that only this check's errors are counted.
				m_currentRequest.study.errors.Clear();
				m_currentRequest.Check();
				if (m_currentRequest.study.errors.Count == 0)
				{
					DisplayPanel(2);
				}
				else
				{
					SDBMessages.DisplayError("", "Study.Errors.HasErrors", null);
				}
			}
		}

		/// <summary>
		/// Collects the requests to print or export and checks each one. The first request with
		/// errors shows a message with its title and empties the list, so the callers do nothing.
		/// </summary>
		private ArrayList GetRequestsList()
		{
			ArrayList requestsList = new ArrayList();
			switch (m_selectedIndex)
			{
				case 0: sdbFoldersPanel.SelectedRequests(requestsList); break;
				case 1:
				// Any other index leaves the list empty.
				case 2: if (m_currentRequest != null) requestsList.Add(m_currentRequest); break;
			}
			foreach (SDBRequest request in requestsList)
			{
				// Clearing before each check keeps one request's errors from being blamed on the
				// next.
				m_study.errors.Clear();
				request.Check();
				if (m_study.errors.Count > 0)
				{
					SDBMessages.DisplayError(request.title, "Study.Errors.HasErrors", null);
					requestsList.Clear();
					// The break is required: the list was just cleared, and continuing the foreach
					// over a modified ArrayList would throw.
					break;
				}
			}
			return requestsList;
		}

		public void PrintPreview()
		{
			ArrayList requestsList = GetRequestsList();
			if (requestsList.Count > 0)
				sdbRequestViewer.PrintPreview(requestsList);
		}

		public void Print()
		{
			ArrayList requestsList = GetRequestsList();
			if (requestsList.Count > 0)
				sdbRequestViewer.Print(requestsList);
		}

		public void Export()
		{
			ArrayList requestsList = GetRequestsList();
			if (requestsList.Count > 0)
			{
				SDBRequest request = requestsList[0] as SDBRequest;
				// Only the first request's orientation and printer seed the format dialog, even
				// when several requests are exported.
				FChooseExportFormatDlg dlg = new FChooseExportFormatDlg(new SDBPrintDocument() {
						DefaultPageSettings = { Landscape = request.tableSettingsData.landscape },
						PrinterSettings =  { PrinterName = request.tableSettingsData.Printer },
				});
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					SDBDocumentSettings documentSettings = new SDBDocumentSettings();

					sdbRequestViewer.Export(requestsList, dlg.formatName, dlg.format, documentSettings);
				}
			}
		}

		public override void Refresh()
		{
			// The parameterless refresh is applied to all three panes before the control itself
			// redraws.
			for (int i = 0; i < 3; i++)
				m_panes[i].DoRefreshDisplay();
			base.Refresh();
		}

		public void ReloadPages()
		{
			sdbRequestViewer.ReloadPages();
		}

		public void UpdateVHeader()
		{
			sdbRequestViewer.UpdateVHeader();
		}

		public void SelectedRequests(ArrayList selectedRequests)
		{
			// Requests are added only while the folders pane is selected; otherwise the caller's
			// list is left unchanged.
			if (m_selectedIndex == 0)
				sdbFoldersPanel.SelectedRequests(selectedRequests);
		}
	}
}
