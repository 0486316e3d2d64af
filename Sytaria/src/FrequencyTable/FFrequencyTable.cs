/*
 * Lets the user pick study variables and turns each pick into a new frequency table. On Load, the
 * variable chooser list gets the study's level flag and variables, or none when there is no study.
 * It then reloads, loads its filters, clears them, and stops allowing replacement. The context
 * menu selects all, deselects all, or clears the filters. The OK click runs before the dialog
 * closes and wraps each selected row's variable in an SDBVariableFrequencyTable, which callers
 * read through Selection.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using SDBListView;
using Sytaria.Misc;
using Sytaria.Study;
#endregion

namespace Sytaria.FrequencyTable
{
    /// <summary>
    /// Dialog for choosing the variables to build frequency tables for.
    /// </summary>
    public class FFrequencyTable : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button buttonCancel;
        private SDBListViewVariableChooser listViewVariables;
        private System.Windows.Forms.ColumnHeader listVariablesCH2;
        private System.Windows.Forms.ColumnHeader listVariablesCH3;
        private System.Windows.Forms.ColumnHeader listVariablesCH4;
        private System.Windows.Forms.ColumnHeader listVariablesCH5;
        private System.Windows.Forms.ColumnHeader listVariablesCH1;
        private System.Windows.Forms.ContextMenu contextMenu;
        private System.Windows.Forms.MenuItem menuItemSelectAll;
        private System.Windows.Forms.MenuItem menuItemDeselectAll;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemShowAll;
        private System.Windows.Forms.Button buttonOK;

        /// <summary>
        /// May be null, in which case Load gives the list no variables at all.
        /// </summary>
        private SDBStudy m_study;

        /// <summary>
        /// Stays empty unless OK was clicked, since only buttonOK_Click adds to it.
        /// </summary>
        public ArrayList Selection
        {
            get
            {
                return m_selection;
            }
        }

        ArrayList m_selection = new ArrayList();

        /// <summary>
        /// Only stores the study; the list is filled later, in the Load handler.
        /// </summary>
        public FFrequencyTable(SDBStudy study)
        {
            InitializeComponent();

            m_study = study;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFrequencyTable));
            listViewVariables = new SDBListViewVariableChooser();
            listVariablesCH1 = new System.Windows.Forms.ColumnHeader();
            listVariablesCH2 = new System.Windows.Forms.ColumnHeader();
            listVariablesCH3 = new System.Windows.Forms.ColumnHeader();
            listVariablesCH4 = new System.Windows.Forms.ColumnHeader();
            listVariablesCH5 = new System.Windows.Forms.ColumnHeader();
            contextMenu = new System.Windows.Forms.ContextMenu();
            menuItemSelectAll = new System.Windows.Forms.MenuItem();
            menuItemDeselectAll = new System.Windows.Forms.MenuItem();
            menuItem1 = new System.Windows.Forms.MenuItem();
            menuItemShowAll = new System.Windows.Forms.MenuItem();
            buttonCancel = new System.Windows.Forms.Button();
            buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewVariables
            // 
            ((System.Windows.Forms.Control)(listViewVariables)).AccessibleDescription = resources.GetString("listViewVariables.AccessibleDescription");
            ((System.Windows.Forms.Control)(listViewVariables)).AccessibleName = resources.GetString("listViewVariables.AccessibleName");
            ((System.Windows.Forms.ListView)(listViewVariables)).Alignment = (System.Windows.Forms.ListViewAlignment)resources.GetObject("listViewVariables.Alignment");
            listViewVariables.AllowReplace = true;
            ((System.Windows.Forms.Control)(listViewVariables)).Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("listViewVariables.Anchor");
            ((System.Windows.Forms.Control)(listViewVariables)).BackgroundImage = (System.Drawing.Image)resources.GetObject("listViewVariables.BackgroundImage");
            ((System.Windows.Forms.ListView)(listViewVariables)).Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            listVariablesCH1,
            listVariablesCH2,
            listVariablesCH3,
            listVariablesCH4,
            listVariablesCH5});
            ((System.Windows.Forms.Control)(listViewVariables)).ContextMenu = contextMenu;
            listViewVariables.DeleteTagEvent = null;
            ((System.Windows.Forms.Control)(listViewVariables)).Dock = (System.Windows.Forms.DockStyle)resources.GetObject("listViewVariables.Dock");
            ((System.Windows.Forms.Control)(listViewVariables)).Enabled = (bool)resources.GetObject("listViewVariables.Enabled");
            listViewVariables.Find = null;
            ((System.Windows.Forms.Control)(listViewVariables)).Font = (System.Drawing.Font)resources.GetObject("listViewVariables.Font");
            ((System.Windows.Forms.ListView)(listViewVariables)).FullRowSelect = true;
            ((System.Windows.Forms.Control)(listViewVariables)).ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("listViewVariables.ImeMode");
            ((System.Windows.Forms.ListView)(listViewVariables)).LabelWrap = (bool)resources.GetObject("listViewVariables.LabelWrap");
            ((System.Windows.Forms.Control)(listViewVariables)).Location = (System.Drawing.Point)resources.GetObject("listViewVariables.Location");
            listViewVariables.MeasureItem = null;
            ((System.Windows.Forms.Control)(listViewVariables)).Name = "listViewVariables";
            listViewVariables.NewTagEvent = null;
            ((System.Windows.Forms.Control)(listViewVariables)).RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("listViewVariables.RightToLeft");
            listViewVariables.selectedColumn = 0;
            ((System.Windows.Forms.Control)(listViewVariables)).Size = (System.Drawing.Size)resources.GetObject("listViewVariables.Size");
            ((System.Windows.Forms.Control)(listViewVariables)).TabIndex = (int)resources.GetObject("listViewVariables.TabIndex");
            ((System.Windows.Forms.Control)(listViewVariables)).Text = resources.GetString("listViewVariables.Text");
            listViewVariables.View = System.Windows.Forms.View.Details;
            ((System.Windows.Forms.Control)(listViewVariables)).Visible = (bool)resources.GetObject("listViewVariables.Visible");
            ((System.Windows.Forms.ListView)(listViewVariables)).ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(listViewVariables_ColumnClick);
            // 
            // listVariablesCH1
            // 
            listVariablesCH1.Text = resources.GetString("listVariablesCH1.Text");
            listVariablesCH1.TextAlign = (System.Windows.Forms.HorizontalAlignment)resources.GetObject("listVariablesCH1.TextAlign");
            listVariablesCH1.Width = (int)resources.GetObject("listVariablesCH1.Width");
            // 
            // listVariablesCH2
            // 
            listVariablesCH2.Text = resources.GetString("listVariablesCH2.Text");
            listVariablesCH2.TextAlign = (System.Windows.Forms.HorizontalAlignment)resources.GetObject("listVariablesCH2.TextAlign");
            listVariablesCH2.Width = (int)resources.GetObject("listVariablesCH2.Width");
            // 
            // listVariablesCH3
            // 
            listVariablesCH3.Text = resources.GetString("listVariablesCH3.Text");
            listVariablesCH3.TextAlign = (System.Windows.Forms.HorizontalAlignment)resources.GetObject("listVariablesCH3.TextAlign");
            listVariablesCH3.Width = (int)resources.GetObject("listVariablesCH3.Width");
            // 
            // listVariablesCH4
            // 
            listVariablesCH4.Text = resources.GetString("listVariablesCH4.Text");
            listVariablesCH4.TextAlign = (System.Windows.Forms.HorizontalAlignment)resources.GetObject("listVariablesCH4.TextAlign");
            listVariablesCH4.Width = (int)resources.GetObject("listVariablesCH4.Width");
            // 
            // listVariablesCH5
            // 
            listVariablesCH5.Text = resources.GetString("listVariablesCH5.Text");
            listVariablesCH5.TextAlign = (System.Windows.Forms.HorizontalAlignment)resources.GetObject("listVariablesCH5.TextAlign");
            listVariablesCH5.Width = (int)resources.GetObject("listVariablesCH5.Width");
            // 
            // contextMenu
            // 
            contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            menuItemSelectAll,
            menuItemDeselectAll,
            menuItem1,
            menuItemShowAll});
            contextMenu.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("contextMenu.RightToLeft");
            // 
            // menuItemSelectAll
            // 
            menuItemSelectAll.Enabled = (bool)resources.GetObject("menuItemSelectAll.Enabled");
            menuItemSelectAll.Index = 0;
            menuItemSelectAll.Shortcut = (System.Windows.Forms.Shortcut)resources.GetObject("menuItemSelectAll.Shortcut");
            menuItemSelectAll.ShowShortcut = (bool)resources.GetObject("menuItemSelectAll.ShowShortcut");
            menuItemSelectAll.Text = resources.GetString("menuItemSelectAll.Text");
            menuItemSelectAll.Visible = (bool)resources.GetObject("menuItemSelectAll.Visible");
            menuItemSelectAll.Click += new System.EventHandler(menuItemSelectAll_Click);
            // 
            // menuItemDeselectAll
            // 
            menuItemDeselectAll.Enabled = (bool)resources.GetObject("menuItemDeselectAll.Enabled");
            menuItemDeselectAll.Index = 1;
            menuItemDeselectAll.Shortcut = (System.Windows.Forms.Shortcut)resources.GetObject("menuItemDeselectAll.Shortcut");
            menuItemDeselectAll.ShowShortcut = (bool)resources.GetObject("menuItemDeselectAll.ShowShortcut");
            menuItemDeselectAll.Text = resources.GetString("menuItemDeselectAll.Text");
            menuItemDeselectAll.Visible = (bool)resources.GetObject("menuItemDeselectAll.Visible");
            menuItemDeselectAll.Click += new System.EventHandler(menuItemDeselectAll_Click);
            // 
            // menuItem1
            // 
            menuItem1.Enabled = (bool)resources.GetObject("menuItem1.Enabled");
            menuItem1.Index = 2;
            menuItem1.Shortcut = (System.Windows.Forms.Shortcut)resources.GetObject("menuItem1.Shortcut");
            menuItem1.ShowShortcut = (bool)resources.GetObject("menuItem1.ShowShortcut");
            menuItem1.Text = resources.GetString("menuItem1.Text");
            menuItem1.Visible = (bool)resources.GetObject("menuItem1.Visible");
            // 
            // menuItemShowAll
            // 
            menuItemShowAll.Enabled = (bool)resources.GetObject("menuItemShowAll.Enabled");
            menuItemShowAll.Index = 3;
            menuItemShowAll.Shortcut = (System.Windows.Forms.Shortcut)resources.GetObject("menuItemShowAll.Shortcut");
            menuItemShowAll.ShowShortcut = (bool)resources.GetObject("menuItemShowAll.ShowShortcut");
            menuItemShowAll.Text = resources.GetString("menuItemShowAll.Text");
            menuItemShowAll.Visible = (bool)resources.GetObject("menuItemShowAll.Visible");
            menuItemShowAll.Click += new System.EventHandler(menuItemShowAll_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
            buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
            buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("buttonCancel.Anchor");
            buttonCancel.BackgroundImage = (System.Drawing.Image)resources.GetObject("buttonCancel.BackgroundImage");
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("buttonCancel.Dock");
            buttonCancel.Enabled = (bool)resources.GetObject("buttonCancel.Enabled");
            buttonCancel.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("buttonCancel.FlatStyle");
            buttonCancel.Font = (System.Drawing.Font)resources.GetObject("buttonCancel.Font");
            buttonCancel.Image = (System.Drawing.Image)resources.GetObject("buttonCancel.Image");
            buttonCancel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("buttonCancel.ImageAlign");
            buttonCancel.ImageIndex = (int)resources.GetObject("buttonCancel.ImageIndex");
            buttonCancel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("buttonCancel.ImeMode");
            buttonCancel.Location = (System.Drawing.Point)resources.GetObject("buttonCancel.Location");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("buttonCancel.RightToLeft");
            buttonCancel.Size = (System.Drawing.Size)resources.GetObject("buttonCancel.Size");
            buttonCancel.TabIndex = (int)resources.GetObject("buttonCancel.TabIndex");
            buttonCancel.Text = resources.GetString("buttonCancel.Text");
            buttonCancel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("buttonCancel.TextAlign");
            buttonCancel.Visible = (bool)resources.GetObject("buttonCancel.Visible");
            // 
            // buttonOK
            // 
            buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
            buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
            buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("buttonOK.Anchor");
            buttonOK.BackgroundImage = (System.Drawing.Image)resources.GetObject("buttonOK.BackgroundImage");
            buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOK.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("buttonOK.Dock");
            buttonOK.Enabled = (bool)resources.GetObject("buttonOK.Enabled");
            buttonOK.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("buttonOK.FlatStyle");
            buttonOK.Font = (System.Drawing.Font)resources.GetObject("buttonOK.Font");
            buttonOK.Image = (System.Drawing.Image)resources.GetObject("buttonOK.Image");
            buttonOK.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("buttonOK.ImageAlign");
            buttonOK.ImageIndex = (int)resources.GetObject("buttonOK.ImageIndex");
            buttonOK.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("buttonOK.ImeMode");
            buttonOK.Location = (System.Drawing.Point)resources.GetObject("buttonOK.Location");
            buttonOK.Name = "buttonOK";
            buttonOK.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("buttonOK.RightToLeft");
            buttonOK.Size = (System.Drawing.Size)resources.GetObject("buttonOK.Size");
            buttonOK.TabIndex = (int)resources.GetObject("buttonOK.TabIndex");
            buttonOK.Text = resources.GetString("buttonOK.Text");
            buttonOK.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("buttonOK.TextAlign");
            buttonOK.Visible = (bool)resources.GetObject("buttonOK.Visible");
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // FFrequencyTable
            // 
            AcceptButton = buttonOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (System.Drawing.Size)resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            CancelButton = buttonCancel;
            this.ClientSize = (System.Drawing.Size)resources.GetObject("$this.ClientSize");
            this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
            this.Controls.Add(listViewVariables);
            this.Enabled = (bool)resources.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("$this.ImeMode");
            this.Location = (System.Drawing.Point)resources.GetObject("$this.Location");
            this.MaximumSize = (System.Drawing.Size)resources.GetObject("$this.MaximumSize");
            this.MinimizeBox = false;
            this.MinimumSize = (System.Drawing.Size)resources.GetObject("$this.MinimumSize");
            this.Name = "FFrequencyTable";
            this.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
            this.ShowInTaskbar = false;
            this.StartPosition = (System.Windows.Forms.FormStartPosition)resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(FFrequencyTable_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The chooser receives the study before Reload, LoadFilters and ResetFilters run, in that
        /// order.
        /// </summary>
        private void FFrequencyTable_Load(object sender, System.EventArgs e)
        {
            if (m_study != null)
            {
                listViewVariables.SetStudy(m_study.hasLevels, m_study.variables);
            }
            else
            {
                listViewVariables.SetStudy(false, null);
            }
            listViewVariables.Reload();
            listViewVariables.LoadFilters();
            listViewVariables.ResetFilters();
            // AllowReplace is set to true in InitializeComponent and is only turned off here, once
            // the list is loaded.
            listViewVariables.AllowReplace = false;
        }

        private void menuItemSelectAll_Click(object sender, System.EventArgs e)
        {
            // BeginUpdate and EndUpdate batch the changes so a long list is redrawn once rather
            // than once per item.
            listViewVariables.BeginUpdate();
            foreach (ListViewItem item in listViewVariables.Items)
            {
                item.Selected = true;
            }
            listViewVariables.EndUpdate();
        }

        private void menuItemDeselectAll_Click(object sender, System.EventArgs e)
        {
            listViewVariables.BeginUpdate();
            foreach (ListViewItem item in listViewVariables.Items)
            {
                item.Selected = false;
            }
            listViewVariables.EndUpdate();
        }

        private void listViewVariables_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            listViewVariables.ColumnClicked(e.Column);
        }

        private void menuItemShowAll_Click(object sender, System.EventArgs e)
        {
            listViewVariables.ResetFilters();
        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes after this handler finishes. Each
        /// selected row's Tag is expected to be a wrapper whose data is an SDBVariable. Tables are
        /// appended in SelectedItems order.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem item in listViewVariables.SelectedItems)
            {
                SDBListViewItemWrapper wrapper = item.Tag as SDBListViewItemWrapper;
                m_selection.Add(new SDBVariableFrequencyTable(wrapper.data as SDBVariable));
            }
        }
    }
}
