/*
 * A WinForms user control that edits header/footer data in a details list view, where column 0 is
 * the line and columns 1 to 3 are its cells. Setting data or raising Load passes the data object
 * to the list view and applies its back color. The context menu shows different commands depending
 * on the selected column. Each cell or line handler asks the list view for the current line and
 * column with GetCurrentTag and changes the line data in place, either directly or through a modal
 * dialog. It then refreshes the list view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sytaria.Presentation.Data;
using Sytaria.Presentation.Expressions;

namespace Sytaria.Presentation
{
	public class SDBUCHeaderFooterEditor : System.Windows.Forms.UserControl
	{
		private SDBListViewHeaderFooter listView;
		private System.Windows.Forms.ColumnHeader listViewCH1;
		private System.Windows.Forms.ColumnHeader listViewCH2;
		private System.Windows.Forms.ColumnHeader listViewCH3;
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SDBUCHeaderFooterEditor()
		{
			// Cet appel est requis par le Concepteur Windows Form.
			InitializeComponent();
		}

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SDBUCHeaderFooterEditor));
			this.listView = new SDBListViewHeaderFooter();
			this.listViewCH0 = new System.Windows.Forms.ColumnHeader();
			this.listViewCH1 = new System.Windows.Forms.ColumnHeader();
			this.listViewCH2 = new System.Windows.Forms.ColumnHeader();
			this.listViewCH3 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemInsert = new System.Windows.Forms.MenuItem();
			this.menuItemInsertLogo = new System.Windows.Forms.MenuItem();
			this.menuItemEdit = new System.Windows.Forms.MenuItem();
			this.menuItemReset = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItemSep = new System.Windows.Forms.MenuItem();
			this.menuItemHeight = new System.Windows.Forms.MenuItem();
			this.menuItemFont = new System.Windows.Forms.MenuItem();
			this.menuItemAlignment = new System.Windows.Forms.MenuItem();
			this.menuItemHAlignment = new System.Windows.Forms.MenuItem();
			this.menuItemAlignmentLeft = new System.Windows.Forms.MenuItem();
			this.menuItemAlignmentCenter = new System.Windows.Forms.MenuItem();
			this.menuItemAlignmentRight = new System.Windows.Forms.MenuItem();
			this.menuItemVAlignment = new System.Windows.Forms.MenuItem();
			this.menuItemAlignmentTop = new System.Windows.Forms.MenuItem();
			this.menuItemAlignmentMiddle = new System.Windows.Forms.MenuItem();
			this.menuItemAlignmentBottom = new System.Windows.Forms.MenuItem();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.AccessibleDescription = resources.GetString("listView.AccessibleDescription");
			this.listView.AccessibleName = resources.GetString("listView.AccessibleName");
			this.listView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listView.Alignment")));
			this.listView.AllowReplace = true;
			this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listView.Anchor")));
			this.listView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listView.BackgroundImage")));
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.listViewCH0,
            this.listViewCH1,
            this.listViewCH2,
            this.listViewCH3});
			this.listView.ContextMenu = this.contextMenu;
			this.listView.DeleteTagEvent = null;
			this.listView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listView.Dock")));
			this.listView.Enabled = ((bool)(resources.GetObject("listView.Enabled")));
			this.listView.Find = null;
			this.listView.Font = ((System.Drawing.Font)(resources.GetObject("listView.Font")));
			this.listView.FullRowSelect = true;
			this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listView.ImeMode")));
			this.listView.LabelWrap = ((bool)(resources.GetObject("listView.LabelWrap")));
			this.listView.Location = ((System.Drawing.Point)(resources.GetObject("listView.Location")));
			this.listView.MeasureItem = null;
			this.listView.Name = "listView";
			this.listView.NewTagEvent = null;
			this.listView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listView.RightToLeft")));
			this.listView.selectedColumn = 0;
			this.listView.Size = ((System.Drawing.Size)(resources.GetObject("listView.Size")));
			this.listView.TabIndex = ((int)(resources.GetObject("listView.TabIndex")));
			this.listView.Text = resources.GetString("listView.Text");
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.Visible = ((bool)(resources.GetObject("listView.Visible")));
			this.listView.Resize += new EventHandler(this.listView_Resize);
			// 
			// listViewCH0
			// 
			this.listViewCH0.Text = resources.GetString("listViewCH0.Text");
			this.listViewCH0.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listViewCH0.TextAlign")));
			this.listViewCH0.Width = ((int)(resources.GetObject("listViewCH0.Width")));
			// 
			// listViewCH1
			// 
			this.listViewCH1.Text = resources.GetString("listViewCH1.Text");
			this.listViewCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listViewCH1.TextAlign")));
			this.listViewCH1.Width = ((int)(resources.GetObject("listViewCH1.Width")));
			// 
			// listViewCH2
			// 
			this.listViewCH2.Text = resources.GetString("listViewCH2.Text");
			this.listViewCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listViewCH2.TextAlign")));
			this.listViewCH2.Width = ((int)(resources.GetObject("listViewCH2.Width")));
			// 
			// listViewCH3
			// 
			this.listViewCH3.Text = resources.GetString("listViewCH3.Text");
			this.listViewCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listViewCH3.TextAlign")));
			this.listViewCH3.Width = ((int)(resources.GetObject("listViewCH3.Width")));
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemInsert,
            this.menuItemInsertLogo,
            this.menuItemEdit,
            this.menuItemReset,
            this.menuItemDelete,
            this.menuItemSep,
            this.menuItemHeight,
            this.menuItemFont,
            this.menuItemAlignment});
			this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// menuItemInsert
			// 
			this.menuItemInsert.Enabled = ((bool)(resources.GetObject("menuItemInsert.Enabled")));
			this.menuItemInsert.Index = 0;
			this.menuItemInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemInsert.Shortcut")));
			this.menuItemInsert.ShowShortcut = ((bool)(resources.GetObject("menuItemInsert.ShowShortcut")));
			this.menuItemInsert.Text = resources.GetString("menuItemInsert.Text");
			this.menuItemInsert.Visible = ((bool)(resources.GetObject("menuItemInsert.Visible")));
			this.menuItemInsert.Click += new System.EventHandler(this.menuItemInsert_Click);
			// 
			// menuItemInsertLogo
			// 
			this.menuItemInsertLogo.Enabled = ((bool)(resources.GetObject("menuItemInsertLogo.Enabled")));
			this.menuItemInsertLogo.Index = 1;
			this.menuItemInsertLogo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemInsertLogo.Shortcut")));
			this.menuItemInsertLogo.ShowShortcut = ((bool)(resources.GetObject("menuItemInsertLogo.ShowShortcut")));
			this.menuItemInsertLogo.Text = resources.GetString("menuItemInsertLogo.Text");
			this.menuItemInsertLogo.Visible = ((bool)(resources.GetObject("menuItemInsertLogo.Visible")));
			this.menuItemInsertLogo.Click += new System.EventHandler(this.menuItemInsertLogo_Click);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Enabled = ((bool)(resources.GetObject("menuItemEdit.Enabled")));
			this.menuItemEdit.Index = 2;
			this.menuItemEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemEdit.Shortcut")));
			this.menuItemEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemEdit.ShowShortcut")));
			this.menuItemEdit.Text = resources.GetString("menuItemEdit.Text");
			this.menuItemEdit.Visible = ((bool)(resources.GetObject("menuItemEdit.Visible")));
			this.menuItemEdit.Click += new System.EventHandler(this.menuItemEdit_Click);
			// 
			// menuItemReset
			// 
			this.menuItemReset.Enabled = ((bool)(resources.GetObject("menuItemReset.Enabled")));
			this.menuItemReset.Index = 3;
			this.menuItemReset.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemReset.Shortcut")));
			this.menuItemReset.ShowShortcut = ((bool)(resources.GetObject("menuItemReset.ShowShortcut")));
			this.menuItemReset.Text = resources.GetString("menuItemReset.Text");
			this.menuItemReset.Visible = ((bool)(resources.GetObject("menuItemReset.Visible")));
			this.menuItemReset.Click += new System.EventHandler(this.menuItemReset_Click);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Enabled = ((bool)(resources.GetObject("menuItemDelete.Enabled")));
			this.menuItemDelete.Index = 4;
			this.menuItemDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDelete.Shortcut")));
			this.menuItemDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemDelete.ShowShortcut")));
			this.menuItemDelete.Text = resources.GetString("menuItemDelete.Text");
			this.menuItemDelete.Visible = ((bool)(resources.GetObject("menuItemDelete.Visible")));
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// menuItemSep
			// 
			this.menuItemSep.Enabled = ((bool)(resources.GetObject("menuItemSep.Enabled")));
			this.menuItemSep.Index = 5;
			this.menuItemSep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSep.Shortcut")));
			this.menuItemSep.ShowShortcut = ((bool)(resources.GetObject("menuItemSep.ShowShortcut")));
			this.menuItemSep.Text = resources.GetString("menuItemSep.Text");
			this.menuItemSep.Visible = ((bool)(resources.GetObject("menuItemSep.Visible")));
			// 
			// menuItemHeight
			// 
			this.menuItemHeight.Enabled = ((bool)(resources.GetObject("menuItemHeight.Enabled")));
			this.menuItemHeight.Index = 6;
			this.menuItemHeight.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemHeight.Shortcut")));
			this.menuItemHeight.ShowShortcut = ((bool)(resources.GetObject("menuItemHeight.ShowShortcut")));
			this.menuItemHeight.Text = resources.GetString("menuItemHeight.Text");
			this.menuItemHeight.Visible = ((bool)(resources.GetObject("menuItemHeight.Visible")));
			this.menuItemHeight.Click += new System.EventHandler(this.menuItemHeight_Click);
			// 
			// menuItemFont
			// 
			this.menuItemFont.Enabled = ((bool)(resources.GetObject("menuItemFont.Enabled")));
			this.menuItemFont.Index = 7;
			this.menuItemFont.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFont.Shortcut")));
			this.menuItemFont.ShowShortcut = ((bool)(resources.GetObject("menuItemFont.ShowShortcut")));
			this.menuItemFont.Text = resources.GetString("menuItemFont.Text");
			this.menuItemFont.Visible = ((bool)(resources.GetObject("menuItemFont.Visible")));
			this.menuItemFont.Click += new System.EventHandler(this.menuItemFont_Click);
			// 
			// menuItemAlignment
			// 
			this.menuItemAlignment.Enabled = ((bool)(resources.GetObject("menuItemAlignment.Enabled")));
			this.menuItemAlignment.Index = 8;
			this.menuItemAlignment.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHAlignment,
            this.menuItemVAlignment});
			this.menuItemAlignment.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAlignment.Shortcut")));
			this.menuItemAlignment.ShowShortcut = ((bool)(resources.GetObject("menuItemAlignment.ShowShortcut")));
			this.menuItemAlignment.Text = resources.GetString("menuItemAlignment.Text");
			this.menuItemAlignment.Visible = ((bool)(resources.GetObject("menuItemAlignment.Visible")));
			// 
			// menuItemHAlignment
			// 
			this.menuItemHAlignment.Enabled = ((bool)(resources.GetObject("menuItemHAlignment.Enabled")));
			this.menuItemHAlignment.Index = 0;
			this.menuItemHAlignment.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAlignmentLeft,
            this.menuItemAlignmentCenter,
            this.menuItemAlignmentRight});
			this.menuItemHAlignment.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemHAlignment.Shortcut")));
			this.menuItemHAlignment.ShowShortcut = ((bool)(resources.GetObject("menuItemHAlignment.ShowShortcut")));
			this.menuItemHAlignment.Text = resources.GetString("menuItemHAlignment.Text");
			this.menuItemHAlignment.Visible = ((bool)(resources.GetObject("menuItemHAlignment.Visible")));
			// 
			// menuItemAlignmentLeft
			// 
			this.menuItemAlignmentLeft.Enabled = ((bool)(resources.GetObject("menuItemAlignmentLeft.Enabled")));
			this.menuItemAlignmentLeft.Index = 0;
			this.menuItemAlignmentLeft.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAlignmentLeft.Shortcut")));
			this.menuItemAlignmentLeft.ShowShortcut = ((bool)(resources.GetObject("menuItemAlignmentLeft.ShowShortcut")));
			this.menuItemAlignmentLeft.Text = resources.GetString("menuItemAlignmentLeft.Text");
			this.menuItemAlignmentLeft.Visible = ((bool)(resources.GetObject("menuItemAlignmentLeft.Visible")));
			this.menuItemAlignmentLeft.Click += new System.EventHandler(this.menuItemAlignmentLeft_Click);
			// 
			// menuItemAlignmentCenter
			// 
			this.menuItemAlignmentCenter.Enabled = ((bool)(resources.GetObject("menuItemAlignmentCenter.Enabled")));
			this.menuItemAlignmentCenter.Index = 1;
			this.menuItemAlignmentCenter.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAlignmentCenter.Shortcut")));
			this.menuItemAlignmentCenter.ShowShortcut = ((bool)(resources.GetObject("menuItemAlignmentCenter.ShowShortcut")));
			this.menuItemAlignmentCenter.Text = resources.GetString("menuItemAlignmentCenter.Text");
			this.menuItemAlignmentCenter.Visible = ((bool)(resources.GetObject("menuItemAlignmentCenter.Visible")));
			this.menuItemAlignmentCenter.Click += new System.EventHandler(this.menuItemAlignmentCenter_Click);
			// 
			// menuItemAlignmentRight
			// 
			this.menuItemAlignmentRight.Enabled = ((bool)(resources.GetObject("menuItemAlignmentRight.Enabled")));
			this.menuItemAlignmentRight.Index = 2;
			this.menuItemAlignmentRight.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAlignmentRight.Shortcut")));
			this.menuItemAlignmentRight.ShowShortcut = ((bool)(resources.GetObject("menuItemAlignmentRight.ShowShortcut")));
			this.menuItemAlignmentRight.Text = resources.GetString("menuItemAlignmentRight.Text");
			this.menuItemAlignmentRight.Visible = ((bool)(resources.GetObject("menuItemAlignmentRight.Visible")));
			this.menuItemAlignmentRight.Click += new System.EventHandler(this.menuItemAlignmentRight_Click);
			// 
			// menuItemVAlignment
			// 
			this.menuItemVAlignment.Enabled = ((bool)(resources.GetObject("menuItemVAlignment.Enabled")));
			this.menuItemVAlignment.Index = 1;
			this.menuItemVAlignment.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAlignmentTop,
            this.menuItemAlignmentMiddle,
            this.menuItemAlignmentBottom});
			this.menuItemVAlignment.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemVAlignment.Shortcut")));
			this.menuItemVAlignment.ShowShortcut = ((bool)(resources.GetObject("menuItemVAlignment.ShowShortcut")));
			this.menuItemVAlignment.Text = resources.GetString("menuItemVAlignment.Text");
			this.menuItemVAlignment.Visible = ((bool)(resources.GetObject("menuItemVAlignment.Visible")));
			// 
			// menuItemAlignmentTop
			// 
			this.menuItemAlignmentTop.Enabled = ((bool)(resources.GetObject("menuItemAlignmentTop.Enabled")));
			this.menuItemAlignmentTop.Index = 0;
			this.menuItemAlignmentTop.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAlignmentTop.Shortcut")));
			this.menuItemAlignmentTop.ShowShortcut = ((bool)(resources.GetObject("menuItemAlignmentTop.ShowShortcut")));
			this.menuItemAlignmentTop.Text = resources.GetString("menuItemAlignmentTop.Text");
			this.menuItemAlignmentTop.Visible = ((bool)(resources.GetObject("menuItemAlignmentTop.Visible")));
			this.menuItemAlignmentTop.Click += new System.EventHandler(this.menuItemAlignmentTop_Click);
			// 
			// menuItemAlignmentMiddle
			// 
			this.menuItemAlignmentMiddle.Enabled = ((bool)(resources.GetObject("menuItemAlignmentMiddle.Enabled")));
			this.menuItemAlignmentMiddle.Index = 1;
			this.menuItemAlignmentMiddle.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAlignmentMiddle.Shortcut")));
			this.menuItemAlignmentMiddle.ShowShortcut = ((bool)(resources.GetObject("menuItemAlignmentMiddle.ShowShortcut")));
			this.menuItemAlignmentMiddle.Text = resources.GetString("menuItemAlignmentMiddle.Text");
			this.menuItemAlignmentMiddle.Visible = ((bool)(resources.GetObject("menuItemAlignmentMiddle.Visible")));
			this.menuItemAlignmentMiddle.Click += new System.EventHandler(this.menuItemAlignmentMiddle_Click);
			// 
			// menuItemAlignmentBottom
			// 
			this.menuItemAlignmentBottom.Enabled = ((bool)(resources.GetObject("menuItemAlignmentBottom.Enabled")));
			this.menuItemAlignmentBottom.Index = 2;
			this.menuItemAlignmentBottom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAlignmentBottom.Shortcut")));
			this.menuItemAlignmentBottom.ShowShortcut = ((bool)(resources.GetObject("menuItemAlignmentBottom.ShowShortcut")));
			this.menuItemAlignmentBottom.Text = resources.GetString("menuItemAlignmentBottom.Text");
			this.menuItemAlignmentBottom.Visible = ((bool)(resources.GetObject("menuItemAlignmentBottom.Visible")));
			this.menuItemAlignmentBottom.Click += new System.EventHandler(this.menuItemAlignmentBottom_Click);
			// 
			// SDBUCHeaderFooterEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.listView);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SDBUCHeaderFooterEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.SDBUCHeaderFooterEditor_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private SDBHeaderFooterData m_data = null;
		/// <summary>
		/// Assigning this property runs LoadData, so it reloads the list view as well as storing
		/// the reference.
		/// </summary>
		public SDBHeaderFooterData data
		{
			get { return m_data; }
			set { LoadData(value); }
		}

		private System.Windows.Forms.ColumnHeader listViewCH0;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemReset;
		private System.Windows.Forms.MenuItem menuItemInsert;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private System.Windows.Forms.MenuItem menuItemSep;
		private System.Windows.Forms.MenuItem menuItemHeight;
		private System.Windows.Forms.MenuItem menuItemFont;
		private System.Windows.Forms.MenuItem menuItemAlignment;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.MenuItem menuItemHAlignment;
		private System.Windows.Forms.MenuItem menuItemVAlignment;
		private System.Windows.Forms.MenuItem menuItemAlignmentLeft;
		private System.Windows.Forms.MenuItem menuItemAlignmentCenter;
		private System.Windows.Forms.MenuItem menuItemAlignmentRight;
		private System.Windows.Forms.MenuItem menuItemAlignmentTop;
		private System.Windows.Forms.MenuItem menuItemAlignmentMiddle;
		private System.Windows.Forms.MenuItem menuItemAlignmentBottom;
		private System.Windows.Forms.MenuItem menuItemInsertLogo;

		private void listView_Resize(object sender, System.EventArgs e)
		{
			// Splits the width left after column 0, less 4 pixels, equally over the three cell
			// columns. For example, a width of 400 with column 0 at 100 gives (400-4-100)/3 = 98,
			// since integer division drops the remainder.
			int width = (listView.Width - 2 * 2 - listViewCH0.Width) / 3;
			listViewCH2.Width = listViewCH3.Width = width;
			listViewCH1.Width = width;

		}

		/// <summary>
		/// Reloads whatever data was assigned before the control was loaded, so setting data early
		/// still fills the list view.
		/// </summary>
		private void SDBUCHeaderFooterEditor_Load(object sender, System.EventArgs e)
		{
			LoadData(m_data);
		}

		public void LoadData(SDBHeaderFooterData data)
		{
			// Null is stored and passed to the list view too; only the back color step is skipped
			// for null.
			m_data = data;
			this.listView.Load(m_data);
			if(m_data != null)
				listView.SetBackColor(m_data.backColor.color);
		}

		private void contextMenu_Popup(object sender, System.EventArgs e)
		{
			// Every branch sets all nine items, so no visibility carries over from an earlier
			// popup. With -1, only Insert shows. With 0 (the line column), Insert, Delete, the
			// separator and Height show. Any cell column shows Insert Logo, Edit, Reset, the
			// separator, Font and Alignment.
			switch(listView.selectedColumn)
			{
				case -1:
					menuItemInsert.Visible = true;
					menuItemInsertLogo.Visible = false;
					menuItemEdit.Visible = false;
					menuItemReset.Visible = false;
					menuItemDelete.Visible = false;
					menuItemSep.Visible = false;
					menuItemHeight.Visible = false;
					menuItemFont.Visible = false;
					menuItemAlignment.Visible = false;
					break;
				case 0:
					menuItemInsert.Visible = true;
					menuItemInsertLogo.Visible = false;
					menuItemEdit.Visible = false;
					menuItemReset.Visible = false;
					menuItemDelete.Visible = true;
					menuItemSep.Visible = true;
					menuItemHeight.Visible = true;
					menuItemFont.Visible = false;
					menuItemAlignment.Visible = false;
					break;
				default:
					menuItemInsert.Visible = false;
					menuItemInsertLogo.Visible = true;
					menuItemEdit.Visible = true;
					menuItemReset.Visible = true;
					menuItemDelete.Visible = false;
					menuItemSep.Visible = true;
					menuItemHeight.Visible = false;
					menuItemFont.Visible = true;
					menuItemAlignment.Visible = true;
					break;
			}
		}

		private void menuItemInsert_Click(object sender, System.EventArgs e)
		{
			listView.Insert();
		}

		private void menuItemEdit_Click(object sender, System.EventArgs e)
		{
			int lineIndex = -1;
			int colIndex = -1;
			SDBListView.SDBListViewItemWrapper itemw = null;
			// If there is no current tag, nothing happens. colIndex is a list view column, so cell
			// cols[colIndex-1] matches it, e.g. column 1 edits cols[0].
			if(listView.GetCurrentTag(ref lineIndex, ref colIndex, ref itemw))
			{
				SDBHeaderFooterLineData lineData = (SDBHeaderFooterLineData)itemw.data;
				SDBHeaderFooterCellData cellData = lineData.cols[colIndex-1];
				FHeaderFooterExpressionEditor dlg = new FHeaderFooterExpressionEditor(cellData);
				// The dialog works on the cell object itself; the view is only redrawn when the
				// result is OK.
				if(dlg.ShowDialog() == DialogResult.OK)
					listView.Refresh();
			}
		}

		/// <summary>
		/// Calls the same list view Delete as menuItemDelete_Click; popup visibility decides which
		/// of the two items the user sees.
		/// </summary>
		private void menuItemReset_Click(object sender, System.EventArgs e)
		{
			listView.Delete();
		}

		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			listView.Delete();
		}

		private void menuItemHeight_Click(object sender, System.EventArgs e)
		{
			int lineIndex = -1;
			int colIndex = -1;
			SDBListView.SDBListViewItemWrapper itemw = null;
			if(listView.GetCurrentTag(ref lineIndex, ref colIndex, ref itemw))
			{
				// The height dialog receives the whole line data rather than a single cell.
				FHeaderFooterHeight dlg = new FHeaderFooterHeight((SDBHeaderFooterLineData)itemw.data);
				if(dlg.ShowDialog() == DialogResult.OK)
					listView.Refresh();
			}
		}

		private void menuItemFont_Click(object sender, System.EventArgs e)
		{
			fontDialog.ShowEffects = true;
			fontDialog.ShowColor = true;
			int lineIndex = -1;
			int colIndex = -1;
			SDBListView.SDBListViewItemWrapper itemw = null;
			if(listView.GetCurrentTag(ref lineIndex, ref colIndex, ref itemw))
			{
				// The SDBFont is built from the cell's fontData. SetFont and SetColor are only
				// called when the dialog returns OK. The object is disposed and the view refreshed
				// on either result.
				Sytaria.SDBGraphics.SDBFont sfont = new Sytaria.SDBGraphics.SDBFont(((SDBHeaderFooterLineData)itemw.data).cols[colIndex-1].fontData);
				fontDialog.Font = sfont.font;
				fontDialog.Color = sfont.color;
				if(fontDialog.ShowDialog() == DialogResult.OK)
				{
					sfont.SetFont(fontDialog.Font);
					sfont.SetColor(fontDialog.Color);
				}
				sfont.Dispose();
				listView.Refresh();
			}
		}

		/// <summary>
		/// Writes the horizontal Alignment of the selected cell's string format. Left, center and
		/// right map to Near, Center and Far.
		/// </summary>
		private void SetHAlignment(StringAlignment alignment)
		{
			int lineIndex = -1;
			int colIndex = -1;
			SDBListView.SDBListViewItemWrapper itemw = null;
			if(listView.GetCurrentTag(ref lineIndex, ref colIndex, ref itemw))
			{
				((SDBHeaderFooterLineData)itemw.data).cols[colIndex-1].fontData.stringFormat.Alignment = alignment;
				listView.Refresh();
			}
		}

		/// <summary>
		/// Same lookup as SetHAlignment, but it sets LineAlignment, the vertical placement: top,
		/// middle and bottom map to Near, Center and Far.
		/// </summary>
		private void SetVAlignment(StringAlignment alignment)
		{
			int lineIndex = -1;
			int colIndex = -1;
			SDBListView.SDBListViewItemWrapper itemw = null;
			if(listView.GetCurrentTag(ref lineIndex, ref colIndex, ref itemw))
			{
				((SDBHeaderFooterLineData)itemw.data).cols[colIndex-1].fontData.stringFormat.LineAlignment = alignment;
				listView.Refresh();
			}
		}

		private void menuItemAlignmentLeft_Click(object sender, System.EventArgs e)
		{
			SetHAlignment(StringAlignment.Near);
		}

		private void menuItemAlignmentCenter_Click(object sender, System.EventArgs e)
		{
			SetHAlignment(StringAlignment.Center);
		}

		private void menuItemAlignmentRight_Click(object sender, System.EventArgs e)
		{
			SetHAlignment(StringAlignment.Far);
		}

		private void menuItemAlignmentTop_Click(object sender, System.EventArgs e)
		{
			SetVAlignment(StringAlignment.Near);
		}

		private void menuItemAlignmentMiddle_Click(object sender, System.EventArgs e)
		{
			SetVAlignment(StringAlignment.Center);
		}

		private void menuItemAlignmentBottom_Click(object sender, System.EventArgs e)
		{
			SetVAlignment(StringAlignment.Far);
		}

		public void SetBackColor(System.Drawing.Color color)
		{
			// With no data loaded the call does nothing, not even on the list view. Otherwise the
			// data and the view are kept in step.
			if (m_data != null)
			{
				m_data.backColor.SetColor(color);
				listView.SetBackColor(color);
			}
		}

		private void menuItemInsertLogo_Click(object sender, System.EventArgs e)
		{
			int lineIndex = -1;
			int colIndex = -1;
			SDBListView.SDBListViewItemWrapper itemw = null;
			if(listView.GetCurrentTag(ref lineIndex, ref colIndex, ref itemw))
			{
				SDBHeaderFooterCellData cellData = ((SDBHeaderFooterLineData)itemw.data).cols[colIndex-1];
				FFindLogoDlg dlg = new FFindLogoDlg();
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					// Appends a term rather than replacing the expression. For file name a.png and
					// zoom 2 it adds "&[" + field 13 + "(a.png,2)]", where field 13 is the name
					// returned by SDBFieldsMap. The refresh below runs whether or not the dialog
					// was confirmed.
					cellData.expression += "&[" + SDBFieldsMap.instance.GetField(13) + "(" + dlg.fileName + "," + dlg.zoom.ToString() + ")]";
				}
				listView.Refresh();
			}
		}
	}
}
