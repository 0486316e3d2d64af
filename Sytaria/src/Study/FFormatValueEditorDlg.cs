/*
 * Edits the values string of one label through a dialog that shows a text box and a list of every
 * label in the same label set. Display takes the list-view wrapper, pulls out the label and its
 * owning set, then shows the dialog modally; the Load handler relies on both, so Display must run
 * first. On load and on each parse, the text is parsed with the set's type, and each row is ticked
 * when that row's label values fall in the parsed list. SynchronizeFromList goes the other way,
 * rebuilding the text from the ticked rows. OK copies the text back into the label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sytaria.Misc;

namespace Sytaria.Study
{
	public class FFormatValueEditorDlg : SDBListView.SDBListViewButtonEditorDlg
	{
		/// <summary>
		/// The set that owns m_label, assigned in Display; its type drives every parse and its
		/// members fill the list.
		/// </summary>
		private SDBLabels m_labels;
		/// <summary>
		/// The label being edited; only buttonOK_Click writes to it.
		/// </summary>
		private SDBLabel m_label;

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private SDBListView.SDBListView listViewFormatValuesList;
		private System.Windows.Forms.TextBox textBoxFormatValue;
		private System.Windows.Forms.ColumnHeader FormatValuesCH1;
		private System.Windows.Forms.ColumnHeader FormatValuesCH2;
		private System.Windows.Forms.Button buttonParseValues;
		private System.Windows.Forms.ColumnHeader FormatValuesCH3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FFormatValueEditorDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFormatValueEditorDlg));
      this.listViewFormatValuesList = new SDBListView.SDBListView();
      this.FormatValuesCH3 = new System.Windows.Forms.ColumnHeader();
      this.FormatValuesCH1 = new System.Windows.Forms.ColumnHeader();
      this.FormatValuesCH2 = new System.Windows.Forms.ColumnHeader();
      this.textBoxFormatValue = new System.Windows.Forms.TextBox();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonParseValues = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // listViewFormatValuesList
      // 
      this.listViewFormatValuesList.AccessibleDescription = resources.GetString("listViewFormatValuesList.AccessibleDescription");
      this.listViewFormatValuesList.AccessibleName = resources.GetString("listViewFormatValuesList.AccessibleName");
      this.listViewFormatValuesList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewFormatValuesList.Alignment")));
      this.listViewFormatValuesList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewFormatValuesList.Anchor")));
      this.listViewFormatValuesList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewFormatValuesList.BackgroundImage")));
      this.listViewFormatValuesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                              this.FormatValuesCH3,
                                                                                              this.FormatValuesCH1,
                                                                                              this.FormatValuesCH2});
      this.listViewFormatValuesList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewFormatValuesList.Dock")));
      this.listViewFormatValuesList.Enabled = ((bool)(resources.GetObject("listViewFormatValuesList.Enabled")));
      this.listViewFormatValuesList.Font = ((System.Drawing.Font)(resources.GetObject("listViewFormatValuesList.Font")));
      this.listViewFormatValuesList.FullRowSelect = true;
      this.listViewFormatValuesList.HideSelection = false;
      this.listViewFormatValuesList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewFormatValuesList.ImeMode")));
      this.listViewFormatValuesList.LabelWrap = ((bool)(resources.GetObject("listViewFormatValuesList.LabelWrap")));
      this.listViewFormatValuesList.Location = ((System.Drawing.Point)(resources.GetObject("listViewFormatValuesList.Location")));
      this.listViewFormatValuesList.Name = "listViewFormatValuesList";
      this.listViewFormatValuesList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewFormatValuesList.RightToLeft")));
      this.listViewFormatValuesList.selectedColumn = -1;
      this.listViewFormatValuesList.Size = ((System.Drawing.Size)(resources.GetObject("listViewFormatValuesList.Size")));
      this.listViewFormatValuesList.TabIndex = ((int)(resources.GetObject("listViewFormatValuesList.TabIndex")));
      this.listViewFormatValuesList.Text = resources.GetString("listViewFormatValuesList.Text");
      this.listViewFormatValuesList.View = System.Windows.Forms.View.Details;
      this.listViewFormatValuesList.Visible = ((bool)(resources.GetObject("listViewFormatValuesList.Visible")));
      // 
      // FormatValuesCH3
      // 
      this.FormatValuesCH3.Text = resources.GetString("FormatValuesCH3.Text");
      this.FormatValuesCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FormatValuesCH3.TextAlign")));
      this.FormatValuesCH3.Width = ((int)(resources.GetObject("FormatValuesCH3.Width")));
      // 
      // FormatValuesCH1
      // 
      this.FormatValuesCH1.Text = resources.GetString("FormatValuesCH1.Text");
      this.FormatValuesCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FormatValuesCH1.TextAlign")));
      this.FormatValuesCH1.Width = ((int)(resources.GetObject("FormatValuesCH1.Width")));
      // 
      // FormatValuesCH2
      // 
      this.FormatValuesCH2.Text = resources.GetString("FormatValuesCH2.Text");
      this.FormatValuesCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FormatValuesCH2.TextAlign")));
      this.FormatValuesCH2.Width = ((int)(resources.GetObject("FormatValuesCH2.Width")));
      // 
      // textBoxFormatValue
      // 
      this.textBoxFormatValue.AccessibleDescription = resources.GetString("textBoxFormatValue.AccessibleDescription");
      this.textBoxFormatValue.AccessibleName = resources.GetString("textBoxFormatValue.AccessibleName");
      this.textBoxFormatValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxFormatValue.Anchor")));
      this.textBoxFormatValue.AutoSize = ((bool)(resources.GetObject("textBoxFormatValue.AutoSize")));
      this.textBoxFormatValue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxFormatValue.BackgroundImage")));
      this.textBoxFormatValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxFormatValue.Dock")));
      this.textBoxFormatValue.Enabled = ((bool)(resources.GetObject("textBoxFormatValue.Enabled")));
      this.textBoxFormatValue.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFormatValue.Font")));
      this.textBoxFormatValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxFormatValue.ImeMode")));
      this.textBoxFormatValue.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFormatValue.Location")));
      this.textBoxFormatValue.MaxLength = ((int)(resources.GetObject("textBoxFormatValue.MaxLength")));
      this.textBoxFormatValue.Multiline = ((bool)(resources.GetObject("textBoxFormatValue.Multiline")));
      this.textBoxFormatValue.Name = "textBoxFormatValue";
      this.textBoxFormatValue.PasswordChar = ((char)(resources.GetObject("textBoxFormatValue.PasswordChar")));
      this.textBoxFormatValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxFormatValue.RightToLeft")));
      this.textBoxFormatValue.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxFormatValue.ScrollBars")));
      this.textBoxFormatValue.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFormatValue.Size")));
      this.textBoxFormatValue.TabIndex = ((int)(resources.GetObject("textBoxFormatValue.TabIndex")));
      this.textBoxFormatValue.Text = resources.GetString("textBoxFormatValue.Text");
      this.textBoxFormatValue.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxFormatValue.TextAlign")));
      this.textBoxFormatValue.Visible = ((bool)(resources.GetObject("textBoxFormatValue.Visible")));
      this.textBoxFormatValue.WordWrap = ((bool)(resources.GetObject("textBoxFormatValue.WordWrap")));
      // 
      // buttonOK
      // 
      this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
      this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
      this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
      this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
      this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
      this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
      this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
      this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
      this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
      this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
      this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
      this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
      this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
      this.buttonOK.Text = resources.GetString("buttonOK.Text");
      this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
      this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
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
      // buttonParseValues
      // 
      this.buttonParseValues.AccessibleDescription = resources.GetString("buttonParseValues.AccessibleDescription");
      this.buttonParseValues.AccessibleName = resources.GetString("buttonParseValues.AccessibleName");
      this.buttonParseValues.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonParseValues.Anchor")));
      this.buttonParseValues.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonParseValues.BackgroundImage")));
      this.buttonParseValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonParseValues.Dock")));
      this.buttonParseValues.Enabled = ((bool)(resources.GetObject("buttonParseValues.Enabled")));
      this.buttonParseValues.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonParseValues.FlatStyle")));
      this.buttonParseValues.Font = ((System.Drawing.Font)(resources.GetObject("buttonParseValues.Font")));
      this.buttonParseValues.Image = ((System.Drawing.Image)(resources.GetObject("buttonParseValues.Image")));
      this.buttonParseValues.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonParseValues.ImageAlign")));
      this.buttonParseValues.ImageIndex = ((int)(resources.GetObject("buttonParseValues.ImageIndex")));
      this.buttonParseValues.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonParseValues.ImeMode")));
      this.buttonParseValues.Location = ((System.Drawing.Point)(resources.GetObject("buttonParseValues.Location")));
      this.buttonParseValues.Name = "buttonParseValues";
      this.buttonParseValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonParseValues.RightToLeft")));
      this.buttonParseValues.Size = ((System.Drawing.Size)(resources.GetObject("buttonParseValues.Size")));
      this.buttonParseValues.TabIndex = ((int)(resources.GetObject("buttonParseValues.TabIndex")));
      this.buttonParseValues.Text = resources.GetString("buttonParseValues.Text");
      this.buttonParseValues.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonParseValues.TextAlign")));
      this.buttonParseValues.Visible = ((bool)(resources.GetObject("buttonParseValues.Visible")));
      this.buttonParseValues.Click += new System.EventHandler(this.buttonParseValues_Click);
      // 
      // FFormatValueEditorDlg
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.ControlBox = false;
      this.Controls.Add(this.buttonParseValues);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.textBoxFormatValue);
      this.Controls.Add(this.listViewFormatValuesList);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "FFormatValueEditorDlg";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Load += new System.EventHandler(this.FFormatValueEditorDlg_Load);
      this.ResumeLayout(false);
    }
		#endregion

		/// <summary>
		/// v must be an SDBListViewItemWrapper whose data is an SDBLabel, or the cast throws.
		/// Because buttonOK carries DialogResult.OK, the Click handler stores the text before this
		/// call returns OK.
		/// </summary>
		public override DialogResult Display( object v )
		{
			m_label = (SDBLabel) ((SDBListView.SDBListViewItemWrapper)v).data;
			m_labels = m_label.labels;
			return base.ShowDialog();
		}

		/// <summary>
		/// BeginUpdate and EndUpdate wrap the refill so the list repaints once, not once per label.
		/// </summary>
		private void FFormatValueEditorDlg_Load(object sender, System.EventArgs e)
		{
			this.listViewFormatValuesList.BeginUpdate();
			textBoxFormatValue.Text = m_label.values;
			SDBFormatValuesList formatValues = new SDBFormatValuesList( m_labels.type, textBoxFormatValue.Text );
			this.listViewFormatValuesList.Items.Clear();
			foreach (SDBLabel l in m_labels)
			{
				ListViewItem item = listViewFormatValuesList.Items.Add(l.number.ToString());
				// The wrapper goes into Tag so that the parse handler and SynchronizeFromList can
				// later read its Checked state and its label back.
				SDBFormatValueDisplayWrapper w = new SDBFormatValueDisplayWrapper( listViewFormatValuesList, l, SDBFormatValueDisplayTemplate.Get() );
				item.Tag = w;
				if (formatValues.isIn(l.values) )
				{
					w.Checked = true;
				}
			}
			this.listViewFormatValuesList.EndUpdate();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Stores the text as typed, without parsing it again.
			m_label.values = textBoxFormatValue.Text;
		}

		private void buttonParseValues_Click(object sender, System.EventArgs e)
		{
			SDBFormatValuesList formatValues;
			// On a parse failure the text box and the ticks keep their previous state.
			try
			{
				formatValues = new SDBFormatValuesList( m_labels.type, textBoxFormatValue.Text );
			}
			catch (Exception)
			{
				return;
			}
			// Replaces the typed text with the parsed list's ToString form.
			textBoxFormatValue.Text = formatValues.ToString();
			foreach (ListViewItem item in listViewFormatValuesList.Items )
			{
				SDBFormatValueDisplayWrapper w = (SDBFormatValueDisplayWrapper) item.Tag;
				// Every row is recomputed, so a row that was ticked but is no longer in the list
				// gets unticked.
				w.Checked = formatValues.isIn( ((SDBLabel) w.data).values );
			}
			this.listViewFormatValuesList.Refresh();
		} 

		/// <summary>
		/// Joins the column-1 values of the ticked rows, each with a leading ";"; for example,
		/// ticked rows "1" and "3" give ";1;3". The result is parsed and shown in its ToString
		/// form, and the text box stays unchanged if parsing throws.
		/// </summary>
		public void SynchronizeFromList()
		{
			string vals = "";
			foreach (ListViewItem item in listViewFormatValuesList.Items )
			{
				SDBFormatValueDisplayWrapper w = (SDBFormatValueDisplayWrapper) item.Tag;
				if ( w.Checked )
				{
					string val = (string) w.GetValue(1);
					vals = vals + ";" + val;
				}
			}
			try
			{
				SDBFormatValuesList formatValues = new SDBFormatValuesList( m_labels.type, vals );
				this.textBoxFormatValue.Text = formatValues.ToString();
			}
			catch (Exception)
			{
			}
		}
	}
}
