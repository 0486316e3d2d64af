/*
 * Runs a modal dialog that edits a recodification string as a list of from/to value pairs. When
 * the form loads, it splits the string into rows, each holding an SDBRecodValues wrapped in an
 * SDBListViewItemWrapper, and then adds blank rows. F8 or the NA button puts the no-answer marker
 * on the selected row, and F7 or the Indefinite button makes the selected cell open-ended. The
 * context menu inserts a row or clears one. Nothing is written back to a string; after OK the
 * caller reads the rows through listViewRecodValues.
 */
using System;
using System.Windows.Forms;
using Sytaria.Study;
using Sytaria.Misc;
using SDBListView;

namespace Sytaria.Functions
{
	public class FChooseRecodValues : System.Windows.Forms.Form
	{
		#region designer generated code
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private SDBListViewRecodValues listViewValues;
		private System.Windows.Forms.ColumnHeader columnHeaderFrom;
		private System.Windows.Forms.ColumnHeader columnHeaderTo;
		private System.Windows.Forms.Button buttonNA;
		private System.Windows.Forms.Button buttonIndefinite;
		private System.Windows.Forms.MenuItem menuRecodValuesAdd;
		private System.Windows.Forms.MenuItem menuRecodValuesReset;
		private System.Windows.Forms.ContextMenu contextMenuRecodValues;
		private System.ComponentModel.Container components;
	
		/// <summary>
		/// Lets the caller read the edited rows once the dialog has closed.
		/// </summary>
		public SDBListViewRecodValues listViewRecodValues
		{
			get { return listViewValues; }
		}
		#endregion

		private string m_recodification;
		/// <summary>
		/// Passed to every SDBRecodValues the form creates, so all rows share one variable type.
		/// </summary>
		private EVariableType m_type;
		
		#region Templates
		/// <summary>
		/// One template instance is shared by every row's wrapper.
		/// </summary>
		private SDBRecodValuesDisplayTemplate m_recodValuesTemplate = SDBRecodValuesDisplayTemplate.Get();
		#endregion
		
		public FChooseRecodValues(string recodification, EVariableType type)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			m_recodification = recodification;
			m_type = type;
		}


