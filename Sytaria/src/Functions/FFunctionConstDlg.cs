/*
 * Lets the user edit the constants of a variable's CONST function, with one list row per
 * occurrence of the variable. On load it opens a variable transaction, adds the rows and copies
 * the stored SDBConstLine values into them by position. OK builds a new CONST function from the
 * rows and commits it. Cancel asks for confirmation when m_modified is set, then rolls back.
 * OnClosed rolls back any transaction still open. m_transactionOpen is shared by these three
 * closing paths so that the transaction is ended only once.
 */
namespace Sytaria.Functions
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Sytaria.Misc;
	using SDBListView;
	using SDBGraphics;
	using Sytaria.Study;
	using Sytaria.Utils;

	/// <summary>
	/// Dialog that edits one constant per occurrence of a variable. Edits run inside a variable
	/// transaction that OK commits and Cancel rolls back.
	/// </summary>
	public class FFunctionConstDlg : SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		public  SDBListViewConstValues listViewValues;
		private SDBStudy m_study;
		private SDBVariable m_variable;
		private bool m_modified;
		/// <summary>
		/// Set right after StartTransaction and cleared by whichever path commits or rolls back, so
		/// OnClosed can tell whether a rollback is still owed.
		/// </summary>
		private bool m_transactionOpen;
		private System.Windows.Forms.Label labelConstants;
		private System.Windows.Forms.ColumnHeader columnHeaderCst;
		private System.Windows.Forms.ColumnHeader columnHeaderLineNumber;
		private System.Windows.Forms.Button buttonNA;
		private System.ComponentModel.Container components;

		private SDBConstDisplayTemplate m_constTemplate = SDBConstDisplayTemplate.Get();

		/// <summary>
		/// Only stores the variable and its study here; the transaction and the rows are set up
		/// later, in the Load handler.
		/// </summary>
		public FFunctionConstDlg(object v) 
		{
			InitializeComponent();

			// The argument must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or
			// these casts throw InvalidCastException.
			SDBVariableDisplayWrapper w = (SDBVariableDisplayWrapper)v;
			m_variable = (SDBVariable)w.data;
			m_study = m_variable.study;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionConstDlg));
			this.labelConstants = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.listViewValues = new SDBListViewConstValues();
			this.columnHeaderLineNumber = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderCst = new System.Windows.Forms.ColumnHeader();
			this.buttonNA = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelConstants
			// 
			this.labelConstants.AccessibleDescription = resources.GetString("labelConstants.AccessibleDescription");
			this.labelConstants.AccessibleName = resources.GetString("labelConstants.AccessibleName");
			this.labelConstants.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelConstants.Anchor")));
			this.labelConstants.AutoSize = ((bool)(resources.GetObject("labelConstants.AutoSize")));
			this.labelConstants.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelConstants.Dock")));
			this.labelConstants.Enabled = ((bool)(resources.GetObject("labelConstants.Enabled")));
			this.labelConstants.Font = ((System.Drawing.Font)(resources.GetObject("labelConstants.Font")));
			this.labelConstants.Image = ((System.Drawing.Image)(resources.GetObject("labelConstants.Image")));
			this.labelConstants.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConstants.ImageAlign")));
			this.labelConstants.ImageIndex = ((int)(resources.GetObject("labelConstants.ImageIndex")));
			this.labelConstants.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelConstants.ImeMode")));
			this.labelConstants.Location = ((System.Drawing.Point)(resources.GetObject("labelConstants.Location")));
			this.labelConstants.Name = "labelConstants";
			this.labelConstants.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelConstants.RightToLeft")));
			this.labelConstants.Size = ((System.Drawing.Size)(resources.GetObject("labelConstants.Size")));
			this.labelConstants.TabIndex = ((int)(resources.GetObject("labelConstants.TabIndex")));
			this.labelConstants.Text = resources.GetString("labelConstants.Text");
			this.labelConstants.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConstants.TextAlign")));
			this.labelConstants.Visible = ((bool)(resources.GetObject("labelConstants.Visible")));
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
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
																							 this.columnHeaderLineNumber,
																							 this.columnHeaderCst});
			this.listViewValues.DeleteTagEvent = null;
			this.listViewValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewValues.Dock")));
			this.listViewValues.Enabled = ((bool)(resources.GetObject("listViewValues.Enabled")));
			this.listViewValues.Find = null;
			this.listViewValues.Font = ((System.Drawing.Font)(resources.GetObject("listViewValues.Font")));
			this.listViewValues.FullRowSelect = true;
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
			// columnHeaderLineNumber
			// 
			this.columnHeaderLineNumber.Text = resources.GetString("columnHeaderLineNumber.Text");
			this.columnHeaderLineNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderLineNumber.TextAlign")));
			this.columnHeaderLineNumber.Width = ((int)(resources.GetObject("columnHeaderLineNumber.Width")));
			// 
			// columnHeaderCst
			// 
			this.columnHeaderCst.Text = resources.GetString("columnHeaderCst.Text");
			this.columnHeaderCst.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderCst.TextAlign")));
			this.columnHeaderCst.Width = ((int)(resources.GetObject("columnHeaderCst.Width")));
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
			// FFunctionConstDlg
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
			this.Controls.Add(this.buttonNA);
			this.Controls.Add(this.listViewValues);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelConstants);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FFunctionConstDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FFunctionConstDlg_Load);
			this.ResumeLayout(false);

		}
		/////////////////////////////////////////////////////////////////////

		private void FFunctionConstDlg_Load(object sender, System.EventArgs e)
		{
			listViewValues.FullRowSelect = false;
			// The key label uses the same "@" plus NA message text that the NA button and OK store
			// for a missing value.
			buttonNA.Text = "F8 = @" + SDBMessages.GetMessage("Study.NA");
			
			// The transaction opens before any row is filled, and each closing path must end it:
			// OK commits it and Cancel rolls it back.
			m_variable.StartTransaction();
			m_transactionOpen = true;
			// Must be set before AddItem, because the list view's NewTag reads this variable's
			// type for every new row.
			listViewValues.Variable = m_variable;
			// The cast expects the variable's run to already be a CONST function; any other
			// function type throws InvalidCastException here.
			ArrayList list = ((SDBFunctionConst)m_variable.run).ConstLines;
			// One row per occurrence, so the row count follows the variable's dimension, not the
			// number of stored constants.
			for (int i = 0; i < m_variable.dimension;i++)
			{
				listViewValues.AddItem();
			}


			if (list.Count > 0)
			{
				int j = 0;
				// Stored lines are copied into rows by position, and rows past the stored count
				// are emptied. With dimension 4 and 2 stored lines, rows 3 and 4 start empty.
				foreach (ListViewItem item in listViewValues.Items)
				{
					SDBConstDisplayWrapper wrapper = (SDBConstDisplayWrapper)item.Tag;
					if(list.Count >j)
						((SDBConstLine)wrapper.data).SetValues(list[j++]);
					else
						((SDBConstLine)wrapper.data).ResetItem();
				}
			}
			else
			{
				// With no stored lines, list.Count > j never holds, so every row is reset to empty
				// text and keeps its type.
				int j = 0;
				foreach (ListViewItem item in listViewValues.Items)
				{
					SDBConstDisplayWrapper wrapper = (SDBConstDisplayWrapper)item.Tag;
					if(list.Count >j)
						((SDBConstLine)wrapper.data).SetValues(list[j++]);
					else
						((SDBConstLine)wrapper.data).ResetItem();
				}
			}

		}

		////////////////////////////////////////////////////////////////////////

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// A new CONST function replaces the old one, so the saved lines are rebuilt from the
			// rows alone.
			m_variable.run = SDBFunction.newFunction(EFunctionType.CONST, m_variable);
			ArrayList constLines = new ArrayList();
			foreach (ListViewItem item in listViewValues.Items)
			{
				SDBListViewItemWrapper wrapper= (SDBListViewItemWrapper)item.Tag;
				SDBConstLine c = (SDBConstLine)wrapper.data;
				// GetValues hands back the line's text as an object, and the cast to String relies
				// on that.
				String val = (String)c.GetValues();
				// An empty row is saved as "@" plus the localized NA text. Every row adds exactly
				// one line, so the saved count always equals the row count.
				if ("" != val )
				{
                    constLines.Add(new SDBConstLine(val, m_variable.type));
				}
				else
				{
					constLines.Add(new SDBConstLine("@" + SDBMessages.GetMessage("Study.NA"), m_variable.type));
				}
			}

			((SDBFunctionConst)m_variable.run).ConstLines = constLines;

			// Clearing the flag after Commit stops OnClosed from also rolling back when Close runs
			// next.
			m_variable.Commit();
			m_transactionOpen = false;
			Close(); 
		}

		/////////////////////////////////////////////////////////////////

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			string message = FMain.message("Warning.Quit.AskConfirmation");

			string caption = FMain.message("Warning.CancelModifications");
			if (m_modified)
			{
				// Confirmation is asked only when m_modified is set. Answering No clears
				// DialogResult so the form stays open and no rollback happens.
				if (MessageBox.Show(this, message,caption,MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					DialogResult = DialogResult.None;  
					return;
				}
			}
			// Rollback and the flag reset happen before Close, so OnClosed finds nothing open and
			// does not roll back a second time.
			m_variable.Rollback();
			m_transactionOpen = false;

			Close();  
		}

		/// <summary>
		/// Writes straight into the row's SDBConstLine, so the NA value stays in the dialog rows
		/// until OK rebuilds the saved lines from them.
		/// </summary>
		private void buttonNA_Click(object sender, System.EventArgs e)
		{
			// Only the first selected row is marked (MultiSelect is false). With no selection,
			// nothing changes.
			if (listViewValues.SelectedItems.Count > 0)
			{
                ((SDBConstLine)((SDBListViewItemWrapper)listViewValues.SelectedItems[0].Tag).data).SetValues(new SDBConstLine("@" + SDBMessages.GetMessage("Study.NA"), m_variable.type));
				// Redraws the list so the NA text appears at once.
				Refresh();
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Any other closing route ends the open transaction by rolling it back.
			if (m_transactionOpen && DialogResult != DialogResult.OK)
			{
				m_variable.Rollback();
				m_transactionOpen = false;
			}
			base.OnClosed(e);
		}



	}
}
