/*
 * Lists the variables of another study and imports or links the chosen ones into the current
 * study, as set by an action string. For "Link", OnPreOK first asks for an external table link.
 * ImportItem then adds, overrides, renames or skips each variable. With a link, it turns input
 * functions into import functions that point at that link, and it brings over the variable's label
 * set through the same kind of override prompt.
 */
using System;
using System.Windows.Forms;
using Sytaria.Functions;
using Sytaria.Misc;

namespace Sytaria.Study
{
	public class FImportOrLinkVariablesDlg : FImportObjectsDlg
	{
		private System.Windows.Forms.ColumnHeader ListItemsCH1;
		private System.Windows.Forms.ColumnHeader ListItemsCH2;
		private System.Windows.Forms.ColumnHeader ListItemsCH3;
		private System.Windows.Forms.ColumnHeader ListItemsCH4;
		private System.Windows.Forms.ColumnHeader ListItemsCH5;
		/// <summary>
		/// Besides "Link", which is the only value tested here, the action is also used in the
		/// title message key and passed to the override prompt.
		/// </summary>
		private string m_action;
		/// <summary>
		/// Set only by OnPreOK in Link mode; when it is non-null, ImportItem converts input
		/// variables.
		/// </summary>
		private SDBImportLink m_link;

		public FImportOrLinkVariablesDlg( SDBStudy study, string action ) : base( study )
		{
			InitializeComponent();
			m_action = action;
			// For example, action "Link" looks up "FImportOrLinkVariablesDlg.MainTitle.Link". If
			// that returns null, the "Import Variables" title set in InitializeComponent stays.
			string mainTitle = SDBMessages.GetMessage( "FImportOrLinkVariablesDlg.MainTitle." + m_action );
			if ( mainTitle != null )
				this.Text = mainTitle;
		}

		private void InitializeComponent()
		{
			this.ListItemsCH1 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH2 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH3 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH4 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH5 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listViewItems
			// 
			this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.ListItemsCH1,
																							 this.ListItemsCH2,
																							 this.ListItemsCH3,
																							 this.ListItemsCH4,
																							 this.ListItemsCH5});
			// 
			// ListItemsCH1
			// 
			this.ListItemsCH1.Text = "";
			this.ListItemsCH1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ListItemsCH1.Width = 30;
			// 
			// ListItemsCH2
			// 
			this.ListItemsCH2.Text = "N°";
			this.ListItemsCH2.Width = 30;
			// 
			// ListItemsCH3
			// 
			this.ListItemsCH3.Text = "Name";
			// 
			// ListItemsCH4
			// 
			this.ListItemsCH4.Text = "Type";
			// 
			// ListItemsCH5
			// 
			this.ListItemsCH5.Text = "Title";
			this.ListItemsCH5.Width = 120;
			// 
			// FImportOrLinkVariablesDlg
			// 
			this.ClientSize = new System.Drawing.Size(760, 500);
			this.Name = "FImportOrLinkVariablesDlg";
			this.Text = "Import Variables";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// One row per variable with a blank cell, number, name, type name and title; Tag holds the
		/// variable for ImportItem.
		/// </summary>
		protected override void LoadObjects( string path )
		{
			this.listViewItems.Items.Clear();
			SDBStudy study = new SDBStudy(path);
			foreach( SDBVariable variable in study.variables )
			{
				ListViewItem item = this.listViewItems.Items.Add("");
				item.SubItems.Add( variable.number.ToString() );
				item.SubItems.Add( variable.name );
				item.SubItems.Add( variable.typeAsString );
				item.SubItems.Add( variable.title );
				item.Tag = variable;
			} 
		} 

		/// <summary>
		/// In Link mode, cancelling the table list returns false and leaves m_link unset; other
		/// actions go straight through.
		/// </summary>
		protected override bool OnPreOK()
		{
			// Link : get link
			if ( m_action == "Link" ) 
			{
				FExternalTablesList dlg = new FExternalTablesList( m_study );
				if ( dlg.ShowDialog() == DialogResult.OK ) 
				{
					m_link = dlg.Link;
					return true;
				}
				return false;
			} 
			return true;
		} 
		protected override void ImportItem( object item )
		{
			SDBVariable variable = (SDBVariable) item;
			// Kept so that ImportOccurences can read the label set from the study the variable
			// came from.
			SDBStudy sourceStudy = variable.study;
			FVariableImportOrLinkOverrideDlg dlg = new FVariableImportOrLinkOverrideDlg( variable, m_action );

			string variableName = variable.name;

			if (m_study.VariableExists( variableName ) )
			{
				dlg.ShowDialog();
			}
			switch (dlg.action)
			{
				case FImportOverrideDlg.EAction.ADD:
					m_study.AddVariable( variable );
					break;
				case FImportOverrideDlg.EAction.SKIP:
					// Skipping returns at once, so neither the conversion nor the label import
					// runs.
					return;
				case FImportOverrideDlg.EAction.OVERRIDE:
					// The existing variable's number is used as the insert position, so the
					// replacement takes the place of the variable it replaces.
					int index = m_study.GetVariable( variable.name ).number;
					m_study.RemoveVariable( variable.name );
					m_study.InsertVariable( index, variable );
					break;
				case FImportOverrideDlg.EAction.RENAME:
					variable.name = dlg.name;
					m_study.AddVariable( variable );
					break;
			}
			if ( m_link != null && variable.isInputVariable() )
			{
				ConvertToImport( variable );
			} 
			if ( variable.labels != null && variable.labels.Length > 0 )
			{
				ImportOccurences( sourceStudy, variable );
			}
		}
		
