/*
 * Edits a variable's label set in a modal dialog, working on the labels object inside a
 * transaction that OK commits and Cancel rolls back. Display takes the variable from a list view
 * wrapper and shows the dialog. The Load handler then looks up the labels by the variable's labels
 * name, fills the name, type and size fields, and loads the labels into the list view. Context
 * menu and button handlers change the selected rows' labels in place through each row's Tag and
 * repaint only the affected rows. The popup handler shows or hides menu items by position,
 * according to the column the list view reports as selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Misc;
using Sytaria.SDBGraphics;

namespace Sytaria.Study
{
	/// <summary>
	/// Dialog class for editing the labels of a variable.
	/// </summary>
	public class FFormatsDlg : SDBListViewButtonEditorDlg
	{
		#region Controls
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelFormatName;
		private System.Windows.Forms.TextBox textBoxFormatName;
		private System.Windows.Forms.Label labelFormatType;
		private System.Windows.Forms.Label labelFormatTypeValue;
		private System.Windows.Forms.Label labelFormatSize;
		private System.Windows.Forms.Label labelFormatSizeValue;
		private System.Windows.Forms.ColumnHeader FormatItemsCH1;
		private System.Windows.Forms.ColumnHeader FormatItemsCH2;
		private System.Windows.Forms.ColumnHeader FormatItemsCH3;
		private System.Windows.Forms.ColumnHeader FormatItemsCH4;
		private System.Windows.Forms.ColumnHeader FormatItemsCH5;
		private System.Windows.Forms.ColumnHeader FormatItemsCH6;
		/// <summary>
		/// Each row's Tag is an SDBListViewItemWrapper whose data is the SDBLabel drawn on that
		/// row; the menu handlers reach the labels through it.
		/// </summary>
		private SDBListViewFormats listViewFormatItems;
		/// <summary>
		/// The popup handler addresses items by index, so the order set in InitializeComponent must
		/// be kept: copy, paste, reset, separator, add, delete, duplicate, separator, font, indent
		/// right, indent left, separator, sum, menuItem1, check all, uncheck all.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenuLabels;
		private System.Windows.Forms.MenuItem menuItemLabelsCopy;
		private System.Windows.Forms.MenuItem menuItemLabelsPaste;
		private System.Windows.Forms.MenuItem menuItemLabelsSeparator1;
		private System.Windows.Forms.MenuItem menuItemLabelsDuplicate;
		private System.Windows.Forms.MenuItem menuItemLabelsDelete;
		private System.Windows.Forms.MenuItem menuItemLabelsSeparator2;
		private System.Windows.Forms.MenuItem menuItemLabelsIndentRight;
		private System.Windows.Forms.MenuItem menuItemLabelsIndentLeft;
		private System.Windows.Forms.FontDialog fontDialogLabels;
		private System.Windows.Forms.MenuItem menuItemLabelsSeparator3;
		private System.Windows.Forms.MenuItem menuItemLabelsSum;
		#endregion

		/// <summary>
		/// Variable being edited; set from the base object here and again by Display, then
		/// committed or rolled back along with the labels.
		/// </summary>
		private SDBVariable m_variable;
		/// <summary>
		/// Label set looked up in Load; it stays null when the lookup fails, which the Cancel
		/// handler checks.
		/// </summary>
		private SDBLabels m_labels;
		private System.Windows.Forms.MenuItem menuItemLabelsReset;
		private System.Windows.Forms.MenuItem menuItemLabelsFont;
		private System.Windows.Forms.MenuItem menuItemLabelsAdd;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemLabelsCheckAll;
		private System.Windows.Forms.MenuItem menuItemLabelsUncheckAll;
		private System.ComponentModel.Container components;
	
		public FFormatsDlg() : base()
		{
			InitializeComponent();

			// Display replaces this with the variable carried by its wrapper argument before the
			// dialog is shown.
			m_variable = (SDBVariable) m_object;
		}

		#region Windows Form Designer generated code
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFormatsDlg));
			this.labelFormatName = new System.Windows.Forms.Label();
			this.textBoxFormatName = new System.Windows.Forms.TextBox();
			this.labelFormatType = new System.Windows.Forms.Label();
			this.labelFormatTypeValue = new System.Windows.Forms.Label();
			this.labelFormatSize = new System.Windows.Forms.Label();
			this.labelFormatSizeValue = new System.Windows.Forms.Label();
			this.listViewFormatItems = new Sytaria.Study.SDBListViewFormats();
			this.FormatItemsCH1 = new System.Windows.Forms.ColumnHeader();
			this.FormatItemsCH2 = new System.Windows.Forms.ColumnHeader();
			this.FormatItemsCH3 = new System.Windows.Forms.ColumnHeader();
			this.FormatItemsCH4 = new System.Windows.Forms.ColumnHeader();
			this.FormatItemsCH5 = new System.Windows.Forms.ColumnHeader();
			this.FormatItemsCH6 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuLabels = new System.Windows.Forms.ContextMenu();
			this.menuItemLabelsCopy = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsPaste = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsReset = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsAdd = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsDelete = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsFont = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsIndentRight = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsIndentLeft = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsSeparator3 = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsSum = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsCheckAll = new System.Windows.Forms.MenuItem();
			this.menuItemLabelsUncheckAll = new System.Windows.Forms.MenuItem();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.fontDialogLabels = new System.Windows.Forms.FontDialog();
			this.SuspendLayout();
			// 
			// labelFormatName
			// 
			resources.ApplyResources(this.labelFormatName, "labelFormatName");
			this.labelFormatName.Name = "labelFormatName";
			// 
			// textBoxFormatName
			// 
			resources.ApplyResources(this.textBoxFormatName, "textBoxFormatName");
			this.textBoxFormatName.Name = "textBoxFormatName";
			// 
			// labelFormatType
			// 
			resources.ApplyResources(this.labelFormatType, "labelFormatType");
			this.labelFormatType.Name = "labelFormatType";
			// 
			// labelFormatTypeValue
			// 
			resources.ApplyResources(this.labelFormatTypeValue, "labelFormatTypeValue");
			this.labelFormatTypeValue.Name = "labelFormatTypeValue";
			// 
			// labelFormatSize
			// 
			resources.ApplyResources(this.labelFormatSize, "labelFormatSize");
			this.labelFormatSize.Name = "labelFormatSize";
			// 
			// labelFormatSizeValue
			// 
			resources.ApplyResources(this.labelFormatSizeValue, "labelFormatSizeValue");
			this.labelFormatSizeValue.Name = "labelFormatSizeValue";
			// 
			// listViewFormatItems
			// 
			this.listViewFormatItems.AllowReplace = true;
			resources.ApplyResources(this.listViewFormatItems, "listViewFormatItems");
			this.listViewFormatItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FormatItemsCH1,
            this.FormatItemsCH2,
            this.FormatItemsCH3,
            this.FormatItemsCH4,
            this.FormatItemsCH5,
            this.FormatItemsCH6});
			this.listViewFormatItems.ContextMenu = this.contextMenuLabels;
			this.listViewFormatItems.DeleteTagEvent = null;
			this.listViewFormatItems.Find = null;
			this.listViewFormatItems.FullRowSelect = true;
			this.listViewFormatItems.MeasureItem = null;
			this.listViewFormatItems.Name = "listViewFormatItems";
			this.listViewFormatItems.NewTagEvent = null;
			this.listViewFormatItems.selectedColumn = -1;
			this.listViewFormatItems.UseCompatibleStateImageBehavior = false;
			this.listViewFormatItems.View = System.Windows.Forms.View.Details;
			// 
			// FormatItemsCH1
			// 
			resources.ApplyResources(this.FormatItemsCH1, "FormatItemsCH1");
			// 
			// FormatItemsCH2
			// 
			resources.ApplyResources(this.FormatItemsCH2, "FormatItemsCH2");
			// 
			// FormatItemsCH3
			// 
			resources.ApplyResources(this.FormatItemsCH3, "FormatItemsCH3");
			// 
			// FormatItemsCH4
			// 
			resources.ApplyResources(this.FormatItemsCH4, "FormatItemsCH4");
			// 
			// FormatItemsCH5
			// 
			resources.ApplyResources(this.FormatItemsCH5, "FormatItemsCH5");
			// 
			// FormatItemsCH6
			// 
			resources.ApplyResources(this.FormatItemsCH6, "FormatItemsCH6");
			// 
			// contextMenuLabels
			// 
			this.contextMenuLabels.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemLabelsCopy,
            this.menuItemLabelsPaste,
            this.menuItemLabelsReset,
            this.menuItemLabelsSeparator1,
            this.menuItemLabelsAdd,
            this.menuItemLabelsDelete,
            this.menuItemLabelsDuplicate,
            this.menuItemLabelsSeparator2,
            this.menuItemLabelsFont,
            this.menuItemLabelsIndentRight,
            this.menuItemLabelsIndentLeft,
            this.menuItemLabelsSeparator3,
            this.menuItemLabelsSum,
            this.menuItem1,
            this.menuItemLabelsCheckAll,
            this.menuItemLabelsUncheckAll});
			this.contextMenuLabels.Popup += new System.EventHandler(this.contextMenuLabels_Popup);
			// 
			// menuItemLabelsCopy
			// 
			this.menuItemLabelsCopy.Index = 0;
			resources.ApplyResources(this.menuItemLabelsCopy, "menuItemLabelsCopy");
			this.menuItemLabelsCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
			// 
			// menuItemLabelsPaste
			// 
			this.menuItemLabelsPaste.Index = 1;
			resources.ApplyResources(this.menuItemLabelsPaste, "menuItemLabelsPaste");
			this.menuItemLabelsPaste.Click += new System.EventHandler(this.menuItemLabelsPaste_Click);
			// 
			// menuItemLabelsReset
			// 
			this.menuItemLabelsReset.Index = 2;
			resources.ApplyResources(this.menuItemLabelsReset, "menuItemLabelsReset");
			this.menuItemLabelsReset.Click += new System.EventHandler(this.menuItemLabelsReset_Click);
			// 
			// menuItemLabelsSeparator1
			// 
			this.menuItemLabelsSeparator1.Index = 3;
			resources.ApplyResources(this.menuItemLabelsSeparator1, "menuItemLabelsSeparator1");
			// 
			// menuItemLabelsAdd
			// 
			this.menuItemLabelsAdd.Index = 4;
			resources.ApplyResources(this.menuItemLabelsAdd, "menuItemLabelsAdd");
			this.menuItemLabelsAdd.Click += new System.EventHandler(this.menuItemLabelsAdd_Click);
			// 
			// menuItemLabelsDelete
			// 
			this.menuItemLabelsDelete.Index = 5;
			resources.ApplyResources(this.menuItemLabelsDelete, "menuItemLabelsDelete");
			this.menuItemLabelsDelete.Click += new System.EventHandler(this.menuItemLabelsDelete_Click);
			// 
			// menuItemLabelsDuplicate
			// 
			this.menuItemLabelsDuplicate.Index = 6;
			resources.ApplyResources(this.menuItemLabelsDuplicate, "menuItemLabelsDuplicate");
			this.menuItemLabelsDuplicate.Click += new System.EventHandler(this.menuItemLabelsDuplicate_Click);
			// 
			// menuItemLabelsSeparator2
			// 
			this.menuItemLabelsSeparator2.Index = 7;
			resources.ApplyResources(this.menuItemLabelsSeparator2, "menuItemLabelsSeparator2");
			// 
			// menuItemLabelsFont
			// 
			this.menuItemLabelsFont.Index = 8;
			resources.ApplyResources(this.menuItemLabelsFont, "menuItemLabelsFont");
			this.menuItemLabelsFont.Click += new System.EventHandler(this.menuItemLabelsFormat_Click);
			// 
			// menuItemLabelsIndentRight
			// 
			this.menuItemLabelsIndentRight.Index = 9;
			resources.ApplyResources(this.menuItemLabelsIndentRight, "menuItemLabelsIndentRight");
			this.menuItemLabelsIndentRight.Click += new System.EventHandler(this.menuItemLabelsIndentRight_Click);
			// 
			// menuItemLabelsIndentLeft
			// 
			this.menuItemLabelsIndentLeft.Index = 10;
			resources.ApplyResources(this.menuItemLabelsIndentLeft, "menuItemLabelsIndentLeft");
			this.menuItemLabelsIndentLeft.Click += new System.EventHandler(this.menuItemLabelsIndentLeft_Click);
			// 
			// menuItemLabelsSeparator3
			// 
			this.menuItemLabelsSeparator3.Index = 11;
			resources.ApplyResources(this.menuItemLabelsSeparator3, "menuItemLabelsSeparator3");
			// 
			// menuItemLabelsSum
			// 
			this.menuItemLabelsSum.Index = 12;
			resources.ApplyResources(this.menuItemLabelsSum, "menuItemLabelsSum");
			this.menuItemLabelsSum.Click += new System.EventHandler(this.menuItemLabelsSum_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 13;
			resources.ApplyResources(this.menuItem1, "menuItem1");
			// 
			// menuItemLabelsCheckAll
			// 
			this.menuItemLabelsCheckAll.Index = 14;
			resources.ApplyResources(this.menuItemLabelsCheckAll, "menuItemLabelsCheckAll");
			this.menuItemLabelsCheckAll.Click += new System.EventHandler(this.menuItemLabelsCheckAll_Click);
			// 
			// menuItemLabelsUncheckAll
			// 
			this.menuItemLabelsUncheckAll.Index = 15;
			resources.ApplyResources(this.menuItemLabelsUncheckAll, "menuItemLabelsUncheckAll");
			this.menuItemLabelsUncheckAll.Click += new System.EventHandler(this.menuItemLabelsUncheckAll_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FFormatsDlg
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.listViewFormatItems);
			this.Controls.Add(this.labelFormatSizeValue);
			this.Controls.Add(this.labelFormatSize);
			this.Controls.Add(this.labelFormatTypeValue);
			this.Controls.Add(this.labelFormatType);
			this.Controls.Add(this.textBoxFormatName);
			this.Controls.Add(this.labelFormatName);
			this.Name = "FFormatsDlg";
			this.Load += new System.EventHandler(this.FFormatsDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Dialog Box interface
		/// <summary>
		/// Displays the labels dialog box for the variable wrapped by the parameter.
		/// </summary>
		public override DialogResult Display(System.Object v)
		{
            // The argument must be an SDBListViewItemWrapper whose data is an SDBVariable,
            // otherwise the casts throw.
            m_variable = (SDBVariable)((SDBListViewItemWrapper)v).data;
			// The dialog is reused: each set starts on the first column, whose menu can add the
			// first label of an empty set.
			listViewFormatItems.selectedColumn = 0;
			// Blocks until the dialog closes; the control box is hidden, so OK and Cancel (or
			// Enter and Escape) are the usual ways out.
			return ShowDialog();
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Update current controls' values.
		/// </summary>
		private void FFormatsDlg_Load(object sender, System.EventArgs e)
		{
			// Load runs on every showing, so the labels are looked up by name afresh each time
			// Display is called.
			m_labels = m_variable.study.GetLabels(m_variable.labels);
			if(m_labels != null) 
			{
				// List view edits change these label objects directly until the OK or Cancel
				// handler ends this transaction.
				m_labels.StartTransaction();
				textBoxFormatName.Text = m_variable.labels;
				labelFormatTypeValue.Text = m_variable.typeAsString;
				// Size applies only to TEXT variables; for any other type both size labels are
				// hidden.
				if(m_variable.type == EVariableType.TEXT) 
				{
					labelFormatSizeValue.Text = m_variable.size.ToString();
				}
				else 
				{
					labelFormatSize.Visible = false;
					labelFormatSizeValue.Visible = false;
				}
				listViewFormatItems.Load(m_labels);
			}
			else 
			{
				// For an unknown labels name, the error is reported, the variable's labels name is
				// cleared and the dialog closes through Cancel. The Cancel handler skips the
				// rollback because m_labels is null, so the cleared name remains.
				SDBMessages.DisplayError(m_variable.name, "Study.Errors.InvalidLabels", null);
				m_variable.labels = "";
				CancelButton.PerformClick();
			}
		}

		/// <summary>
		/// Toggles italic on every selected label. Each row is invalidated in the loop, and a
		/// single Update repaints them together.
		/// </summary>
		private void buttonFormatItalic_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in listViewFormatItems.SelectedItems) 
			{
				SDBLabel label = (SDBLabel) item.Tag;
				label.italic = !label.italic;
				listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();
		}

		private void buttonFormatBold_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in listViewFormatItems.SelectedItems) 
			{
				SDBLabel label = (SDBLabel) item.Tag;
				label.bold = !label.bold;
				listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();
		}

		/// <summary>
		/// Moves each selected label one indent step right and repaints the affected rows.
		/// </summary>
		private void buttonFormatRight_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in listViewFormatItems.SelectedItems) 
			{
				SDBLabel label = (SDBLabel) item.Tag;
				label.indent++;
				listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();
		}

		/// <summary>
		/// Moves each selected label one indent step left; no lower bound is checked here.
		/// </summary>
		private void buttonFormatLeft_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in listViewFormatItems.SelectedItems) 
			{
				SDBLabel label = (SDBLabel) item.Tag;
				label.indent--;
				listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();
		}

		private void buttonCopy_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.Copy();
		}

		private void buttonPaste_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.Paste();
		}

		private void menuItemCopy_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.Copy();		
		}

		private void menuItemLabelsPaste_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.Paste();		
		}

		private void menuItemLabelsInsert_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.AddItem();			
		}

		/// <summary>
		/// Duplicates only the first selected row, in both the label set and the list view.
		/// </summary>
		private void menuItemLabelsDuplicate_Click(object sender, System.EventArgs e)
		{
			// If no row is selected, index stays 0 and nothing is changed.
			int index = 0;
			if(listViewFormatItems.SelectedIndices.Count > 0) 
			{
				index = listViewFormatItems.SelectedIndices[0];
				SDBLabel newLabel = m_labels.DuplicateLabel(index);
				SDBListViewItemWrapper oldWrapper = (SDBListViewItemWrapper) listViewFormatItems.Items[index].Tag;
				// Inserting at the original index puts the copy above the original, which moves
				// down one row. The new wrapper shares the original's list view and template but
				// wraps the new label.
				ListViewItem newItem = listViewFormatItems.Items.Insert(index, "");
				newItem.Tag = new SDBListViewItemWrapper(oldWrapper.listView, newLabel, oldWrapper.template);
			}
		
		}

		private void menuItemLabelsDelete_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.DeleteItems();		
		}

		private void menuItemLabelsFormat_Click(object sender, System.EventArgs e)
		{
			if(listViewFormatItems.SelectedItems.Count > 0) 
			{
				SDBLabel firstLabel = (SDBLabel) ((SDBListViewItemWrapper) listViewFormatItems.SelectedItems[0].Tag).data;
				// Preloads the font dialog with the first selected label's font; with no
				// selection, the dialog keeps the font it last had.
				fontDialogLabels.Font = GetFont(firstLabel);
			}
			// With nothing selected, the chosen font is applied to no label.
			if(fontDialogLabels.ShowDialog(this) == DialogResult.OK) 
			{
				foreach(ListViewItem item in listViewFormatItems.SelectedItems) 
				{
					SDBLabel label = (SDBLabel) ((SDBListViewItemWrapper) item.Tag).data;
					label.bold = fontDialogLabels.Font.Bold;
					label.italic = fontDialogLabels.Font.Italic;
					label.family = fontDialogLabels.Font.Name;
					// The size is truncated to an integer, so a 10.5 point choice is stored as 10.
					label.size = (int) fontDialogLabels.Font.Size;
					label.underline = fontDialogLabels.Font.Underline;
					label.strikeOut = fontDialogLabels.Font.Strikeout;
					listViewFormatItems.Invalidate(item.Bounds);
				}
				listViewFormatItems.Update();
			}
		}

		private void menuItemLabelsIndentRight_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in listViewFormatItems.SelectedItems) 
			{
				SDBLabel label = (SDBLabel) ((SDBListViewItemWrapper) item.Tag).data;
				label.indent++;
				listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();
		}

		private void menuItemLabelsIndentLeft_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in listViewFormatItems.SelectedItems) 
			{
				SDBLabel label = (SDBLabel) ((SDBListViewItemWrapper) item.Tag).data;
				// The indent is decremented with no bound checked here.
				label.indent--;
				listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();
		}
		private void menuItemLabelsSum_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.InsertSum(m_variable.type);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Commits the variable, then the labels, ending the label transaction opened in Load.
			m_variable.Commit();
			m_labels.Commit();			
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// m_labels is null when Load failed and clicked Cancel itself; in that case there is
			// no transaction to roll back.
			if(m_labels != null)
			{
				m_variable.Rollback();
				m_labels.Rollback();			
			}
			Close();
		}

		private void menuItemLabelsReset_Click(object sender, System.EventArgs e)
		{
			listViewFormatItems.Reset();
		}


		private void contextMenuLabels_Popup(object sender, System.EventArgs e)
		{
			// With no column selected (-1), the menu keeps whatever visibility it had from the
			// last popup.
			if(listViewFormatItems.selectedColumn != - 1) {
				// Whether copy, paste and reset (items 0 to 2) appear is asked of the list view
				// for the selected column.
				contextMenuLabels.MenuItems[0].Visible = listViewFormatItems.AllowCopy(listViewFormatItems.selectedColumn);
				contextMenuLabels.MenuItems[1].Visible = listViewFormatItems.AllowPaste(listViewFormatItems.selectedColumn);
				contextMenuLabels.MenuItems[2].Visible = listViewFormatItems.AllowReset(listViewFormatItems.selectedColumn);
				switch(listViewFormatItems.selectedColumn) 
				{
					// Column 0 shows every item from add through sum.
					case 0 :
						contextMenuLabels.MenuItems[4].Visible = true;
						contextMenuLabels.MenuItems[5].Visible = true;
						contextMenuLabels.MenuItems[6].Visible = true;
						contextMenuLabels.MenuItems[7].Visible = true;
						contextMenuLabels.MenuItems[8].Visible = true;
						contextMenuLabels.MenuItems[9].Visible = true;
						contextMenuLabels.MenuItems[10].Visible = true;
						contextMenuLabels.MenuItems[11].Visible = true;
						contextMenuLabels.MenuItems[12].Visible = true;
						break;
					// Column 1 hides items 4 to 12, leaving at most copy, paste and reset.
					case 1 :
						contextMenuLabels.MenuItems[4].Visible = false;
						contextMenuLabels.MenuItems[5].Visible = false;
						contextMenuLabels.MenuItems[6].Visible = false;
						contextMenuLabels.MenuItems[7].Visible = false;
						contextMenuLabels.MenuItems[8].Visible = false;
						contextMenuLabels.MenuItems[9].Visible = false;
						contextMenuLabels.MenuItems[10].Visible = false;
						contextMenuLabels.MenuItems[11].Visible = false;
						contextMenuLabels.MenuItems[12].Visible = false;
						break;
					// Column 2 hides add, delete, duplicate and their separator, but keeps font,
					// indent and sum.
					case 2 :
						contextMenuLabels.MenuItems[4].Visible = false;
						contextMenuLabels.MenuItems[5].Visible = false;
						contextMenuLabels.MenuItems[6].Visible = false;
						contextMenuLabels.MenuItems[7].Visible = false;
						contextMenuLabels.MenuItems[8].Visible = true;
						contextMenuLabels.MenuItems[9].Visible = true;
						contextMenuLabels.MenuItems[10].Visible = true;
						contextMenuLabels.MenuItems[11].Visible = true;
						contextMenuLabels.MenuItems[12].Visible = true;
						break;
					// Columns 3 to 5 hide items 3 to 12; item 3 is recomputed after the switch.
					// Any other column matches no case, so items 4 to 12 stay as the previous
					// popup left them.
					case 3:
					case 4:
					case 5:
						contextMenuLabels.MenuItems[3].Visible = false;
						contextMenuLabels.MenuItems[4].Visible = false;
						contextMenuLabels.MenuItems[5].Visible = false;
						contextMenuLabels.MenuItems[6].Visible = false;
						contextMenuLabels.MenuItems[7].Visible = false;
						contextMenuLabels.MenuItems[8].Visible = false;
						contextMenuLabels.MenuItems[9].Visible = false;
						contextMenuLabels.MenuItems[10].Visible = false;
						contextMenuLabels.MenuItems[11].Visible = false;
						contextMenuLabels.MenuItems[12].Visible = false;
						break;
				}
				// The first separator shows only when copy, paste or reset is above it and sum is
				// shown. For example, column 1 hides sum, so the separator stays hidden there.
				contextMenuLabels.MenuItems[3].Visible = (contextMenuLabels.MenuItems[0].Visible || 
					contextMenuLabels.MenuItems[1].Visible || contextMenuLabels.MenuItems[2].Visible)
					&& contextMenuLabels.MenuItems[12].Visible;

				// menuItem1, check all and uncheck all appear only when the selected column is a
				// checkbox column.
				bool isCheckBox = listViewFormatItems.isCheckBox(listViewFormatItems.selectedColumn);
				contextMenuLabels.MenuItems[13].Visible = isCheckBox;
				contextMenuLabels.MenuItems[14].Visible = isCheckBox;
				contextMenuLabels.MenuItems[15].Visible = isCheckBox;

			}
		}

		private void menuItemLabelsAdd_Click(object sender, System.EventArgs e)
		{
			
			listViewFormatItems.AddItem();					
		}
		#endregion
	
		#region Helpers
		/// <summary>
		/// Builds an SDBFont from the label's stored font data and returns its Font, which Format
		/// uses to preload the font dialog.
		/// </summary>
		public Font GetFont(SDBLabel label) 
		{
			SDBFont font = new SDBFont(label.fontData);
			return font.font;
		}

		#endregion

		/// <summary>
		/// Sets the selected column's value to true on every row, selected or not, through each
		/// row's wrapper, then repaints once.
		/// </summary>
		private void menuItemLabelsCheckAll_Click(object sender, System.EventArgs e)
		{
			int index = listViewFormatItems.selectedColumn;
			foreach(ListViewItem item in listViewFormatItems.Items) 
			{
			   SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper) item.Tag;
			   wrapper.SetValue(index, true);
			   listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();
		}

		/// <summary>
		/// Same as check all, but sets the selected column's value to false on every row.
		/// </summary>
		private void menuItemLabelsUncheckAll_Click(object sender, System.EventArgs e)
		{
			int index = listViewFormatItems.selectedColumn;
			foreach(ListViewItem item in listViewFormatItems.Items) 
			{
				SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper) item.Tag;
				wrapper.SetValue(index, false);
				listViewFormatItems.Invalidate(item.Bounds);
			}
			listViewFormatItems.Update();		
		}
	}
}
