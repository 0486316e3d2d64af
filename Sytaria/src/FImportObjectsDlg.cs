/*
 * A folder browser for importing objects: picking a folder in the tree loads its studies, and the
 * first study is selected automatically, which calls LoadObjects with that study's Tag path.
 * Subclasses override LoadObjects to fill the checkable item list. On OK, if OnPreOK agrees, the
 * Tag of each checked item goes to the import worker. The default worker sends each one back to
 * this dialog's virtual ImportItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Study;

namespace Sytaria
{
	public class FImportObjectsDlg : SDBExcelLikeDlg
	{
		private SDBDirectoryTree treeViewDirectory;
		private System.Windows.Forms.Panel panelRight;
		protected SDBDirectoryStudiesList listViewStudies;
		protected System.Windows.Forms.ListView listViewItems;
		private System.Windows.Forms.Splitter splitterV;
		private System.Windows.Forms.Splitter splitterH;
		protected SDBStudy m_study;
		/// <summary>
		/// Gets the Tag of each checked item when OK is pressed.
		/// </summary>
		protected ISDBImportObjectsWorker m_worker;
		private System.ComponentModel.Container components = null;

		public FImportObjectsDlg()
		{
			InitializeComponent();
			m_study = null;
			m_worker = new SDBDefaultImportObjectsWorker(this);
		}

		public FImportObjectsDlg(SDBStudy study)
		{
			InitializeComponent();
			m_study = study;
			m_worker = new SDBDefaultImportObjectsWorker(this);
		}

		public FImportObjectsDlg(SDBStudy study, ISDBImportObjectsWorker worker)
		{
			InitializeComponent();
			m_study = study;
			m_worker = worker;
		}

		///
		/// Clean up any resources being used.
		///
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

		///
		/// Required method for Designer support
		///
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FImportObjectsDlg));
			this.treeViewDirectory = new SDBListView.SDBDirectoryTree();
			this.splitterV = new System.Windows.Forms.Splitter();
			this.panelRight = new System.Windows.Forms.Panel();
			this.listViewItems = new System.Windows.Forms.ListView();
			this.splitterH = new System.Windows.Forms.Splitter();
			this.listViewStudies = new Sytaria.Study.SDBDirectoryStudiesList();
			this.panelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeViewDirectory
			// 
			this.treeViewDirectory.AccessibleDescription = resources.GetString("treeViewDirectory.AccessibleDescription");
			this.treeViewDirectory.AccessibleName = resources.GetString("treeViewDirectory.AccessibleName");
			this.treeViewDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeViewDirectory.Anchor")));
			this.treeViewDirectory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeViewDirectory.BackgroundImage")));
			this.treeViewDirectory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeViewDirectory.Dock")));
			this.treeViewDirectory.Enabled = ((bool)(resources.GetObject("treeViewDirectory.Enabled")));
			this.treeViewDirectory.Font = ((System.Drawing.Font)(resources.GetObject("treeViewDirectory.Font")));
			this.treeViewDirectory.HideSelection = false;
			this.treeViewDirectory.ImageIndex = ((int)(resources.GetObject("treeViewDirectory.ImageIndex")));
			this.treeViewDirectory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeViewDirectory.ImeMode")));
			this.treeViewDirectory.Indent = ((int)(resources.GetObject("treeViewDirectory.Indent")));
			this.treeViewDirectory.ItemHeight = ((int)(resources.GetObject("treeViewDirectory.ItemHeight")));
			this.treeViewDirectory.Location = ((System.Drawing.Point)(resources.GetObject("treeViewDirectory.Location")));
			this.treeViewDirectory.Name = "treeViewDirectory";
			this.treeViewDirectory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeViewDirectory.RightToLeft")));
			this.treeViewDirectory.SelectedImageIndex = ((int)(resources.GetObject("treeViewDirectory.SelectedImageIndex")));
			this.treeViewDirectory.Size = ((System.Drawing.Size)(resources.GetObject("treeViewDirectory.Size")));
			this.treeViewDirectory.TabIndex = ((int)(resources.GetObject("treeViewDirectory.TabIndex")));
			this.treeViewDirectory.Text = resources.GetString("treeViewDirectory.Text");
			this.treeViewDirectory.Visible = ((bool)(resources.GetObject("treeViewDirectory.Visible")));
			this.treeViewDirectory.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDirectory_AfterSelect);
			// 
			// splitterV
			// 
			this.splitterV.AccessibleDescription = resources.GetString("splitterV.AccessibleDescription");
			this.splitterV.AccessibleName = resources.GetString("splitterV.AccessibleName");
			this.splitterV.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterV.Anchor")));
			this.splitterV.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterV.BackgroundImage")));
			this.splitterV.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterV.Dock")));
			this.splitterV.Enabled = ((bool)(resources.GetObject("splitterV.Enabled")));
			this.splitterV.Font = ((System.Drawing.Font)(resources.GetObject("splitterV.Font")));
			this.splitterV.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterV.ImeMode")));
			this.splitterV.Location = ((System.Drawing.Point)(resources.GetObject("splitterV.Location")));
			this.splitterV.MinExtra = ((int)(resources.GetObject("splitterV.MinExtra")));
			this.splitterV.MinSize = ((int)(resources.GetObject("splitterV.MinSize")));
			this.splitterV.Name = "splitterV";
			this.splitterV.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterV.RightToLeft")));
			this.splitterV.Size = ((System.Drawing.Size)(resources.GetObject("splitterV.Size")));
			this.splitterV.TabIndex = ((int)(resources.GetObject("splitterV.TabIndex")));
			this.splitterV.TabStop = false;
			this.splitterV.Visible = ((bool)(resources.GetObject("splitterV.Visible")));
			// 
			// panelRight
			// 
			this.panelRight.AccessibleDescription = resources.GetString("panelRight.AccessibleDescription");
			this.panelRight.AccessibleName = resources.GetString("panelRight.AccessibleName");
			this.panelRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelRight.Anchor")));
			this.panelRight.AutoScroll = ((bool)(resources.GetObject("panelRight.AutoScroll")));
			this.panelRight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelRight.AutoScrollMargin")));
			this.panelRight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelRight.AutoScrollMinSize")));
			this.panelRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelRight.BackgroundImage")));
			this.panelRight.Controls.Add(this.listViewItems);
			this.panelRight.Controls.Add(this.splitterH);
			this.panelRight.Controls.Add(this.listViewStudies);
			this.panelRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelRight.Dock")));
			this.panelRight.Enabled = ((bool)(resources.GetObject("panelRight.Enabled")));
			this.panelRight.Font = ((System.Drawing.Font)(resources.GetObject("panelRight.Font")));
			this.panelRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelRight.ImeMode")));
			this.panelRight.Location = ((System.Drawing.Point)(resources.GetObject("panelRight.Location")));
			this.panelRight.Name = "panelRight";
			this.panelRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelRight.RightToLeft")));
			this.panelRight.Size = ((System.Drawing.Size)(resources.GetObject("panelRight.Size")));
			this.panelRight.TabIndex = ((int)(resources.GetObject("panelRight.TabIndex")));
			this.panelRight.Text = resources.GetString("panelRight.Text");
			this.panelRight.Visible = ((bool)(resources.GetObject("panelRight.Visible")));
			// 
			// listViewItems
			// 
			this.listViewItems.AccessibleDescription = resources.GetString("listViewItems.AccessibleDescription");
			this.listViewItems.AccessibleName = resources.GetString("listViewItems.AccessibleName");
			this.listViewItems.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewItems.Alignment")));
			this.listViewItems.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewItems.Anchor")));
			this.listViewItems.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewItems.BackgroundImage")));
			this.listViewItems.CheckBoxes = true;
			this.listViewItems.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewItems.Dock")));
			this.listViewItems.Enabled = ((bool)(resources.GetObject("listViewItems.Enabled")));
			this.listViewItems.Font = ((System.Drawing.Font)(resources.GetObject("listViewItems.Font")));
			this.listViewItems.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listViewItems.FullRowSelect = true;
			this.listViewItems.HideSelection = false;
			this.listViewItems.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewItems.ImeMode")));
			this.listViewItems.LabelWrap = ((bool)(resources.GetObject("listViewItems.LabelWrap")));
			this.listViewItems.Location = ((System.Drawing.Point)(resources.GetObject("listViewItems.Location")));
			this.listViewItems.MultiSelect = false;
			this.listViewItems.Name = "listViewItems";
			this.listViewItems.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewItems.RightToLeft")));
			this.listViewItems.Size = ((System.Drawing.Size)(resources.GetObject("listViewItems.Size")));
			this.listViewItems.TabIndex = ((int)(resources.GetObject("listViewItems.TabIndex")));
			this.listViewItems.Text = resources.GetString("listViewItems.Text");
			this.listViewItems.View = System.Windows.Forms.View.Details;
			this.listViewItems.Visible = ((bool)(resources.GetObject("listViewItems.Visible")));
			this.listViewItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewItems_ItemCheck);
			// 
			// splitterH
			// 
			this.splitterH.AccessibleDescription = resources.GetString("splitterH.AccessibleDescription");
			this.splitterH.AccessibleName = resources.GetString("splitterH.AccessibleName");
			this.splitterH.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterH.Anchor")));
			this.splitterH.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterH.BackgroundImage")));
			this.splitterH.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterH.Dock")));
			this.splitterH.Enabled = ((bool)(resources.GetObject("splitterH.Enabled")));
			this.splitterH.Font = ((System.Drawing.Font)(resources.GetObject("splitterH.Font")));
			this.splitterH.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterH.ImeMode")));
			this.splitterH.Location = ((System.Drawing.Point)(resources.GetObject("splitterH.Location")));
			this.splitterH.MinExtra = ((int)(resources.GetObject("splitterH.MinExtra")));
			this.splitterH.MinSize = ((int)(resources.GetObject("splitterH.MinSize")));
			this.splitterH.Name = "splitterH";
			this.splitterH.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterH.RightToLeft")));
			this.splitterH.Size = ((System.Drawing.Size)(resources.GetObject("splitterH.Size")));
			this.splitterH.TabIndex = ((int)(resources.GetObject("splitterH.TabIndex")));
			this.splitterH.TabStop = false;
			this.splitterH.Visible = ((bool)(resources.GetObject("splitterH.Visible")));
			// 
			// listViewStudies
			// 
			this.listViewStudies.AccessibleDescription = resources.GetString("listViewStudies.AccessibleDescription");
			this.listViewStudies.AccessibleName = resources.GetString("listViewStudies.AccessibleName");
			this.listViewStudies.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewStudies.Alignment")));
			this.listViewStudies.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewStudies.Anchor")));
			this.listViewStudies.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewStudies.BackgroundImage")));
			this.listViewStudies.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewStudies.Dock")));
			this.listViewStudies.Enabled = ((bool)(resources.GetObject("listViewStudies.Enabled")));
			this.listViewStudies.Font = ((System.Drawing.Font)(resources.GetObject("listViewStudies.Font")));
			this.listViewStudies.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listViewStudies.FullRowSelect = true;
			this.listViewStudies.HideSelection = false;
			this.listViewStudies.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewStudies.ImeMode")));
			this.listViewStudies.LabelWrap = ((bool)(resources.GetObject("listViewStudies.LabelWrap")));
			this.listViewStudies.Location = ((System.Drawing.Point)(resources.GetObject("listViewStudies.Location")));
			this.listViewStudies.MultiSelect = false;
			this.listViewStudies.Name = "listViewStudies";
			this.listViewStudies.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewStudies.RightToLeft")));
			this.listViewStudies.Size = ((System.Drawing.Size)(resources.GetObject("listViewStudies.Size")));
			this.listViewStudies.TabIndex = ((int)(resources.GetObject("listViewStudies.TabIndex")));
			this.listViewStudies.Text = resources.GetString("listViewStudies.Text");
			this.listViewStudies.View = System.Windows.Forms.View.Details;
			this.listViewStudies.Visible = ((bool)(resources.GetObject("listViewStudies.Visible")));
			this.listViewStudies.SelectedIndexChanged += new System.EventHandler(this.listViewStudies_SelectedIndexChanged);
			// 
			// FImportObjectsDlg
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.splitterV);
			this.Controls.Add(this.treeViewDirectory);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FImportObjectsDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FImportModelsDlg_Load);
			this.Controls.SetChildIndex(this.treeViewDirectory, 0);
			this.Controls.SetChildIndex(this.splitterV, 0);
			this.Controls.SetChildIndex(this.panelRight, 0);
			this.panelRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void FImportModelsDlg_Load(object sender, System.EventArgs e)
		{
			treeViewDirectory.Load();
		}

		/// <summary>
		/// The item list is cleared first so that objects from the previous study do not stay
		/// listed. Selecting the first study fires SelectedIndexChanged, which loads that study's
		/// objects. A folder with no studies leaves the list empty.
		/// </summary>
		protected void treeViewDirectory_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			string path = (string)e.Node.Tag;
			listViewItems.Items.Clear();
			listViewStudies.Load(path);
			if(listViewStudies.Items.Count > 0)
			{
				listViewStudies.Items[0].Selected = true;
			}
		}

		private void listViewStudies_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndexChanged also fires when the selection is cleared, so an empty selection
			// is ignored.
			if(listViewStudies.SelectedIndices.Count > 0)
			{
				ListViewItem item = listViewStudies.SelectedItems[0];
				LoadObjects((string)item.Tag);
			}
		}

		/// <summary>
		/// Overrides put each item's import payload in its Tag, which OnOK hands to the worker.
		/// </summary>
		protected virtual void LoadObjects(string path)
		{
		}

		protected virtual bool OnPreOK()
		{
			return true;
		}
		protected override bool OnOK()
		{
			// If OnPreOK returns false, nothing is imported, but the method still returns true.
			if(OnPreOK())
			{
				foreach(ListViewItem item in listViewItems.Items)
				{
					if(item.Checked)
					{
						m_worker.ImportItem(item.Tag);
					}
				}
			}
			return true;
		}

		protected virtual void ImportItem(object item)
		{
		}

		/// <summary>
		/// Gets the item's state before the change, because the ItemCheck event fires before
		/// Checked is updated.
		/// </summary>
		protected virtual void ItemCheck(int index, System.Windows.Forms.CheckState newState)
		{
		}

		private void listViewItems_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			this.ItemCheck(e.Index, e.NewValue);
		}

		private class SDBDefaultImportObjectsWorker : ISDBImportObjectsWorker
		{
			private FImportObjectsDlg m_dlg;
			public SDBDefaultImportObjectsWorker(FImportObjectsDlg dlg)
			{
				m_dlg = dlg;
			}
			public void ImportItem(object item)
			{
				if(m_dlg != null)
				{
					m_dlg.ImportItem(item);
				}
			}
		}
	}
}