		#region designer generated code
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FChooseRecodValues));
			this.label = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.listViewValues = new SDBListViewRecodValues();
			this.columnHeaderFrom = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTo = new System.Windows.Forms.ColumnHeader();
			this.buttonNA = new System.Windows.Forms.Button();
			this.buttonIndefinite = new System.Windows.Forms.Button();
			this.contextMenuRecodValues = new System.Windows.Forms.ContextMenu();
			this.menuRecodValuesAdd = new System.Windows.Forms.MenuItem();
			this.menuRecodValuesReset = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.AccessibleDescription = resources.GetString("label.AccessibleDescription");
			this.label.AccessibleName = resources.GetString("label.AccessibleName");
			this.label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label.Anchor")));
			this.label.AutoSize = ((bool)(resources.GetObject("label.AutoSize")));
			this.label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label.Dock")));
			this.label.Enabled = ((bool)(resources.GetObject("label.Enabled")));
			this.label.Font = ((System.Drawing.Font)(resources.GetObject("label.Font")));
			this.label.Image = ((System.Drawing.Image)(resources.GetObject("label.Image")));
			this.label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label.ImageAlign")));
			this.label.ImageIndex = ((int)(resources.GetObject("label.ImageIndex")));
			this.label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label.ImeMode")));
			this.label.Location = ((System.Drawing.Point)(resources.GetObject("label.Location")));
			this.label.Name = "label";
			this.label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label.RightToLeft")));
			this.label.Size = ((System.Drawing.Size)(resources.GetObject("label.Size")));
			this.label.TabIndex = ((int)(resources.GetObject("label.TabIndex")));
			this.label.Text = resources.GetString("label.Text");
			this.label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label.TextAlign")));
			this.label.Visible = ((bool)(resources.GetObject("label.Visible")));
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
			this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
			this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
			this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
			this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
			this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
			this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
			this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
			this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
			this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
			this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
			this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
			this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
			this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
			this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			// 
			// buttonOk
			// 
			this.buttonOk.AccessibleDescription = resources.GetString("buttonOk.AccessibleDescription");
			this.buttonOk.AccessibleName = resources.GetString("buttonOk.AccessibleName");
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOk.Anchor")));
			this.buttonOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOk.BackgroundImage")));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOk.Dock")));
			this.buttonOk.Enabled = ((bool)(resources.GetObject("buttonOk.Enabled")));
			this.buttonOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOk.FlatStyle")));
			this.buttonOk.Font = ((System.Drawing.Font)(resources.GetObject("buttonOk.Font")));
			this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
			this.buttonOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.ImageAlign")));
			this.buttonOk.ImageIndex = ((int)(resources.GetObject("buttonOk.ImageIndex")));
			this.buttonOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOk.ImeMode")));
			this.buttonOk.Location = ((System.Drawing.Point)(resources.GetObject("buttonOk.Location")));
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOk.RightToLeft")));
			this.buttonOk.Size = ((System.Drawing.Size)(resources.GetObject("buttonOk.Size")));
			this.buttonOk.TabIndex = ((int)(resources.GetObject("buttonOk.TabIndex")));
			this.buttonOk.Text = resources.GetString("buttonOk.Text");
			this.buttonOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.TextAlign")));
			this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// listViewValues
			// 
			this.listViewValues.AccessibleDescription = resources.GetString("listViewValues.AccessibleDescription");
			this.listViewValues.AccessibleName = resources.GetString("listViewValues.AccessibleName");
			this.listViewValues.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewValues.Alignment")));
			this.listViewValues.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewValues.Anchor")));
			this.listViewValues.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewValues.BackgroundImage")));
			this.listViewValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeaderFrom,
																							 this.columnHeaderTo});
			this.listViewValues.DeleteTagEvent = null;
			this.listViewValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewValues.Dock")));
			this.listViewValues.Enabled = ((bool)(resources.GetObject("listViewValues.Enabled")));
			this.listViewValues.Find = null;
			this.listViewValues.Font = ((System.Drawing.Font)(resources.GetObject("listViewValues.Font")));
			this.listViewValues.FullRowSelect = true;
			this.listViewValues.GridLines = true;
			this.listViewValues.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewValues.ImeMode")));
			this.listViewValues.LabelWrap = ((bool)(resources.GetObject("listViewValues.LabelWrap")));
			this.listViewValues.Location = ((System.Drawing.Point)(resources.GetObject("listViewValues.Location")));
			this.listViewValues.MeasureItem = null;
			this.listViewValues.MultiSelect = false;
			this.listViewValues.Name = "listViewValues";
			this.listViewValues.NewTagEvent = null;
			this.listViewValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewValues.RightToLeft")));
			this.listViewValues.selectedColumn = 0;
			this.listViewValues.Size = ((System.Drawing.Size)(resources.GetObject("listViewValues.Size")));
			this.listViewValues.TabIndex = ((int)(resources.GetObject("listViewValues.TabIndex")));
			this.listViewValues.Text = resources.GetString("listViewValues.Text");
			this.listViewValues.Variable = null;
			this.listViewValues.View = System.Windows.Forms.View.Details;
			this.listViewValues.Visible = ((bool)(resources.GetObject("listViewValues.Visible")));
			// 
			// columnHeaderFrom
			// 
			this.columnHeaderFrom.Text = resources.GetString("columnHeaderFrom.Text");
			this.columnHeaderFrom.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderFrom.TextAlign")));
			this.columnHeaderFrom.Width = ((int)(resources.GetObject("columnHeaderFrom.Width")));
			// 
			// columnHeaderTo
			// 
			this.columnHeaderTo.Text = resources.GetString("columnHeaderTo.Text");
			this.columnHeaderTo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderTo.TextAlign")));
			this.columnHeaderTo.Width = ((int)(resources.GetObject("columnHeaderTo.Width")));
			// 
			// buttonNA
			// 
			this.buttonNA.AccessibleDescription = resources.GetString("buttonNA.AccessibleDescription");
			this.buttonNA.AccessibleName = resources.GetString("buttonNA.AccessibleName");
			this.buttonNA.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonNA.Anchor")));
			this.buttonNA.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonNA.BackgroundImage")));
			this.buttonNA.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonNA.Dock")));
			this.buttonNA.Enabled = ((bool)(resources.GetObject("buttonNA.Enabled")));
			this.buttonNA.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonNA.FlatStyle")));
			this.buttonNA.Font = ((System.Drawing.Font)(resources.GetObject("buttonNA.Font")));
			this.buttonNA.Image = ((System.Drawing.Image)(resources.GetObject("buttonNA.Image")));
			this.buttonNA.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNA.ImageAlign")));
			this.buttonNA.ImageIndex = ((int)(resources.GetObject("buttonNA.ImageIndex")));
			this.buttonNA.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonNA.ImeMode")));
			this.buttonNA.Location = ((System.Drawing.Point)(resources.GetObject("buttonNA.Location")));
			this.buttonNA.Name = "buttonNA";
			this.buttonNA.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonNA.RightToLeft")));
			this.buttonNA.Size = ((System.Drawing.Size)(resources.GetObject("buttonNA.Size")));
			this.buttonNA.TabIndex = ((int)(resources.GetObject("buttonNA.TabIndex")));
			this.buttonNA.Text = resources.GetString("buttonNA.Text");
			this.buttonNA.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNA.TextAlign")));
			this.buttonNA.Visible = ((bool)(resources.GetObject("buttonNA.Visible")));
			this.buttonNA.Click += new System.EventHandler(this.buttonNA_Click);
			// 
			// buttonIndefinite
			// 
			this.buttonIndefinite.AccessibleDescription = resources.GetString("buttonIndefinite.AccessibleDescription");
			this.buttonIndefinite.AccessibleName = resources.GetString("buttonIndefinite.AccessibleName");
			this.buttonIndefinite.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonIndefinite.Anchor")));
			this.buttonIndefinite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonIndefinite.BackgroundImage")));
			this.buttonIndefinite.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonIndefinite.Dock")));
			this.buttonIndefinite.Enabled = ((bool)(resources.GetObject("buttonIndefinite.Enabled")));
			this.buttonIndefinite.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonIndefinite.FlatStyle")));
			this.buttonIndefinite.Font = ((System.Drawing.Font)(resources.GetObject("buttonIndefinite.Font")));
			this.buttonIndefinite.Image = ((System.Drawing.Image)(resources.GetObject("buttonIndefinite.Image")));
			this.buttonIndefinite.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonIndefinite.ImageAlign")));
			this.buttonIndefinite.ImageIndex = ((int)(resources.GetObject("buttonIndefinite.ImageIndex")));
			this.buttonIndefinite.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonIndefinite.ImeMode")));
			this.buttonIndefinite.Location = ((System.Drawing.Point)(resources.GetObject("buttonIndefinite.Location")));
			this.buttonIndefinite.Name = "buttonIndefinite";
			this.buttonIndefinite.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonIndefinite.RightToLeft")));
			this.buttonIndefinite.Size = ((System.Drawing.Size)(resources.GetObject("buttonIndefinite.Size")));
			this.buttonIndefinite.TabIndex = ((int)(resources.GetObject("buttonIndefinite.TabIndex")));
			this.buttonIndefinite.Text = resources.GetString("buttonIndefinite.Text");
			this.buttonIndefinite.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonIndefinite.TextAlign")));
			this.buttonIndefinite.Visible = ((bool)(resources.GetObject("buttonIndefinite.Visible")));
			this.buttonIndefinite.Click += new System.EventHandler(this.buttonIndefinite_Click);
			// 
			// contextMenuRecodValues
			// 
			this.contextMenuRecodValues.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.menuRecodValuesAdd,
																									this.menuRecodValuesReset});
			this.contextMenuRecodValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuRecodValues.RightToLeft")));
			// 
			// menuRecodValuesAdd
			// 
			this.menuRecodValuesAdd.Enabled = ((bool)(resources.GetObject("menuRecodValuesAdd.Enabled")));
			this.menuRecodValuesAdd.Index = 0;
			this.menuRecodValuesAdd.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuRecodValuesAdd.Shortcut")));
			this.menuRecodValuesAdd.ShowShortcut = ((bool)(resources.GetObject("menuRecodValuesAdd.ShowShortcut")));
			this.menuRecodValuesAdd.Text = resources.GetString("menuRecodValuesAdd.Text");
			this.menuRecodValuesAdd.Visible = ((bool)(resources.GetObject("menuRecodValuesAdd.Visible")));
			this.menuRecodValuesAdd.Click += new System.EventHandler(this.menuRecodValuesAdd_Click);
			// 
			// menuRecodValuesReset
			// 
			this.menuRecodValuesReset.Enabled = ((bool)(resources.GetObject("menuRecodValuesReset.Enabled")));
			this.menuRecodValuesReset.Index = 1;
			this.menuRecodValuesReset.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuRecodValuesReset.Shortcut")));
			this.menuRecodValuesReset.ShowShortcut = ((bool)(resources.GetObject("menuRecodValuesReset.ShowShortcut")));
			this.menuRecodValuesReset.Text = resources.GetString("menuRecodValuesReset.Text");
			this.menuRecodValuesReset.Visible = ((bool)(resources.GetObject("menuRecodValuesReset.Visible")));
			this.menuRecodValuesReset.Click += new System.EventHandler(this.menuRecodValuesReset_Click);
			// 
			// FChooseRecodValues
			// 
			this.AcceptButton = this.buttonOk;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ContextMenu = this.contextMenuRecodValues;
			this.Controls.Add(this.buttonIndefinite);
			this.Controls.Add(this.buttonNA);
			this.Controls.Add(this.listViewValues);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.label);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.KeyPreview = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FChooseRecodValues";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FChooseRecodValues_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FChooseRecodValues_KeyUp);
			this.ResumeLayout(false);

		}
		#endregion

		private void FChooseRecodValues_Load(object sender, System.EventArgs e)
		{		
			// This runs after InitializeComponent, so it overrides the designer's true.
			listViewValues.FullRowSelect = false;
			
			// The NA label shows the same "@" prefix that marks a no-answer row.
			buttonNA.Text = "F8 = @" + SDBMessages.GetMessage("Study.NA");
			buttonIndefinite.Text = "F7 = " + SDBMessages.GetMessage("Study.Indefinite");
		
			// Add the recodification's values, as buttonValues_Click writes them ("a - b", " - b",
			// "a - " or "a", joined by "; "), then empty recodification values
			m_recodification = m_recodification.Trim();
			// A null recodification makes Trim throw here. Empty segments such as ";;" are
			// skipped, so an empty string adds no rows beyond the blank ones.
			foreach(string code in m_recodification.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries))
			{
				// Padding lets an empty bound still split. For example, " - 9" becomes "  - 9 ",
				// which splits into " " and "9 " and then into Indefinite and "9". A plain "3"
				// gives one bound. "1-5" has no spaced dash, so it stays a single bound.
				string[] bounds = (" " + code + " ").Split(new string[] {" - "}, StringSplitOptions.None);
				for(int b=0; b<bounds.Length; b++)
					bounds[b] = (bounds[b].Trim().Length == 0) ? SDBMessages.GetMessage("Study.Indefinite") : bounds[b].Trim().Trim('"');
				ListViewItem item = listViewValues.Items.Add("");
				// A single bound gets an empty "to", and any bounds past the second are ignored.
				SDBRecodValues recodValues = new SDBRecodValues(bounds[0], (bounds.Length > 1) ? bounds[1] : "", m_type);
				item.Tag = new SDBListViewItemWrapper(listViewValues, recodValues, m_recodValuesTemplate);
			}
			// Twenty blank rows. Every handler casts Tag to SDBListViewItemWrapper, so each row
			// must carry one.
			for(int i=0; i<20; i++)
			{
				ListViewItem item = listViewValues.Items.Add("");
				SDBRecodValues recodValues = new SDBRecodValues("","",m_type);
				item.Tag = new SDBListViewItemWrapper(listViewValues, recodValues, m_recodValuesTemplate);
			}
		}

		private void buttonNA_Click(object sender, System.EventArgs e)
		{
			// modify the selected item only if no item already contains @NA
			if (listViewValues.SelectedItems.Count > 0)
			{
				// Only one row in the whole list may hold the no-answer marker, so every row is
				// checked, not just the selected one.
				foreach(ListViewItem item in listViewValues.Items)
				{
					// If one of the items contain the value "@NA", do nothing.
					System.Collections.ArrayList values = (System.Collections.ArrayList)((SDBRecodValues)((SDBListViewItemWrapper)item.Tag).data).GetValues();
					// The marker is "@" plus the localized NA text, so it must be built here
					// exactly as buttonNA_Click builds it.
					if("@" + SDBMessages.GetMessage("Study.NA") == (string)values[0])
					{
						return;
					}
				}

				((SDBRecodValues)((SDBListViewItemWrapper)listViewValues.SelectedItems[0].Tag).data).SetValues(new SDBRecodValues("@" + SDBMessages.GetMessage("Study.NA"), "", m_type));
				// Repaints so the changed values appear in the list.
				this.Refresh();
			}
		}

		private void buttonIndefinite_Click(object sender, System.EventArgs e)
		{
			if (listViewValues.SelectedItems.Count > 0)
			{
				// MultiSelect is off, so at most one row is selected.
				SDBListViewItemWrapper item = (SDBListViewItemWrapper)listViewValues.SelectedItems[0].Tag;
				System.Collections.ArrayList values = (System.Collections.ArrayList)((SDBRecodValues)item.data).GetValues();
				string sIndefinite = SDBMessages.GetMessage("Study.Indefinite");
				// A no-answer row keeps its marker; the open-ended bound never overwrites it.
				if("@" + SDBMessages.GetMessage("Study.NA") == (string)values[0])
				{
					// If it's NA, do nothing.
					return;
				}
				
				// selectedColumn picks the cell: 0 is the "from" value and 1 is the "to" value,
				// matching the two columns.
				values[listViewValues.selectedColumn] = SDBMessages.GetMessage("Study.Indefinite");
				
				// Example: on an empty row with the "to" cell selected, the row becomes "0" and
				// Indefinite.
				if (0 == listViewValues.selectedColumn)
				{
					// If it's the "from" column, also replace an empty "to" with "0" 
					// to preserve the consistency of the total recod	
					if ("" == (string)values[1]) values[1] = "0";
				}
				else
				{
					// If it's the "to" column, also replace an empty "from" with "0" 
					// to preserve the consistency of the total recod	
					if ("" == (string)values[0]) values[0] = "0";
				}
				
				// If both values are indefinite, reset to "" both values to
				// reset the row
				if ( sIndefinite == (string)values[0] && sIndefinite == (string)values[1] )
				{
					// Example: "from" is already the open-ended bound and F7 is pressed in "to",
					// so both cells would be open-ended. The row is cleared instead.
					values[0] = "";
					values[1] = "";
				}
				
				((SDBRecodValues)item.data).SetValues(new SDBRecodValues(values[0], values[1], m_type));
				this.Refresh();
			}
		}

		/// <summary>
		/// Attached through the form's own ContextMenu, not the list view's.
		/// </summary>
		private void menuRecodValuesAdd_Click(object sender, System.EventArgs e)
		{
			// Insert before
			listViewValues.InsertItem(ESDBListViewItemPosition.BEFORE);
		}

		private void menuRecodValuesReset_Click(object sender, System.EventArgs e)
		{
			if (listViewValues.SelectedItems.Count > 0)
			{
				((SDBRecodValues)((SDBListViewItemWrapper)listViewValues.SelectedItems[0].Tag).data).SetValues(new SDBRecodValues("", "", m_type));
				this.Refresh();
			}		
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is OK, so the caller sees OK after the form closes.
			Close();
		}

		/// <summary>
		/// The two checks are independent, and each reuses the button handler, so the keys and the
		/// buttons behave the same.
		/// </summary>
		private void FChooseRecodValues_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set on the form, so F7 and F8 arrive here even while the list view has
			// focus.
			if (System.Windows.Forms.Keys.F7 == e.KeyCode)
			{
				buttonIndefinite_Click(sender, e);
			}
			if (System.Windows.Forms.Keys.F8 == e.KeyCode)
			{
				buttonNA_Click(sender, e);
			}
		}

	
	}
}
