/*
 * Hosts the study-variables list view in a user control and drives it from a right-click menu
 * whose handlers mostly forward to that list view. The study must be assigned through study or
 * SetStudy before the menu opens or a preview handler runs, because these read m_study, and
 * SetStudy hands the same study to the list view. On each popup the menu visibility is rebuilt by
 * item position: all items shown, then some hidden according to the clicked column, whether the
 * study has levels, and whether any selected variable is read-only. Preview handlers step through
 * the study's preview records and redraw the list, and Format From Data asks for data files when
 * none are set, checks the variables and initialises their formats.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Sytaria.Misc;

namespace Sytaria.Study
{
	/// <summary>
	/// Summary description for EditVariablesPanel.
	/// </summary>
	public class SDBVariablesEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The list view holding the study variables; almost every menu action works on it.
		/// </summary>
		private SDBListViewVariables listViewStudyVariables;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH1;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH2;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH3;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH5;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH4;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH6;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH7;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH8;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH9;
		private System.Windows.Forms.ColumnHeader StudyVariablesCH10;
		private System.Windows.Forms.ContextMenu contextMenuVariables;
		private System.Windows.Forms.MenuItem menuItemVariableCopy;
		private System.Windows.Forms.MenuItem menuItemVariablePaste;
		private System.Windows.Forms.MenuItem menuItemVariableSeparator1;
		private System.Windows.Forms.MenuItem menuItemVariableInsert;
		private System.Windows.Forms.MenuItem menuItemVariableDelete;
		private System.Windows.Forms.MenuItem menuItemVariableDuplicate;
		private System.Windows.Forms.MenuItem menuItemVariableReset;
		private System.Windows.Forms.MenuItem menuItemVariableNext;
		private System.Windows.Forms.MenuItem menuItemVariableBackToFirst;
		private System.Windows.Forms.MenuItem menuItemVariableImport;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Setting the study goes through SetStudy so the list view receives the same object.
		/// </summary>
		public SDBStudy study
		{
			get
			{
				return m_study;
			}
			set
			{
				SetStudy(value);
			}
		}
		private System.Windows.Forms.MenuItem menuItemVariableLink;
		private System.Windows.Forms.MenuItem menuItemVariableSeparator2;
		private System.Windows.Forms.MenuItem menuItemVariableSeparator3;
		private System.Windows.Forms.MenuItem menuItemVariableFrequencyTable;
		private System.Windows.Forms.MenuItem menuItemVariableTopic;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemVariableReferences;
		private System.Windows.Forms.MenuItem menuItemVariableReferencedBy;
		private System.Windows.Forms.MenuItem menuItemVariableFormatFromData;
		/// <summary>
		/// Multi-select file chooser that Format From Data uses when the study has no data files.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialogStudyPreview;
		private SDBStudy m_study;
		public SDBListView.SDBListView variablesList
		{
			get
			{
				return listViewStudyVariables;
			}
		}

		public SDBVariablesEditor()
		{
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDBVariablesEditor));
			this.listViewStudyVariables = new Sytaria.Study.SDBListViewVariables();
			this.StudyVariablesCH1 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH2 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH3 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH5 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH4 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH6 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH7 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH8 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH9 = new System.Windows.Forms.ColumnHeader();
			this.StudyVariablesCH10 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuVariables = new System.Windows.Forms.ContextMenu();
			this.menuItemVariableCopy = new System.Windows.Forms.MenuItem();
			this.menuItemVariablePaste = new System.Windows.Forms.MenuItem();
			this.menuItemVariableSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemVariableInsert = new System.Windows.Forms.MenuItem();
			this.menuItemVariableDelete = new System.Windows.Forms.MenuItem();
			this.menuItemVariableDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItemVariableReset = new System.Windows.Forms.MenuItem();
			this.menuItemVariableNext = new System.Windows.Forms.MenuItem();
			this.menuItemVariableBackToFirst = new System.Windows.Forms.MenuItem();
			this.menuItemVariableSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuItemVariableImport = new System.Windows.Forms.MenuItem();
			this.menuItemVariableLink = new System.Windows.Forms.MenuItem();
			this.menuItemVariableSeparator3 = new System.Windows.Forms.MenuItem();
			this.menuItemVariableFrequencyTable = new System.Windows.Forms.MenuItem();
			this.menuItemVariableTopic = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemVariableReferences = new System.Windows.Forms.MenuItem();
			this.menuItemVariableReferencedBy = new System.Windows.Forms.MenuItem();
			this.menuItemVariableFormatFromData = new System.Windows.Forms.MenuItem();
			this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// listViewStudyVariables
			// 
			this.listViewStudyVariables.AccessibleDescription = null;
			this.listViewStudyVariables.AccessibleName = null;
			resources.ApplyResources(this.listViewStudyVariables, "listViewStudyVariables");
			this.listViewStudyVariables.AllowReplace = true;
			this.listViewStudyVariables.BackgroundImage = null;
			this.listViewStudyVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									  this.StudyVariablesCH1,
																									  this.StudyVariablesCH2,
																									  this.StudyVariablesCH3,
																									  this.StudyVariablesCH5,
																									  this.StudyVariablesCH4,
																									  this.StudyVariablesCH6,
																									  this.StudyVariablesCH7,
																									  this.StudyVariablesCH8,
																									  this.StudyVariablesCH9,
																									  this.StudyVariablesCH10});
			this.listViewStudyVariables.ContextMenu = this.contextMenuVariables;
			this.listViewStudyVariables.DeleteTagEvent = null;
			this.listViewStudyVariables.Find = null;
			this.listViewStudyVariables.Font = null;
			this.listViewStudyVariables.FullRowSelect = true;
			this.listViewStudyVariables.HideSelection = false;
			this.listViewStudyVariables.MeasureItem = null;
			this.listViewStudyVariables.Name = "listViewStudyVariables";
			this.listViewStudyVariables.NewTagEvent = null;
			this.listViewStudyVariables.selectedColumn = 0;
			this.listViewStudyVariables.study = null;
			this.listViewStudyVariables.UseCompatibleStateImageBehavior = false;
			this.listViewStudyVariables.View = System.Windows.Forms.View.Details;
			this.listViewStudyVariables.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewStudyVariables_ColumnClick);
			// 
			// StudyVariablesCH1
			// 
			resources.ApplyResources(this.StudyVariablesCH1, "StudyVariablesCH1");
			// 
			// StudyVariablesCH2
			// 
			resources.ApplyResources(this.StudyVariablesCH2, "StudyVariablesCH2");
			// 
			// StudyVariablesCH3
			// 
			resources.ApplyResources(this.StudyVariablesCH3, "StudyVariablesCH3");
			// 
			// StudyVariablesCH5
			// 
			resources.ApplyResources(this.StudyVariablesCH5, "StudyVariablesCH5");
			// 
			// StudyVariablesCH4
			// 
			resources.ApplyResources(this.StudyVariablesCH4, "StudyVariablesCH4");
			// 
			// StudyVariablesCH6
			// 
			resources.ApplyResources(this.StudyVariablesCH6, "StudyVariablesCH6");
			// 
			// StudyVariablesCH7
			// 
			resources.ApplyResources(this.StudyVariablesCH7, "StudyVariablesCH7");
			// 
			// StudyVariablesCH8
			// 
			resources.ApplyResources(this.StudyVariablesCH8, "StudyVariablesCH8");
			// 
			// StudyVariablesCH9
			// 
			resources.ApplyResources(this.StudyVariablesCH9, "StudyVariablesCH9");
			// 
			// StudyVariablesCH10
			// 
			resources.ApplyResources(this.StudyVariablesCH10, "StudyVariablesCH10");
			// 
			// contextMenuVariables
			// 
			this.contextMenuVariables.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.menuItemVariableCopy,
																								  this.menuItemVariablePaste,
																								  this.menuItemVariableSeparator1,
																								  this.menuItemVariableInsert,
																								  this.menuItemVariableDelete,
																								  this.menuItemVariableDuplicate,
																								  this.menuItemVariableReset,
																								  this.menuItemVariableNext,
																								  this.menuItemVariableBackToFirst,
																								  this.menuItemVariableSeparator2,
																								  this.menuItemVariableImport,
																								  this.menuItemVariableLink,
																								  this.menuItemVariableFormatFromData,
																								  this.menuItemVariableSeparator3,
																								  this.menuItemVariableFrequencyTable,
																								  this.menuItemVariableTopic,
																								  this.menuItem1,
																								  this.menuItemVariableReferences,
																								  this.menuItemVariableReferencedBy});
			resources.ApplyResources(this.contextMenuVariables, "contextMenuVariables");
			this.contextMenuVariables.Popup += new System.EventHandler(this.contextMenuVariables_Popup);
			// 
			// menuItemVariableCopy
			// 
			resources.ApplyResources(this.menuItemVariableCopy, "menuItemVariableCopy");
			this.menuItemVariableCopy.Index = 0;
			this.menuItemVariableCopy.Click += new System.EventHandler(this.menuItemVariableCopy_Click);
			// 
			// menuItemVariablePaste
			// 
			resources.ApplyResources(this.menuItemVariablePaste, "menuItemVariablePaste");
			this.menuItemVariablePaste.Index = 1;
			this.menuItemVariablePaste.Click += new System.EventHandler(this.menuItemVariablePaste_Click);
			// 
			// menuItemVariableSeparator1
			// 
			resources.ApplyResources(this.menuItemVariableSeparator1, "menuItemVariableSeparator1");
			this.menuItemVariableSeparator1.Index = 2;
			// 
			// menuItemVariableInsert
			// 
			resources.ApplyResources(this.menuItemVariableInsert, "menuItemVariableInsert");
			this.menuItemVariableInsert.Index = 3;
			this.menuItemVariableInsert.Click += new System.EventHandler(this.menuItemVariableInsert_Click);
			// 
			// menuItemVariableDelete
			// 
			resources.ApplyResources(this.menuItemVariableDelete, "menuItemVariableDelete");
			this.menuItemVariableDelete.Index = 4;
			this.menuItemVariableDelete.Click += new System.EventHandler(this.menuItemVariableDelete_Click);
			// 
			// menuItemVariableDuplicate
			// 
			resources.ApplyResources(this.menuItemVariableDuplicate, "menuItemVariableDuplicate");
			this.menuItemVariableDuplicate.Index = 5;
			this.menuItemVariableDuplicate.Click += new System.EventHandler(this.menuItemVariableDuplicate_Click);
			// 
			// menuItemVariableReset
			// 
			resources.ApplyResources(this.menuItemVariableReset, "menuItemVariableReset");
			this.menuItemVariableReset.Index = 6;
			this.menuItemVariableReset.Click += new System.EventHandler(this.menuItemVariableReset_Click);
			// 
			// menuItemVariableNext
			// 
			resources.ApplyResources(this.menuItemVariableNext, "menuItemVariableNext");
			this.menuItemVariableNext.Index = 7;
			this.menuItemVariableNext.Click += new System.EventHandler(this.menuItemVariableNext_Click);
			// 
			// menuItemVariableBackToFirst
			// 
			resources.ApplyResources(this.menuItemVariableBackToFirst, "menuItemVariableBackToFirst");
			this.menuItemVariableBackToFirst.Index = 8;
			this.menuItemVariableBackToFirst.Click += new System.EventHandler(this.menuItemVariableBackToFirst_Click);
			// 
			// menuItemVariableSeparator2
			// 
			resources.ApplyResources(this.menuItemVariableSeparator2, "menuItemVariableSeparator2");
			this.menuItemVariableSeparator2.Index = 9;
			// 
			// menuItemVariableImport
			// 
			resources.ApplyResources(this.menuItemVariableImport, "menuItemVariableImport");
			this.menuItemVariableImport.Index = 10;
			this.menuItemVariableImport.Click += new System.EventHandler(this.menuItemVariableImport_Click);
			// 
			// menuItemVariableLink
			// 
			resources.ApplyResources(this.menuItemVariableLink, "menuItemVariableLink");
			this.menuItemVariableLink.Index = 11;
			this.menuItemVariableLink.Click += new System.EventHandler(this.menuItemVariableLink_Click);
			// 
			// menuItemVariableSeparator3
			// 
			resources.ApplyResources(this.menuItemVariableSeparator3, "menuItemVariableSeparator3");
			this.menuItemVariableSeparator3.Index = 13;
			// 
			// menuItemVariableFrequencyTable
			// 
			resources.ApplyResources(this.menuItemVariableFrequencyTable, "menuItemVariableFrequencyTable");
			this.menuItemVariableFrequencyTable.Index = 14;
			this.menuItemVariableFrequencyTable.Click += new System.EventHandler(this.menuItemVariableFrequencyTable_Click);
			// 
			// menuItemVariableTopic
			// 
			resources.ApplyResources(this.menuItemVariableTopic, "menuItemVariableTopic");
			this.menuItemVariableTopic.Index = 15;
			this.menuItemVariableTopic.Click += new System.EventHandler(this.menuItemVariableTopic_Click);
			// 
			// menuItem1
			// 
			resources.ApplyResources(this.menuItem1, "menuItem1");
			this.menuItem1.Index = 16;
			// 
			// menuItemVariableReferences
			// 
			resources.ApplyResources(this.menuItemVariableReferences, "menuItemVariableReferences");
			this.menuItemVariableReferences.Index = 17;
			this.menuItemVariableReferences.Click += new System.EventHandler(this.menuItemVariableReferences_Click);
			// 
			// menuItemVariableReferencedBy
			// 
			resources.ApplyResources(this.menuItemVariableReferencedBy, "menuItemVariableReferencedBy");
			this.menuItemVariableReferencedBy.Index = 18;
			this.menuItemVariableReferencedBy.Click += new System.EventHandler(this.menuItemVariableReferencedBy_Click);
			// 
			// menuItemVariableFormatFromData
			// 
			resources.ApplyResources(this.menuItemVariableFormatFromData, "menuItemVariableFormatFromData");
			this.menuItemVariableFormatFromData.Index = 12;
			this.menuItemVariableFormatFromData.Click += new System.EventHandler(this.menuItemVariableFormatFromData_Click);
			// 
			// openFileDialogStudyPreview
			// 
			resources.ApplyResources(this.openFileDialogStudyPreview, "openFileDialogStudyPreview");
			this.openFileDialogStudyPreview.Multiselect = true;
			// 
			// SDBVariablesEditor
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.listViewStudyVariables);
			this.Font = null;
			this.Name = "SDBVariablesEditor";
			this.ResumeLayout(false);

		}
		#endregion

		private void menuItemVariableCopy_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Copy();
		}

		private void menuItemVariablePaste_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Paste();
		}

		private void menuItemVariableDelete_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Delete();
		}

		private void menuItemVariableInsert_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Insert();
		}

		/// <summary>
		/// Menu items are looked up by position, matching the Index values set in
		/// InitializeComponent (e.g. 12 is format from data, 14 frequency table, 15 topic);
		/// reordering the menu would break these lookups.
		/// </summary>
		private void contextMenuVariables_Popup(object sender, System.EventArgs e)
		{
			int column = listViewStudyVariables.selectedColumn;
			// check if all of the variables are readonly, thus don't allow modifications
			IList<SDBVariable> sdbVariables = listViewStudyVariables.GetAllSelectedVariables();
			// A single read-only variable in the selection is enough to restrict the whole menu.
			bool isReadOnly = false;
			foreach (SDBVariable current in sdbVariables)
			{
				if (current.IsReadOnly)
				{
					isReadOnly = true;
					break;
				}
			}

			// Every popup starts from all items shown, as the designer leaves them, since the
			// branches below hide items that no later popup shows again.
			for(int i=0;i<contextMenuVariables.MenuItems.Count;i++)
			{
				contextMenuVariables.MenuItems[i].Visible=true;
			}

			// With column -1, insert is offered only when the list is empty and import stays
			// visible; items 12 to 18 keep the visibility from the reset above.
			if(column == -1)
			{
				contextMenuVariables.MenuItems[0].Visible = false;//copy
				contextMenuVariables.MenuItems[1].Visible = false;//paste
				contextMenuVariables.MenuItems[2].Visible = false;//sep1
				contextMenuVariables.MenuItems[3].Visible = listViewStudyVariables.Items.Count == 0;//insert
				contextMenuVariables.MenuItems[4].Visible = false;//delete
				contextMenuVariables.MenuItems[5].Visible = false;//duplicate
				contextMenuVariables.MenuItems[6].Visible = false;//reset
				contextMenuVariables.MenuItems[7].Visible = false;//next
				contextMenuVariables.MenuItems[8].Visible = false;//backToFirst
				contextMenuVariables.MenuItems[9].Visible = false;//sep2
				contextMenuVariables.MenuItems[10].Visible = true;//variableImport
				contextMenuVariables.MenuItems[11].Visible = false;//variableLink
			}
			else
			{
				// Without levels the level column is absent, so clicked columns from 2 upward
				// shift by one into the with-levels numbering; e.g. clicked column 8 becomes 9,
				// the preview case.
				if(!m_study.hasLevels && column >= 2)
				{
					column++;
				}
				switch(column)
				{
					// On the name column, each editing action is shown only if the list view
					// allows it for that column.
					case 0:
						contextMenuVariables.MenuItems[0].Visible = listViewStudyVariables.AllowCopy(column);
						contextMenuVariables.MenuItems[1].Visible = listViewStudyVariables.AllowPaste(column);
						contextMenuVariables.MenuItems[3].Visible = listViewStudyVariables.AllowInsert(column);
						contextMenuVariables.MenuItems[4].Visible = listViewStudyVariables.AllowDelete(column);
						contextMenuVariables.MenuItems[5].Visible = listViewStudyVariables.AllowDuplicate(column);
						contextMenuVariables.MenuItems[6].Visible = listViewStudyVariables.AllowReset(column);
						contextMenuVariables.MenuItems[7].Visible = false;//next
						contextMenuVariables.MenuItems[8].Visible = false;//backToFirst
						contextMenuVariables.MenuItems[9].Visible = true;//sep2
						contextMenuVariables.MenuItems[10].Visible = true;//variableImport
						contextMenuVariables.MenuItems[12].Visible = true;//variable from data
						break;
					// On the preview column, only stepping through preview records is offered.
					case 9://preview
						contextMenuVariables.MenuItems[0].Visible = false;//copy
						contextMenuVariables.MenuItems[1].Visible = false;//paste
						contextMenuVariables.MenuItems[3].Visible = false;//insert
						contextMenuVariables.MenuItems[4].Visible = false;//delete
						contextMenuVariables.MenuItems[5].Visible = false;//duplicate
						contextMenuVariables.MenuItems[6].Visible = false;//reset
						contextMenuVariables.MenuItems[7].Visible = true;//next
						contextMenuVariables.MenuItems[8].Visible = true;//backToFirst
						contextMenuVariables.MenuItems[9].Visible = false;//sep2
						contextMenuVariables.MenuItems[10].Visible = false;//variableImport
						contextMenuVariables.MenuItems[12].Visible = false;//variable from data
						break;
					// On other columns, copy, paste and reset depend on the column, and row-level
					// actions are hidden.
					default:
						contextMenuVariables.MenuItems[0].Visible = listViewStudyVariables.AllowCopy(column);
						contextMenuVariables.MenuItems[1].Visible = listViewStudyVariables.AllowPaste(column);
						contextMenuVariables.MenuItems[3].Visible = false;//insert
						contextMenuVariables.MenuItems[4].Visible = false;//delete
						contextMenuVariables.MenuItems[5].Visible = false;//duplicate
						contextMenuVariables.MenuItems[6].Visible = listViewStudyVariables.AllowReset(column);
						contextMenuVariables.MenuItems[2].Visible &= contextMenuVariables.MenuItems[5].Visible;//sep1
						contextMenuVariables.MenuItems[7].Visible = false;//next
						contextMenuVariables.MenuItems[8].Visible = false;//backToFirst
						contextMenuVariables.MenuItems[9].Visible = false;//sep2
						contextMenuVariables.MenuItems[10].Visible = false;//variableImport
						contextMenuVariables.MenuItems[12].Visible = false;//variable from data
						break;
				}
			}

			// if one or more variables are read only - write protect the current file
			if (isReadOnly)
			{
				// With a read-only selection everything is hidden first, then only frequency table
				// and topic are shown again.
				for(int i=0;i<contextMenuVariables.MenuItems.Count;i++)
				{
					contextMenuVariables.MenuItems[i].Visible=false;
				}
				contextMenuVariables.MenuItems[14].Visible=true;//frequency table
				contextMenuVariables.MenuItems[15].Visible=true;//topic
			}

			// This runs last, so the first separator shows only when copy or paste is visible,
			// overriding every earlier setting of item 2, including the read-only case.
			contextMenuVariables.MenuItems[2].Visible =
				contextMenuVariables.MenuItems[0].Visible ||
				contextMenuVariables.MenuItems[1].Visible;
		}

		private void menuItemVariableReset_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Reset();
		}

		private void menuItemVariableDuplicate_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Duplicate();
		}

		private void menuItemVariableNext_Click(object sender, System.EventArgs e)
		{
			// Next stays enabled only while PreviewNext returns true; the list is redrawn so the
			// preview column shows the new record.
			menuItemVariableNext.Enabled = m_study.PreviewNext(null);
			listViewStudyVariables.Refresh();
		}

		private void menuItemVariableBackToFirst_Click(object sender, System.EventArgs e)
		{
			// As Next: the list is redrawn on the first record, and Next works again.
			menuItemVariableNext.Enabled = m_study.StartPreview(null);
			listViewStudyVariables.Refresh();
		}

		private void listViewStudyVariables_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The preview column is 8 without levels and 9 with them; clicking its header acts
			// like Next.
			if((!m_study.hasLevels && e.Column == 8) || (m_study.hasLevels && e.Column == 9))
			{
				menuItemVariableNext_Click(null,null);
			}
		}

		private void menuItemVariableImport_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Import();
		}

		public void Locate(SDBListView.SDBErrorMarker marker, SDBError error)
		{
			// The selection is cleared even when the object named by the error is not found; a
			// negative index leaves nothing marked.
			listViewStudyVariables.SelectedItems.Clear();
			int index = listViewStudyVariables.FindObject(error.on);
			if(index >= 0)
			{
				listViewStudyVariables.EnsureVisible(index);
				marker.Set(listViewStudyVariables,index);
			}
		}

		public void HideLevels()
		{
			listViewStudyVariables.HideLevels();
		}

		public void Reload()
		{
			listViewStudyVariables.Reload();
		}

		public void SetStudy(SDBStudy value)
		{
			m_study = value;
			listViewStudyVariables.study = value;
		}

		private void menuItemVariableLink_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.Link();
		}

		private void menuItemVariableFrequencyTable_Click(object sender, System.EventArgs e)
		{
			listViewStudyVariables.FrequencyTable();
		}

		private void menuItemVariableTopic_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new topics window for this study and list.
			Sytaria.Topics.FTopics topic = new Sytaria.Topics.FTopics(m_study, listViewStudyVariables);
			topic.Show();
		}

		private void menuItemVariableReferences_Click(object sender, System.EventArgs e)
		{
			// Nothing opens when GetSelection returns null.
			SDBVariable sel = listViewStudyVariables.GetSelection();
			if(sel != null)
			{
				FVariableReferences references = new FVariableReferences(sel, listViewStudyVariables);
				references.Show();
			}
		}

		private void menuItemVariableReferencedBy_Click(object sender, System.EventArgs e)
		{
			SDBVariable sel = listViewStudyVariables.GetSelection();
			if(sel != null)
			{
				FVariableUsage usage = new FVariableUsage(sel, listViewStudyVariables);
				usage.Show();
			}
		}

		private void menuItemVariableFormatFromData_Click(object sender, System.EventArgs e)
		{
			List<SDBVariable> variableToInit = new List<SDBVariable>();
			// Each selected row's tag is a wrapper whose data is the variable.
			foreach (ListViewItem variablesSelectedListItem in listViewStudyVariables.SelectedItems)
			{
				SDBVariable current = (variablesSelectedListItem.Tag
					as SDBListView.SDBListViewItemWrapper).data
					as SDBVariable;
				variableToInit.Add(current);
			} // end foreach
			// check if the list is empty and as so - stop.
			if (variableToInit.Count == 0)
			{
				return;
			} // end if

			// before reading the data - if we don't have specified data filesset the default ones.
			if (m_study.dataFiles.Count == 0)
			{
				// Cancelling the dialog leaves dataFiles empty, and the check below then stops.
				if (this.openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
				{
					m_study.dataFiles.Clear();
					m_study.dataFiles.InsertRange(0, this.openFileDialogStudyPreview.FileNames); // add the data files to the study.
				} // end if
			} // end if
			// if we have no data files or none were selected - stop.
			if (m_study.dataFiles.Count == 0)
			{
				return;
			} // end if

			// CheckVariables(true) fills m_study.errors; formats are initialised only when it
			// reports none.
			m_study.CheckVariables(true);
			if (m_study.errors.Count > 0)
			{
				return;
			} // end if

			// now loop on variables to initialize
			m_study.InitFormats(variableToInit);
			// Repaints so the newly initialised formats show.
			this.Refresh();
		}

		/// <summary>
		/// to is the last row index to redraw, and a negative value means every row; e.g. 5 rows
		/// with to = -1 redraws rows 0 to 4, while an empty list gives -1 and returns without
		/// drawing.
		/// </summary>
		public void UpdatePreview(int to)
		{
			if(to < 0)
			{
				to = listViewStudyVariables.Items.Count - 1;
			}
			if(to < 0)
			{
				return;
			}
			listViewStudyVariables.RedrawItems(0, to, false);
		}
	}
}
