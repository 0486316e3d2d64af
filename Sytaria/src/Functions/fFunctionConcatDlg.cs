/*
 * Dialog for editing a variable's concatenation function. The left list holds earlier, compatible
 * study variables and the right list the chosen ones, with a running total of the occurrence slots
 * the chosen rows would fill. Load opens a transaction on the variable and builds both lists as
 * fixed-width rows of name, type and title. The move buttons, double-clicks and the occurrence
 * menu change only the list boxes and that total. OK replaces the variable's function with a new
 * concat function built from the right-hand rows in order, copies titles when asked, and commits;
 * Cancel and other closes roll the transaction back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sytaria.Functions
{
	//===========================================================================
	/// <summary>
	/// Dialog to choose the variables concatenated into the occurences of a variable.
	/// </summary>
	public class FFunctionConcatDlg : SDBListView.SDBListViewButtonEditorDlg
	{
		#region Declarations

		private System.Windows.Forms.Label labelAvailableVariables;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.ListBox listBoxAvailable;
		private System.Windows.Forms.ListBox listBoxSelected;
		private System.Windows.Forms.Label labelSelectedVariables;
		private System.Windows.Forms.Button buttonToRight;
		private System.Windows.Forms.Button buttonToLeft;
		private System.Windows.Forms.Label labelDimension;
		private System.Windows.Forms.Label labelDimensionValue;
		private System.Windows.Forms.CheckBox checkBoxTitle;

		private Study.SDBVariable m_variable = null;
		private Study.SDBStudy m_study = null;
		/// <summary>
		/// Set by any move between the lists; Cancel asks for confirmation only when it is true.
		/// </summary>
		private bool m_modified = false;
				
		/// <summary>
		/// Name list of the function the variable has when the dialog opens; Load reads it to
		/// pre-fill the right-hand list.
		/// </summary>
		private ArrayList m_varsConcat = null;
		/// <summary>
		/// Slots filled by the right-hand rows. A row whose stripped name holds "&lt;" counts 1,
		/// and any other row counts the dimension of its variable. OK accepts only when this equals
		/// the variable's dimension.
		/// </summary>
		private int m_dimension = 0;
		private System.Windows.Forms.ContextMenu contextMenuOccurence;
		private System.Windows.Forms.MenuItem menuItemOccurence;
		/// <summary>
		/// Column widths measured in Load and reused when occurrence rows are inserted; m_nameSize
		/// can only grow.
		/// </summary>
		private int m_nameSize;
		private int m_typeSize;

		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// v must be a SDBVariableDisplayWrapper whose data is the SDBVariable being edited and
		/// whose run is already a concat function; the casts require this.
		/// </summary>
		public FFunctionConcatDlg(object v)
		{
			InitializeComponent();
			Study.SDBVariableDisplayWrapper wrapper = (Study.SDBVariableDisplayWrapper)v;
			m_variable = (Study.SDBVariable)wrapper.data;
			m_study = ((Study.SDBVariable)wrapper.data).study;

			m_varsConcat = ((SDBFunctionConcat)m_variable.run).VarsConcat;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFunctionConcatDlg));
			this.listBoxAvailable = new System.Windows.Forms.ListBox();
			this.contextMenuOccurence = new System.Windows.Forms.ContextMenu();
			this.menuItemOccurence = new System.Windows.Forms.MenuItem();
			this.labelAvailableVariables = new System.Windows.Forms.Label();
			this.listBoxSelected = new System.Windows.Forms.ListBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.labelSelectedVariables = new System.Windows.Forms.Label();
			this.buttonToRight = new System.Windows.Forms.Button();
			this.buttonToLeft = new System.Windows.Forms.Button();
			this.labelDimension = new System.Windows.Forms.Label();
			this.labelDimensionValue = new System.Windows.Forms.Label();
			this.checkBoxTitle = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// listBoxAvailable
			// 
			this.listBoxAvailable.ContextMenu = this.contextMenuOccurence;
			resources.ApplyResources(this.listBoxAvailable, "listBoxAvailable");
			this.listBoxAvailable.Name = "listBoxAvailable";
			this.listBoxAvailable.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxAvailable.DoubleClick += new System.EventHandler(this.buttonToRight_Click);
			this.listBoxAvailable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listBoxAvailable_KeyPress);
			// 
			// contextMenuOccurence
			// 
			this.contextMenuOccurence.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.menuItemOccurence});
			this.contextMenuOccurence.Popup += new System.EventHandler(this.contextMenuOccurence_Popup);
			// 
			// menuItemOccurence
			// 
			this.menuItemOccurence.Index = 0;
			resources.ApplyResources(this.menuItemOccurence, "menuItemOccurence");
			this.menuItemOccurence.Click += new System.EventHandler(this.menuItemOccurence_Click);
			// 
			// labelAvailableVariables
			// 
			resources.ApplyResources(this.labelAvailableVariables, "labelAvailableVariables");
			this.labelAvailableVariables.Name = "labelAvailableVariables";
			// 
			// listBoxSelected
			// 
			resources.ApplyResources(this.listBoxSelected, "listBoxSelected");
			this.listBoxSelected.Name = "listBoxSelected";
			this.listBoxSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxSelected.DoubleClick += new System.EventHandler(this.buttonToLeft_Click);
			this.listBoxSelected.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listBoxSelected_KeyPress);
			this.listBoxSelected.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listBoxSelected_KeyUp);
			this.listBoxSelected.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.listBoxSelected_PreviewKeyDown);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// labelSelectedVariables
			// 
			resources.ApplyResources(this.labelSelectedVariables, "labelSelectedVariables");
			this.labelSelectedVariables.Name = "labelSelectedVariables";
			// 
			// buttonToRight
			// 
			resources.ApplyResources(this.buttonToRight, "buttonToRight");
			this.buttonToRight.Name = "buttonToRight";
			this.buttonToRight.Click += new System.EventHandler(this.buttonToRight_Click);
			// 
			// buttonToLeft
			// 
			resources.ApplyResources(this.buttonToLeft, "buttonToLeft");
			this.buttonToLeft.Name = "buttonToLeft";
			this.buttonToLeft.Click += new System.EventHandler(this.buttonToLeft_Click);
			// 
			// labelDimension
			// 
			resources.ApplyResources(this.labelDimension, "labelDimension");
			this.labelDimension.Name = "labelDimension";
			// 
			// labelDimensionValue
			// 
			resources.ApplyResources(this.labelDimensionValue, "labelDimensionValue");
			this.labelDimensionValue.Name = "labelDimensionValue";
			// 
			// checkBoxTitle
			// 
			this.checkBoxTitle.Checked = true;
			this.checkBoxTitle.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxTitle, "checkBoxTitle");
			this.checkBoxTitle.Name = "checkBoxTitle";
			// 
			// FFunctionConcatDlg
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.checkBoxTitle);
			this.Controls.Add(this.labelDimensionValue);
			this.Controls.Add(this.labelDimension);
			this.Controls.Add(this.buttonToLeft);
			this.Controls.Add(this.buttonToRight);
			this.Controls.Add(this.labelSelectedVariables);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.listBoxSelected);
			this.Controls.Add(this.labelAvailableVariables);
			this.Controls.Add(this.listBoxAvailable);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FFunctionConcatDlg";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FFunctionConcatDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		/// <summary>
		/// The transaction begun here is committed by OK. Cancel rolls it back, and so does
		/// OnClosed whenever the result is not OK.
		/// </summary>
		private void FFunctionConcatDlg_Load(object sender, System.EventArgs e)
		{
			m_variable.StartTransaction();
			int stringLength = 0;
			int typeLength = 0;
			// With no study variables, both lists stay empty, the widths stay 0 and only the
			// checkbox is set.
			if(m_study.variables.Count >0)
			{
				if(m_varsConcat.Count > 0)
				{
					// First pass over the existing names adds each variable's dimension to the
					// total and measures the widest name-with-dimension and type texts.
					foreach(string s in m_varsConcat)
					{
						Study.SDBVariable var = m_variable.study.GetVariable(s);
						m_dimension += var.dimension;
						if(this.VariableNameWithDimension(var.name).Length > stringLength)
							stringLength = this.VariableNameWithDimension(var.name).Length;
						if(var.typeAsString.Length > typeLength)
							typeLength = var.typeAsString.Length;
					}
					labelDimensionValue.Text = "= " + m_dimension.ToString();
					// Each row is the name padded to one past the widest, then the type padded the
					// same way, then the title. With widths 6 and 7, for example, a row starts
					// with a 7-character name column and an 8-character type column.
					foreach(string s in m_varsConcat)
					{
						Study.SDBVariable var = m_variable.study.GetVariable(s);
						string name = this.VariableNameWithDimension(var.name).PadRight((stringLength + 1),' ');
						string type = var.typeAsString.PadRight(typeLength + 1,' ');
						this.listBoxSelected.Items.Add(name + type + var.title);
					}
					// Candidates come before this variable in the study's list, sit at a level not
					// above its own, and are not already chosen. SIMPLE and NUMERIC targets reject
					// BASE, MULTIPLE and TEXT sources, so they accept each other. MULTIPLE targets
					// reject BASE, NUMERIC and TEXT, and TEXT targets take only TEXT. Any other
					// target type has no type filter.
					for(int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
					{
						Study.SDBVariable var = m_study.variables[i] as Study.SDBVariable;
						if(!m_varsConcat.Contains(var.name))
						{
							if(var.level <= m_variable.level)
							{								
								switch(m_variable.type)
								{
									case Study.EVariableType.SIMPLE :
									case Study.EVariableType.NUMERIC :
										if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.MULTIPLE) || (var.type == Study.EVariableType.TEXT))
											continue;
										break;
									case Study.EVariableType.MULTIPLE :
										if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.NUMERIC) || (var.type == Study.EVariableType.TEXT))
											continue;
										break;
									case Study.EVariableType.TEXT :
										if(var.type != Study.EVariableType.TEXT)
											continue;
										break;
								}
								if(this.VariableNameWithDimension(var.name).Length > stringLength)
									stringLength = this.VariableNameWithDimension(var.name).Length;
								if(var.typeAsString.Length > typeLength)
									typeLength = var.typeAsString.Length;
								
							}
						}
					}
					// Second pass over the same candidates adds the rows. It repeats the first
					// pass's filter so the widths measured there fit the rows added here.
					for(int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
					{
						Study.SDBVariable var = m_study.variables[i] as Study.SDBVariable;
						if(!m_varsConcat.Contains(var.name) && var.level <= m_variable.level)
						{
							switch(m_variable.type)
							{
								case Study.EVariableType.SIMPLE :
								case Study.EVariableType.NUMERIC :
									if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.MULTIPLE) || (var.type == Study.EVariableType.TEXT))
										continue;
									break;
								case Study.EVariableType.MULTIPLE :
									if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.NUMERIC) || (var.type == Study.EVariableType.TEXT))
										continue;
									break;
								case Study.EVariableType.TEXT :
									if(var.type != Study.EVariableType.TEXT)
										continue;
									break;
							}
							string name = this.VariableNameWithDimension(var.name).PadRight((stringLength + 1),' ');
							string type = var.typeAsString.PadRight(typeLength + 1,' ');
							this.listBoxAvailable.Items.Add(name + type + var.title);
						}
					}
				}
				else
				{
					// With nothing chosen yet, the same two passes run without the already-chosen
					// exclusion.
					for(int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
					{
						Study.SDBVariable var = m_study.variables[i] as Study.SDBVariable;
						if(var.level <= m_variable.level)
						{
							switch(m_variable.type)
							{
								case Study.EVariableType.SIMPLE :
								case Study.EVariableType.NUMERIC :
									if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.MULTIPLE) || (var.type == Study.EVariableType.TEXT))
										continue;
									break;
								case Study.EVariableType.MULTIPLE :
									if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.NUMERIC) || (var.type == Study.EVariableType.TEXT))
										continue;
									break;
								case Study.EVariableType.TEXT :
									if(var.type != Study.EVariableType.TEXT)
										continue;
									break;
							}
							if(this.VariableNameWithDimension(var.name).Length > stringLength)
								stringLength = this.VariableNameWithDimension(var.name).Length;
							if(var.typeAsString.Length > typeLength)
								typeLength = var.typeAsString.Length;
						}
					}
					for(int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
					{
						Study.SDBVariable var = m_study.variables[i] as Study.SDBVariable;
						if(var.level <= m_variable.level)
						{
							switch(m_variable.type)
							{
								case Study.EVariableType.SIMPLE :
								case Study.EVariableType.NUMERIC :
									if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.MULTIPLE) || (var.type == Study.EVariableType.TEXT))
										continue;
									break;
								case Study.EVariableType.MULTIPLE :
									if((var.type == Study.EVariableType.BASE) || (var.type == Study.EVariableType.NUMERIC) || (var.type == Study.EVariableType.TEXT))
										continue;
									break;
								case Study.EVariableType.TEXT :
									if(var.type != Study.EVariableType.TEXT)
										continue;
									break;
							}
							string name = this.VariableNameWithDimension(var.name).PadRight((stringLength + 1),' ');
							string type = var.typeAsString.PadRight(typeLength + 1,' ');
							this.listBoxAvailable.Items.Add(name + type + var.title);
						}
					}
				}
			}
			// Kept for menuItemOccurence_Click, which pads inserted occurrence rows to the same
			// columns.
			this.m_nameSize = stringLength;
			this.m_typeSize = typeLength;
			// The checkbox starts from the current function's flag, overriding the designer's
			// checked default.
			checkBoxTitle.Checked = ((SDBFunctionConcat)m_variable.run).UpdateTitles;
		}

		/// <summary>
		/// Returns the bare name for a variable of dimension 1 or less and name[dimension]
		/// otherwise, so Q5 of dimension 3 gives "Q5[3]"; null gives an empty string. The name must
		/// resolve, because the found variable's dimension is read without a check.
		/// </summary>
		private string VariableNameWithDimension(string varName)
		{
			if(varName == null)
				return "";
			string name = null;
			Study.SDBVariable var = m_variable.study.GetVariable(varName);
			if(var.dimension > 1)
			{
				name = var.name + "[" + var.dimension.ToString() + "]";
			}
			else
				name = var.name;
			return name;
		}

		/// <summary>
		/// Adds copies of the selected rows to the right-hand list but leaves them on the left, so
		/// a row can be chosen more than once. A row whose stripped name holds "&lt;" costs one
		/// slot, and any other row costs its variable's dimension. A row that would push the total
		/// past the target is skipped. With target 5 and total 3, a dimension-3 row is skipped, but
		/// an occurrence row raises the total to 4.
		/// </summary>
		private void buttonToRight_Click(object sender, System.EventArgs e)
		{
			string[] selected = new string[listBoxAvailable.SelectedItems.Count];
			listBoxAvailable.SelectedItems.CopyTo(selected, 0);		
			for(int i = 0 ; i < selected.Length ; i++)
			{
				string varName = selected[i];
				if(SDBFunction.VarNameWithoutTitleOccurOK(varName).IndexOf("<") > -1)
				{
					if(m_dimension + 1 > m_variable.dimension)
						continue;
					m_dimension++;
				}
				else
				{
					Study.SDBVariable varUsed = m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(varName));
					if(m_dimension + varUsed.dimension > m_variable.dimension)
						continue;
					m_dimension += varUsed.dimension;
				}
				listBoxSelected.Items.Add(varName);
			}
			labelDimensionValue.Text = "= " + m_dimension.ToString();
			m_modified = true;
		}

		private void buttonToLeft_Click(object sender, System.EventArgs e)
		{
			// The selection is copied before removal, since removing items changes SelectedItems
			// while it would be iterated.
			string[] selected = new string[listBoxSelected.SelectedItems.Count];
			listBoxSelected.SelectedItems.CopyTo(selected, 0);
		
			for(int i = 0 ; i < selected.Length ; i++)
			{
				listBoxSelected.Items.Remove(selected[i]);
			}
			// The total is recomputed from the remaining rows with the same one-or-dimension rule
			// used when adding, rather than subtracted.
			m_dimension = 0;
			if(listBoxSelected.Items.Count > 0)
			{
				string[] used = new string[this.listBoxSelected.Items.Count];
				listBoxSelected.Items.CopyTo(used,0);
				for(int i = 0; i < used.Length; i++)
				{
					string varName = used[i];
					if(SDBFunction.VarNameWithoutTitleOccurOK(varName).IndexOf("<") > -1)
						m_dimension++;
					else
					{
						Study.SDBVariable varUsed = m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(varName));
						m_dimension += varUsed.dimension;
					}
				}
			}
			this.labelDimensionValue.Text = "= " + m_dimension.ToString();
			m_modified = true;
		}


		protected override void OnClosed(EventArgs e)
		{
			// Closing by the title-bar box rolls back the transaction opened in Load; after OK
			// commits in its Click, which Mono runs after Closed; after Cancel none is left.
			if (DialogResult != DialogResult.OK)
				m_variable.Rollback();
			base.OnClosed(e);
		}

		/// <summary>
		/// If the user declines, setting DialogResult to None overrides the button's Cancel result
		/// and keeps the form open. Otherwise the transaction is rolled back and the form closed.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			string message = FMain.message("Warning.Quit.AskConfirmation");
			string title = FMain.message("Warning.CancelModifications");
			if(m_modified && MessageBox.Show(this,
				message,
				title,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning) == DialogResult.No)
			{	
				DialogResult = DialogResult.None;
				return;
			}
			m_variable.Rollback();
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The new function replaces the variable's current one before any check. On either
			// early return below, the dialog stays open with that new function in place and the
			// transaction still open.
			m_variable.run = SDBFunction.newFunction(EFunctionType.CONCAT, m_variable);
			// The chosen rows must fill exactly the target's dimension; the same text serves as
			// message and caption.
			if(m_dimension != m_variable.dimension)
			{
				string message = FMain.message("Warning.DimensionsShouldMatch");
				string title = FMain.message("Warning.DimensionsShouldMatch");
				MessageBox.Show(this,message,title,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
				return;
			}			

			// An empty right-hand list keeps the dialog open without a message.
			if(listBoxSelected.Items.Count > 0)
			{
				// The used-variable table is rebuilt from the rows so that no earlier entries
				// remain.
				m_variable.VarsUsedHT.Clear();
				// slot is the target occurrence index where the current row starts. With rows A[3]
				// then B<2>, A fills slots 0..2 and takes titles from its occurrences 0..2. B<2>
				// then fills slot 3 and takes the title of the variable found for it.
				int slot = 0;
				for(int i = 0; i < listBoxSelected.Items.Count; i++)
				{
					string varName = listBoxSelected.Items[i].ToString();
					((SDBFunctionConcat)m_variable.run).VarsConcat.Add(SDBFunction.VarNameWithoutTitleOccurOK(varName));
					// AddToVarsUsed receives the full row text, while VarsConcat and the lookup
					// receive it after VarNameWithoutTitleOccurOK.
					m_variable.AddToVarsUsed(varName);
					Study.SDBVariable source = m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitleOccurOK(varName));
					int count = (SDBFunction.VarNameWithoutTitleOccurOK(varName).IndexOf("<") > -1) ? 1 : source.dimension;
					if(checkBoxTitle.Checked)
						for(int k = 0; k < count; k++)
							((Study.SDBVariable)m_variable.occurences[slot + k]).title = 
								(count > 1) ? ((Study.SDBVariable)source.occurences[k]).title : source.title;
					slot += count;
				}
			}
			else
			{
				this.DialogResult = DialogResult.None;
				return;
			}
			((SDBFunctionConcat)m_variable.run).UpdateTitles = checkBoxTitle.Checked;			
			// Committed before Close; the button's OK result then makes OnClosed skip its
			// rollback.
			m_variable.Commit();
			Close();
		}

		/// <summary>
		/// The occurrence item is shown only when the first selected row names a variable of
		/// dimension above 1 and its text contains "[", as a collapsed name[dimension] row does.
		/// </summary>
		private void contextMenuOccurence_Popup(object sender, System.EventArgs e)
		{			
			if(this.listBoxAvailable.SelectedItems.Count > 0)
			{
				string varName = this.listBoxAvailable.SelectedItems[0].ToString();
				if((m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(varName)).dimension > 1)
					&&(varName.IndexOf("[") > -1))
					this.menuItemOccurence.Visible = true;
				else
					this.menuItemOccurence.Visible = false;
			}
			else
				this.menuItemOccurence.Visible = false;
		}

		/// <summary>
		/// Toggles the occurrence rows under the first selected row, located by the first row with
		/// matching text. If the next row's stripped name holds "&lt;", the rows are treated as
		/// expanded: the var.occurences.Count rows after it are removed from the bottom up, so the
		/// indices still to remove stay valid. Otherwise rows name&lt;1&gt; to name&lt;n&gt; are
		/// inserted right after it; Q5 at index 4 with 3 occurrences gives Q5&lt;1&gt;, Q5&lt;2&gt;
		/// and Q5&lt;3&gt; at 5, 6 and 7.
		/// </summary>
		private void menuItemOccurence_Click(object sender, System.EventArgs e)
		{
			Study.SDBVariable var = m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(this.listBoxAvailable.SelectedItems[0].ToString()));
			int index = this.listBoxAvailable.Items.IndexOf(this.listBoxAvailable.SelectedItems[0].ToString());
			// A row at the end has no next row to inspect, so the else branch below appends its
			// occurrences instead.
			if(index + 1 != this.listBoxAvailable.Items.Count)
			{
				if(SDBFunction.VarNameWithoutTitleOccurOK(this.listBoxAvailable.Items[index + 1].ToString()).IndexOf("<") > -1)
				{					
					for(int i = var.occurences.Count; i != 0; i--)
					{
						this.listBoxAvailable.Items.RemoveAt(index + i);
					}
				}
				else
				{
					for(int i = 0; i < var.occurences.Count; i++)
					{
						string baseName = var.name + "<" + (i+1).ToString() + ">";					
						// A longer occurrence name widens m_nameSize for later rows; rows already
						// in the list keep their padding.
						if(baseName.Length > m_nameSize)
							m_nameSize = baseName.Length;
						string name = baseName.PadRight((m_nameSize + 1),' ');
						string type = var.typeAsString.PadRight((m_typeSize + 1),' ');
						this.listBoxAvailable.Items.Insert((index + 1 + i),name + type + ((Study.SDBVariable)var.occurences[i]).title);
					}
				}				
			}
			else
			{
				for(int i = 0; i < var.occurences.Count; i++)
				{
					string baseName = var.name + "<" + (i+1).ToString() + ">";					
					if(baseName.Length > m_nameSize)
						m_nameSize = baseName.Length;
					string name = baseName.PadRight((m_nameSize + 1),' ');
					string type = var.typeAsString.PadRight((m_typeSize + 1),' ');
					this.listBoxAvailable.Items.Add(name + type + ((Study.SDBVariable)var.occurences[i]).title);
				}
			}
		}

		private void listBoxAvailable_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Space toggles the occurrence rows, as the context menu does.
			if(e.KeyChar == ' ' && this.listBoxAvailable.SelectedItems.Count > 0)
				this.menuItemOccurence_Click(sender,e);
		}

		private void listBoxSelected_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Exchanges the contents of two rows by index; the selection index is not moved here.
		/// </summary>
		private void SwapItems(int from, int to)
		{
			object fromItem = listBoxSelected.Items[from];
			object toItem = listBoxSelected.Items[to];
			listBoxSelected.Items[to]= fromItem;
			listBoxSelected.Items[from]= toItem;
			listBoxSelected.Refresh();
		}

		private void listBoxSelected_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
		}

		/// <summary>
		/// Ctrl+Up and Ctrl+Down move the selected row one place, doing nothing at either end or
		/// when nothing is selected. Order matters because OK assigns target occurrences to the
		/// rows from top to bottom.
		/// </summary>
		private void listBoxSelected_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			
			if(e.Control)
			{
				if((e.KeyCode == Keys.Up)||(e.KeyCode == Keys.Down))
				{
					int selectedIndex = listBoxSelected.SelectedIndex;
					if(selectedIndex == -1)
						return;
					
					if (e.KeyCode == Keys.Up)
					{
						int newIndex = selectedIndex - 1;
						if (newIndex >= 0)  
						{
							SwapItems(selectedIndex, newIndex);
						}
					}
					if (e.KeyCode == Keys.Down)
					{
						int newIndex = selectedIndex + 1;
						if (newIndex < listBoxSelected.Items.Count)
						{
							SwapItems(selectedIndex, newIndex);
						}
					}
				}
			}
		}
		#endregion
	}
}
