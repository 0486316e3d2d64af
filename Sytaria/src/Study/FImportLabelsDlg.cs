/*
 * Lists the label sets of another study whose type is compatible with a given variable, lets only
 * one be ticked, and imports it into the current study. When the key already exists, a prompt
 * decides whether to add, skip, override or rename. The labels property exposes the key under
 * which the set was stored.
 */
using System;
using System.Windows.Forms;
using Sytaria.Functions;
using System.Collections;

namespace Sytaria.Study
{
	public class FImportLabelsDlg : FImportObjectsDlg
	{
		/// <summary>
		/// Key of the last set added, overridden or renamed; stays "" when the import is skipped or
		/// nothing is imported.
		/// </summary>
		public string labels { get { return m_labels; } }
		private string m_labels = "";

		private System.Windows.Forms.ColumnHeader ListItemsCH1;
		private System.Windows.Forms.ColumnHeader ListItemsCH2;

		private SDBVariable m_variable;

		public FImportLabelsDlg(SDBVariable variable) : base( variable.study )
		{
			InitializeComponent();
			m_variable = variable;
			// Set after InitializeComponent has added the columns, because the sorter reads the
			// name column at index 1.
			this.listViewItems.ListViewItemSorter = new SDBLabelsSorter();
		} 
		private void InitializeComponent()
		{
			this.ListItemsCH1 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH2 = new System.Windows.Forms.ColumnHeader();
			//
			this.ListItemsCH1.Text = "";
			this.ListItemsCH1.Width = 30;
			this.ListItemsCH1.TextAlign = HorizontalAlignment.Center;
			//
			this.ListItemsCH2.Text = "Name";
			this.ListItemsCH2.Width = 300;
			//
			this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.ListItemsCH1,
																							 this.ListItemsCH2});

			this.Text = "Import Labels";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Each compatible set becomes one row, with an empty first cell and its name second; Tag
		/// holds the SDBLabels object that ImportItem receives.
		/// </summary>
		protected override void LoadObjects( string path)
		{
			this.listViewItems.Items.Clear();
			SDBStudy study = new SDBStudy(path);
			foreach( string name in study.labels.Keys )
			{
				SDBLabels labels = (SDBLabels) study.labels[ name ];
				if (SDBLabels.AreTypesCompatible( labels.type, m_variable.type ) )
				{
					ListViewItem item = this.listViewItems.Items.Add("");
					item.SubItems.Add( name );
					item.Tag = labels;
				}
			} 
			this.listViewItems.Sort();
		} 

		protected override void ImportItem( object item )
		{
			SDBLabels labels = (SDBLabels) item;
			// The prompt is created every time but shown only on a key clash; otherwise the action
			// it holds unshown is applied.
			FLabelsImportOverrideDlg fdlg = new FLabelsImportOverrideDlg( m_study, labels.key );
			if (m_study.labels.ContainsKey( labels.key ) )
			{
				fdlg.ShowDialog();
			}
			switch (fdlg.action)
			{
				case FImportOverrideDlg.EAction.ADD:
					// The object returned by AddLabels replaces the local one, so m_labels takes
					// the key under which it was actually stored.
					labels = m_study.AddLabels( labels.key, labels );
					m_labels = labels.key;
					break;
				case FImportOverrideDlg.EAction.SKIP:
					break;
				case FImportOverrideDlg.EAction.OVERRIDE:
					m_study.labels[ labels.key ] = labels;
					m_labels = labels.key;
					break;
				case FImportOverrideDlg.EAction.RENAME:
					labels.key = fdlg.name;
					labels = m_study.AddLabels( fdlg.name, labels );
					m_labels = labels.key;
					break;
			}
		}

		/// <summary>
		/// Ticking a row unticks and deselects every other row, so at most one set is picked;
		/// unticking does nothing.
		/// </summary>
		protected override void ItemCheck( int index, CheckState newState )
		{
			if (newState == CheckState.Checked)
			{
				for (int i = 0 ; i < listViewItems.Items.Count ; i ++ )
				{
					ListViewItem item = listViewItems.Items[ i ];
					if (i != index)
					{
						item.Checked = false;
						item.Selected = false;
					}
					else
					{
						item.Selected = true;
						item.Focused = true;
					}
				}
			}
		} 
		public class SDBLabelsSorter : IComparer
		{ 
			public SDBLabelsSorter()
			{
			} 
			/// <summary>
			/// Orders rows by the text of their second column; rows with different sub-item counts
			/// compare as equal.
			/// </summary>
			public int Compare(object x, object y)
			{
				ListViewItem a = (ListViewItem) x;
				ListViewItem b = (ListViewItem) y;
				if (a.SubItems.Count == b.SubItems.Count)
					return a.SubItems[ 1 ].Text.CompareTo( b.SubItems[1].Text);
				else
					return 0;
			} 
		} 
	}
}
