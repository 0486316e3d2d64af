/*
 * Builds a fixed tool-window dialog whose buttons forward the typed text, chosen column and match
 * mode to the SDBListView passed to the constructor. The constructor stores the list view and the
 * replace flag after InitializeComponent. The Load handler reads both to fill the column combo
 * from the list's headers and to show or hide Replace. Each click handler reads the controls when
 * it is clicked, so edits made between clicks apply to the next request. Only Find sends the
 * search text and match mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace SDBListView
{
    /// <summary>
    /// Dialog that drives find and replace on an SDBListView; it keeps no search state of its own
    /// and hands every request to the list view.
    /// </summary>
    public class FFindAndReplace : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelFind;
        private System.Windows.Forms.Button buttonReplace;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ComboBox comboBoxMatch;
        private System.Windows.Forms.ComboBox comboBoxColumns;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox textBoxWhat;
        private System.Windows.Forms.TextBox textBoxReplaceWith;
        private System.Windows.Forms.Label labelReplaceWith;
        private System.Windows.Forms.Label labelColumns;
        private System.Windows.Forms.Label labelMatch;
        private SDBListView m_listView;
        /// <summary>
        /// Read only in the Load handler, so changing it after the form has loaded does not change
        /// whether Replace is visible.
        /// </summary>
        private bool m_allowReplace;

        /// <summary>
        /// listView must not be null, because the Load handler enumerates its Columns.
        /// </summary>
        public FFindAndReplace(SDBListView listView, bool allowReplace)
        {
            InitializeComponent();
            m_listView = listView;
            m_allowReplace = allowReplace;
        }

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFindAndReplace));
            this.labelFind = new System.Windows.Forms.Label();
            this.textBoxWhat = new System.Windows.Forms.TextBox();
            this.labelReplaceWith = new System.Windows.Forms.Label();
            this.textBoxReplaceWith = new System.Windows.Forms.TextBox();
            this.labelColumns = new System.Windows.Forms.Label();
            this.comboBoxColumns = new System.Windows.Forms.ComboBox();
            this.buttonReplace = new System.Windows.Forms.Button();
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelMatch = new System.Windows.Forms.Label();
            this.comboBoxMatch = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelFind
            // 
            resources.ApplyResources(this.labelFind, "labelFind");
            this.labelFind.Name = "labelFind";
            // 
            // textBoxWhat
            // 
            resources.ApplyResources(this.textBoxWhat, "textBoxWhat");
            this.textBoxWhat.Name = "textBoxWhat";
            // 
            // labelReplaceWith
            // 
            resources.ApplyResources(this.labelReplaceWith, "labelReplaceWith");
            this.labelReplaceWith.Name = "labelReplaceWith";
            // 
            // textBoxReplaceWith
            // 
            resources.ApplyResources(this.textBoxReplaceWith, "textBoxReplaceWith");
            this.textBoxReplaceWith.Name = "textBoxReplaceWith";
            // 
            // labelColumns
            // 
            resources.ApplyResources(this.labelColumns, "labelColumns");
            this.labelColumns.Name = "labelColumns";
            // 
            // comboBoxColumns
            // 
            this.comboBoxColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxColumns, "comboBoxColumns");
            this.comboBoxColumns.Name = "comboBoxColumns";
            // 
            // buttonReplace
            // 
            resources.ApplyResources(this.buttonReplace, "buttonReplace");
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // buttonFind
            // 
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelMatch
            // 
            resources.ApplyResources(this.labelMatch, "labelMatch");
            this.labelMatch.Name = "labelMatch";
            // 
            // comboBoxMatch
            // 
            this.comboBoxMatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMatch, "comboBoxMatch");
            this.comboBoxMatch.Items.AddRange(new object[] {
            resources.GetString("comboBoxMatch.Items"),
            resources.GetString("comboBoxMatch.Items1"),
            resources.GetString("comboBoxMatch.Items2")});
            this.comboBoxMatch.Name = "comboBoxMatch";
            // 
            // FFindAndReplace
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.comboBoxMatch);
            this.Controls.Add(this.labelMatch);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonReplace);
            this.Controls.Add(this.comboBoxColumns);
            this.Controls.Add(this.labelColumns);
            this.Controls.Add(this.textBoxReplaceWith);
            this.Controls.Add(this.textBoxWhat);
            this.Controls.Add(this.labelReplaceWith);
            this.Controls.Add(this.labelFind);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FFindAndReplace";
            this.Load += new System.EventHandler(this.FFindAndReplace_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void FFindAndReplace_Load(object sender, System.EventArgs e)
        {
            // Replace is shown only when the caller allowed it; the other buttons stay visible.
            buttonReplace.Visible = m_allowReplace;

            // Column 0 is left out, so combo entry n maps to list column n + 1; the +1 in the
            // click handlers depends on this.
            int i = 0;
            foreach (ColumnHeader column in m_listView.Columns)
            {
                if (i > 0)
                {
                    comboBoxColumns.Items.Add(column.Text);
                }
                i++;
            }

            // With only one list column the combo stays empty and SelectedIndex remains -1, so the
            // handlers pass column 0.
            if (comboBoxColumns.Items.Count > 0)
            {
                comboBoxColumns.SelectedIndex = 0;
            }
            // The match combo always gets three entries from resources, so index 0 exists; its
            // index is passed on as the match mode.
            comboBoxMatch.SelectedIndex = 0;
            textBoxWhat.Focus();
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void buttonFind_Click(object sender, System.EventArgs e)
        {
            // The +1 turns the combo position into a list column index: entry 0 selects list
            // column 1, and an empty combo gives -1 + 1 = column 0. The replacement text travels
            // with the search even though this button only finds.
            m_listView.FindMatches(false,
                textBoxWhat.Text,
                comboBoxColumns.SelectedIndex + 1,
                textBoxReplaceWith.Text,
                comboBoxMatch.SelectedIndex);
        }

        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            // Passes no text, column or match mode, so any criteria it uses must already be held
            // by the list view.
            m_listView.FindNext();
        }

        private void buttonReplace_Click(object sender, System.EventArgs e)
        {
            // Only the column and the replacement text come from the dialog here; the find text
            // and match mode are not passed again.
            m_listView.Replace(comboBoxColumns.SelectedIndex + 1, textBoxReplaceWith.Text);
        }
    } // FFindAndReplace
} // SDBListView
