/*
 * Tool window for editing a study's topics and applying one of them to a variables list passed in
 * by the caller. On Load it fills the topic list from the study. The context menu inserts, deletes
 * and restyles topics, and Apply hands the selected topic to the variables list. The variables
 * list is refreshed after a deletion so it redraws with the changed topics.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Study;
using Sytaria.SDBGraphics;
using Sytaria.Utils;


namespace Sytaria.Topics
{
	public class FTopics : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private SDBStudy m_study;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonApply;
		private SDBListViewTopics listViewTopics;
		private System.Windows.Forms.ColumnHeader listTopicsCH1;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemTopicAdd;
		private System.Windows.Forms.MenuItem menuItemTopicRemove;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemTopicFont;
		/// <summary>
		/// Variables list owned by the caller; this form only refreshes it and applies topics to
		/// it.
		/// </summary>
		private SDBListViewVariables m_list;

		public FTopics(SDBStudy study, SDBListViewVariables list)
		{
			InitializeComponent();
			// The study is first used by the Load event, so storing it after InitializeComponent
			// is soon enough.
			m_study = study;
			m_list = list;
	}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
	}

									/// <summary>
									/// Required method for Designer support - do not modify
									/// the contents of this method with the code editor.
									/// </summary>
									private void InitializeComponent()
									{
										System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FTopics));
										this.listViewTopics = new Sytaria.Topics.SDBListViewTopics();
										this.listTopicsCH1 = new System.Windows.Forms.ColumnHeader();
										this.contextMenu = new System.Windows.Forms.ContextMenu();
										this.menuItemTopicAdd = new System.Windows.Forms.MenuItem();
										this.menuItemTopicRemove = new System.Windows.Forms.MenuItem();
										this.menuItem1 = new System.Windows.Forms.MenuItem();
										this.menuItemTopicFont = new System.Windows.Forms.MenuItem();
										this.buttonClose = new System.Windows.Forms.Button();
										this.buttonApply = new System.Windows.Forms.Button();
										this.SuspendLayout();
										// 
										// listViewTopics
										// 
										this.listViewTopics.AccessibleDescription = resources.GetString("listViewTopics.AccessibleDescription");
										this.listViewTopics.AccessibleName = resources.GetString("listViewTopics.AccessibleName");
										this.listViewTopics.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewTopics.Alignment")));
										this.listViewTopics.AllowReplace = true;
										this.listViewTopics.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewTopics.Anchor")));
										this.listViewTopics.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewTopics.BackgroundImage")));
										this.listViewTopics.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
					this.listTopicsCH1});
										this.listViewTopics.ContextMenu = this.contextMenu;
										this.listViewTopics.DeleteTagEvent = null;
										this.listViewTopics.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewTopics.Dock")));
										this.listViewTopics.Enabled = ((bool)(resources.GetObject("listViewTopics.Enabled")));
										this.listViewTopics.Find = null;
										this.listViewTopics.Font = ((System.Drawing.Font)(resources.GetObject("listViewTopics.Font")));
										this.listViewTopics.FullRowSelect = true;
										this.listViewTopics.HideSelection = false;
										this.listViewTopics.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewTopics.ImeMode")));
										this.listViewTopics.LabelWrap = ((bool)(resources.GetObject("listViewTopics.LabelWrap")));
										this.listViewTopics.Location = ((System.Drawing.Point)(resources.GetObject("listViewTopics.Location")));
										this.listViewTopics.MeasureItem = null;
										this.listViewTopics.Name = "listViewTopics";
										this.listViewTopics.NewTagEvent = null;
										this.listViewTopics.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewTopics.RightToLeft")));
										this.listViewTopics.selectedColumn = 0;
										this.listViewTopics.Size = ((System.Drawing.Size)(resources.GetObject("listViewTopics.Size")));
										this.listViewTopics.TabIndex = ((int)(resources.GetObject("listViewTopics.TabIndex")));
										this.listViewTopics.Text = resources.GetString("listViewTopics.Text");
										this.listViewTopics.View = System.Windows.Forms.View.Details;
										this.listViewTopics.Visible = ((bool)(resources.GetObject("listViewTopics.Visible")));
										// 
										// listTopicsCH1
										// 
										this.listTopicsCH1.Text = resources.GetString("listTopicsCH1.Text");
										this.listTopicsCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listTopicsCH1.TextAlign")));
										this.listTopicsCH1.Width = ((int)(resources.GetObject("listTopicsCH1.Width")));
										// 
										// contextMenu
										// 
										this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
					this.menuItemTopicAdd,
					this.menuItemTopicRemove,
					this.menuItem1,
					this.menuItemTopicFont});
										this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
										// 
										// menuItemTopicAdd
										// 
										this.menuItemTopicAdd.Enabled = ((bool)(resources.GetObject("menuItemTopicAdd.Enabled")));
										this.menuItemTopicAdd.Index = 0;
										this.menuItemTopicAdd.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTopicAdd.Shortcut")));
										this.menuItemTopicAdd.ShowShortcut = ((bool)(resources.GetObject("menuItemTopicAdd.ShowShortcut")));
										this.menuItemTopicAdd.Text = resources.GetString("menuItemTopicAdd.Text");
										this.menuItemTopicAdd.Visible = ((bool)(resources.GetObject("menuItemTopicAdd.Visible")));
										this.menuItemTopicAdd.Click += new System.EventHandler(this.menuItemTopicAdd_Click);
										// 
										// menuItemTopicRemove
										// 
										this.menuItemTopicRemove.Enabled = ((bool)(resources.GetObject("menuItemTopicRemove.Enabled")));
										this.menuItemTopicRemove.Index = 1;
										this.menuItemTopicRemove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTopicRemove.Shortcut")));
										this.menuItemTopicRemove.ShowShortcut = ((bool)(resources.GetObject("menuItemTopicRemove.ShowShortcut")));
										this.menuItemTopicRemove.Text = resources.GetString("menuItemTopicRemove.Text");
										this.menuItemTopicRemove.Visible = ((bool)(resources.GetObject("menuItemTopicRemove.Visible")));
										this.menuItemTopicRemove.Click += new System.EventHandler(this.menuItemTopicRemove_Click);
										// 
										// menuItem1
										// 
										this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
										this.menuItem1.Index = 2;
										this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
										this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
										this.menuItem1.Text = resources.GetString("menuItem1.Text");
										this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
										// 
										// menuItemTopicFont
										// 
										this.menuItemTopicFont.Enabled = ((bool)(resources.GetObject("menuItemTopicFont.Enabled")));
										this.menuItemTopicFont.Index = 3;
										this.menuItemTopicFont.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTopicFont.Shortcut")));
										this.menuItemTopicFont.ShowShortcut = ((bool)(resources.GetObject("menuItemTopicFont.ShowShortcut")));
										this.menuItemTopicFont.Text = resources.GetString("menuItemTopicFont.Text");
										this.menuItemTopicFont.Visible = ((bool)(resources.GetObject("menuItemTopicFont.Visible")));
										this.menuItemTopicFont.Click += new System.EventHandler(this.menuItemTopicFont_Click);
										// 
										// buttonClose
										// 
										this.buttonClose.AccessibleDescription = resources.GetString("buttonClose.AccessibleDescription");
										this.buttonClose.AccessibleName = resources.GetString("buttonClose.AccessibleName");
										this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonClose.Anchor")));
										this.buttonClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonClose.BackgroundImage")));
										this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
										this.buttonClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonClose.Dock")));
										this.buttonClose.Enabled = ((bool)(resources.GetObject("buttonClose.Enabled")));
										this.buttonClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonClose.FlatStyle")));
										this.buttonClose.Font = ((System.Drawing.Font)(resources.GetObject("buttonClose.Font")));
										this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
										this.buttonClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonClose.ImageAlign")));
										this.buttonClose.ImageIndex = ((int)(resources.GetObject("buttonClose.ImageIndex")));
										this.buttonClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonClose.ImeMode")));
										this.buttonClose.Location = ((System.Drawing.Point)(resources.GetObject("buttonClose.Location")));
										this.buttonClose.Name = "buttonClose";
										this.buttonClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonClose.RightToLeft")));
										this.buttonClose.Size = ((System.Drawing.Size)(resources.GetObject("buttonClose.Size")));
										this.buttonClose.TabIndex = ((int)(resources.GetObject("buttonClose.TabIndex")));
										this.buttonClose.Text = resources.GetString("buttonClose.Text");
										this.buttonClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonClose.TextAlign")));
										this.buttonClose.Visible = ((bool)(resources.GetObject("buttonClose.Visible")));
										this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
										// 
										// buttonApply
										// 
										this.buttonApply.AccessibleDescription = resources.GetString("buttonApply.AccessibleDescription");
										this.buttonApply.AccessibleName = resources.GetString("buttonApply.AccessibleName");
										this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonApply.Anchor")));
										this.buttonApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonApply.BackgroundImage")));
										this.buttonApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonApply.Dock")));
										this.buttonApply.Enabled = ((bool)(resources.GetObject("buttonApply.Enabled")));
										this.buttonApply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonApply.FlatStyle")));
										this.buttonApply.Font = ((System.Drawing.Font)(resources.GetObject("buttonApply.Font")));
										this.buttonApply.Image = ((System.Drawing.Image)(resources.GetObject("buttonApply.Image")));
										this.buttonApply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonApply.ImageAlign")));
										this.buttonApply.ImageIndex = ((int)(resources.GetObject("buttonApply.ImageIndex")));
										this.buttonApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonApply.ImeMode")));
										this.buttonApply.Location = ((System.Drawing.Point)(resources.GetObject("buttonApply.Location")));
										this.buttonApply.Name = "buttonApply";
										this.buttonApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonApply.RightToLeft")));
										this.buttonApply.Size = ((System.Drawing.Size)(resources.GetObject("buttonApply.Size")));
										this.buttonApply.TabIndex = ((int)(resources.GetObject("buttonApply.TabIndex")));
										this.buttonApply.Text = resources.GetString("buttonApply.Text");
										this.buttonApply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonApply.TextAlign")));
										this.buttonApply.Visible = ((bool)(resources.GetObject("buttonApply.Visible")));
										this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
										// 
										// FTopics
										// 
										this.AcceptButton = this.buttonClose;
										this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
										this.AccessibleName = resources.GetString("$this.AccessibleName");
										this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
										this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
										this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
										this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
										this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
										this.CancelButton = this.buttonClose;
										this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
										this.Controls.Add(this.buttonApply);
										this.Controls.Add(this.buttonClose);
										this.Controls.Add(this.listViewTopics);
										this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
										this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
										this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
										this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
										this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
										this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
										this.MaximizeBox = false;
										this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
										this.MinimizeBox = false;
										this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
										this.Name = "FTopics";
										this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
										this.ShowInTaskbar = false;
										this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
										this.Text = resources.GetString("$this.Text");
										this.TopMost = true;
										this.Load += new System.EventHandler(this.FTopics_Load);
										this.ResumeLayout(false);

									}
		#endregion

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItemTopicAdd_Click(object sender, System.EventArgs e)
		{
			listViewTopics.Insert();
		}

		private void menuItemTopicRemove_Click(object sender, System.EventArgs e)
		{
			listViewTopics.Delete();
			m_list.Refresh();
		}

		private void menuItemTopicFont_Click(object sender, System.EventArgs e)
		{
			// Nothing happens without a selection. The dialog starts from the first selected
			// topic's font and colour, and the chosen font and colour go to every selected topic.
			if (listViewTopics.SelectedItems.Count > 0)
			{
				Font font;
				Color color;

				listViewTopics.InitFromSelection(out font,out color);

				FontDialog fontDialog = new FontDialog();
				fontDialog.ShowColor = true;
				fontDialog.Font = font;
				fontDialog.Color = color;

				if (fontDialog.ShowDialog() == DialogResult.OK)
				{
					listViewTopics.SetFont(fontDialog.Font,fontDialog.Color);
					listViewTopics.Refresh();
				}
			}
		}

		private void FTopics_Load(object sender, System.EventArgs e)
		{
			listViewTopics.Load(m_study);
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			SDBTopicData topic = listViewTopics.GetSelection();
			// Apply does nothing when no topic is selected.
			if (topic != null)
			{
				m_list.ApplyTopic(topic);
			}
		}
	}
}