		/// <summary>
		/// Reads the set named by variable.labels from orgStudy and stores it under the chosen
		/// action. RENAME also points variable.labels at the new key so that the variable still
		/// finds its set.
		/// </summary>
		protected void ImportOccurences( SDBStudy orgStudy, SDBVariable variable )
		{
			FLabelsImportOverrideDlg fdlg = new FLabelsImportOverrideDlg( variable.study, variable.labels );
			if ( m_study.labels.ContainsKey( variable.labels ) )
				fdlg.ShowDialog();
			SDBLabels labels = (SDBLabels) orgStudy.labels[ variable.labels ];
			switch ( fdlg.action )
			{
				case FImportOverrideDlg.EAction.ADD:
					m_study.AddLabels( labels.key, labels );
					break;
				case FImportOverrideDlg.EAction.SKIP:
					return;
				case FImportOverrideDlg.EAction.OVERRIDE:
					m_study.labels[ variable.labels ] = labels;
					break;
				case FImportOverrideDlg.EAction.RENAME:
					labels.key = fdlg.name;
					variable.labels = fdlg.name;
					m_study.AddLabels( fdlg.name, labels );
					break;
			}
		}
		/// <summary>
		/// Counts the links in ImportLinks that come before link and whose first external key has
		/// the same runtime type. For example, with links [A(X), B(Y), C(X)] and link C, the result
		/// is 1. If link is never met, the result is the total count of that type.
		/// </summary>
		protected int LinkToIndex( SDBImportLink link )
		{
			int combinedLinkType = 0 ;
			System.Type lt = link.ExternalKeys[ 0 ].GetType();
			foreach( SDBImportLink l in m_study.ImportLinks )
			{
				if ( l == link ) return combinedLinkType;
				if ( l.ExternalKeys[ 0].GetType() == lt ) combinedLinkType ++;
			}
			return combinedLinkType;
		} 
		/// <summary>
		/// Replaces an INPUT function with IMPORT and an INPUTCSV function with IMPORTCSV, copying
		/// their settings and adding the link index. Any other function type is left as it is.
		/// </summary>
		protected void ConvertToImport( SDBVariable imported )
		{
			EFunctionType t = imported.run.type;
			switch (t)
			{
				case EFunctionType.INPUT:
					SDBFunctionImport functionImport = SDBFunction.newFunction( EFunctionType.IMPORT, imported ) as SDBFunctionImport;
					SDBFunctionInput functionInput = imported.run as SDBFunctionInput;
					functionImport.From = functionInput.From;
					functionImport.To = functionInput.To;
					functionImport.NbValues = functionInput.NbValues;
					functionImport.ValueStep = functionInput.ValueStep;
					functionImport.SpaceToZero = functionInput.SpaceToZero;
					functionImport.ByValue = functionInput.ByValue;
					functionImport.OccurStep = functionInput.OccurStep;
					functionImport.ImportLinkIndex = this.LinkToIndex( this.m_link );
					imported.run = functionImport;
					break;
				case EFunctionType.INPUTCSV:
					SDBFunctionImportCsv functionicsv = SDBFunction.newFunction( EFunctionType.IMPORTCSV, imported ) as SDBFunctionImportCsv;
					SDBFunctionInputCsv functionincsv = imported.run as SDBFunctionInputCsv;
					functionicsv.Field =functionincsv.Field ;
					functionicsv.NbValues = functionincsv.NbValues;
					functionicsv.ValueStep = functionincsv.ValueStep;
					functionicsv.SpaceToZero = functionincsv.SpaceToZero;
					functionicsv.ByValue = functionincsv.ByValue;
					functionicsv.OccurStep = functionincsv.OccurStep;
					functionicsv.ImportCsvLinkIndex = this.LinkToIndex( this.m_link );
					imported.run = functionicsv;
					break;
			}
		} 
	}
}
