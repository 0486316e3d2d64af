using System;
using System.Collections;
using System.Windows.Forms;

using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// This form allows the user to define a chain function
	/// </summary>

public class FFunctionChainDlg : SDBListView.SDBListViewButtonEditorDlg
{
	#region Forms

	private System.Windows.Forms.Label labelAvailableVariables;
	private System.Windows.Forms.Button buttonCancel;
	private System.Windows.Forms.Button buttonOk;
	private System.Windows.Forms.ListBox listBoxAvailable;
	private System.Windows.Forms.ListBox listBoxSelected;
	private System.Windows.Forms.Label labelSelectedVariables;
	private System.Windows.Forms.Button buttonToRight;
	private System.Windows.Forms.Button buttonToLeft;

	#endregion	
	private SDBVariable m_variable = null;
	private SDBStudy m_study = null;
	private bool m_modified = false;
	private System.Collections.ArrayList m_varsChain;
	private System.Windows.Forms.ContextMenu contextMenuOccurence;
	private System.Windows.Forms.MenuItem menuItemOccurence;
	private int m_nameSize;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// This method is the Constructor of the class
	/// </summary>

	public FFunctionChainDlg(Object v)
	{
		//
		// Required for Forms Designer support
		//
		InitializeComponent();
		SDBVariableDisplayWrapper w = (SDBVariableDisplayWrapper)v;
		m_variable = (SDBVariable)w.data;
		m_study = m_variable.study;
		// The dialog reads the chain from the current run function. OK replaces run with a new
		// function, so this list is only read here.
		m_varsChain =  ((SDBFunctionChain)m_variable.run).VarsChain;
	}

	#region Dispose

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

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFunctionChainDlg));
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
		this.SuspendLayout();
		// 
		// listBoxAvailable
		// 
		resources.ApplyResources(this.listBoxAvailable, "listBoxAvailable");
		this.listBoxAvailable.ContextMenu = this.contextMenuOccurence;
		this.listBoxAvailable.Name = "listBoxAvailable";
		this.listBoxAvailable.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		this.listBoxAvailable.DoubleClick += new System.EventHandler(this.buttonToRight_Click);
		this.listBoxAvailable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listBoxAvailable_KeyPress);
		// 
		// contextMenuOccurence
		// 
		this.contextMenuOccurence.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItemOccurence});
		resources.ApplyResources(this.contextMenuOccurence, "contextMenuOccurence");
		this.contextMenuOccurence.Popup += new System.EventHandler(this.contextMenuOccurence_Popup);
		// 
		// menuItemOccurence
		// 
		resources.ApplyResources(this.menuItemOccurence, "menuItemOccurence");
		this.menuItemOccurence.Index = 0;
		this.menuItemOccurence.Click += new System.EventHandler(this.menuItemOccurence_Click);
		// 
		// labelAvailableVariables
		// 
		resources.ApplyResources(this.labelAvailableVariables, "labelAvailableVariables");
		this.labelAvailableVariables.ImageKey = "";
		this.labelAvailableVariables.Name = "labelAvailableVariables";
		// 
		// listBoxSelected
		// 
		resources.ApplyResources(this.listBoxSelected, "listBoxSelected");
		this.listBoxSelected.Name = "listBoxSelected";
		this.listBoxSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		this.listBoxSelected.DoubleClick += new System.EventHandler(this.buttonToLeft_Click);
		// 
		// buttonCancel
		// 
		resources.ApplyResources(this.buttonCancel, "buttonCancel");
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.ImageKey = "";
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
		// 
		// buttonOk
		// 
		resources.ApplyResources(this.buttonOk, "buttonOk");
		this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonOk.ImageKey = "";
		this.buttonOk.Name = "buttonOk";
		this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
		// 
		// labelSelectedVariables
		// 
		resources.ApplyResources(this.labelSelectedVariables, "labelSelectedVariables");
		this.labelSelectedVariables.ImageKey = "";
		this.labelSelectedVariables.Name = "labelSelectedVariables";
		// 
		// buttonToRight
		// 
		resources.ApplyResources(this.buttonToRight, "buttonToRight");
		this.buttonToRight.ImageKey = "";
		this.buttonToRight.Name = "buttonToRight";
		this.buttonToRight.Click += new System.EventHandler(this.buttonToRight_Click);
		// 
		// buttonToLeft
		// 
		resources.ApplyResources(this.buttonToLeft, "buttonToLeft");
		this.buttonToLeft.ImageKey = "";
		this.buttonToLeft.Name = "buttonToLeft";
		this.buttonToLeft.Click += new System.EventHandler(this.buttonToLeft_Click);
		// 
		// FFunctionChainDlg
		// 
		this.AcceptButton = this.buttonOk;
		resources.ApplyResources(this, "$this");
		this.CancelButton = this.buttonCancel;
		this.Controls.Add(this.buttonToLeft);
		this.Controls.Add(this.buttonToRight);
		this.Controls.Add(this.labelSelectedVariables);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonOk);
		this.Controls.Add(this.listBoxSelected);
		this.Controls.Add(this.labelAvailableVariables);
		this.Controls.Add(this.listBoxAvailable);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FFunctionChainDlg";
		this.Load += new System.EventHandler(this.FFunctionChainDlg_Load);
		this.ResumeLayout(false);

	}
	#endregion

	#endregion

	/// <summary>
	/// This method loads the content of the dialog box
	/// </summary>
	private void FFunctionChainDlg_Load(object sender, System.EventArgs e)
	{
		int maxWidth=0;
		// This transaction is ended by Rollback on Cancel and by Commit on OK. Until one of them
		// runs, changes to the variable stay pending.
		m_variable.StartTransaction();
		if (m_study.variables.Count > 0)
		{
			// One width is shared by both lists so titles line up in a column. Occurrence rows
			// added later can widen it through m_nameSize.
			if (m_varsChain.Count > 0)
			{
				// Display the selected variables
				foreach (string strVarName in m_varsChain)
				{
					SDBVariable var = m_variable.study.GetVariable(strVarName);
					if (VariableNameWithDimension(var.name).Length > maxWidth)
						maxWidth = VariableNameWithDimension(var.name).Length;
				}
				foreach (string strVar in m_varsChain)
				{
					SDBVariable var = m_variable.study.GetVariable(strVar);
					// Example: with maxWidth 5, "AGE" is padded to 6 characters and then followed
					// by its title.
					string strPadAvlb = VariableNameWithDimension(var.name).PadRight(maxWidth + 1, ' ');
					listBoxSelected.Items.Add(strPadAvlb + var.title);
				}
				// Fill in the available values with all variables left from the main 
				for (int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
				{
					SDBVariable var = (SDBVariable)m_study.variables[i];
					if (!m_varsChain.Contains(var.name))
						if (var.level <= m_variable.level)
							if (var.type == EVariableType.TEXT)
								if (VariableNameWithDimension(var.name).Length > maxWidth)
									maxWidth = VariableNameWithDimension(var.name).Length;
				}
				for (int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
				{
					SDBVariable var = (SDBVariable)m_study.variables[i];
					if (!m_varsChain.Contains(var.name))
					if (var.level <= m_variable.level)
						if (var.type == EVariableType.TEXT)
						{
							string strPadAvlb = VariableNameWithDimension(var.name).PadRight(maxWidth + 1, ' ');
							listBoxAvailable.Items.Add(strPadAvlb + var.title);
						}
				}
			}
			else
			{
				// Fill in the available values with all variables left from the main 
				for (int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
				{
					SDBVariable var = (SDBVariable)m_study.variables[i];
					// With no chain yet, the dimension must match this variable's, unless this
					// variable is not repeated (dimension 1 or less).
					if ((var.dimension == m_variable.dimension) || (m_variable.dimension <= 1))
						if (var.level <= m_variable.level)
							if (var.type == EVariableType.TEXT)
								if (VariableNameWithDimension(var.name).Length > maxWidth)
									maxWidth = VariableNameWithDimension(var.name).Length;
				}
				for (int i = 0; i < m_study.variables.IndexOf(m_variable); i++)
				{
					SDBVariable var = (SDBVariable)m_study.variables[i];
					if ((var.dimension == m_variable.dimension) || (m_variable.dimension <= 1))
						if (var.level <= m_variable.level)
							if (var.type == EVariableType.TEXT)
							{
								string strPadAvlb = VariableNameWithDimension(var.name).PadRight(maxWidth + 1, ' ');
								listBoxAvailable.Items.Add(strPadAvlb + var.title);
							}
				}
			}
		}
		// Occurrence rows inserted later pad from this width.
		m_nameSize = maxWidth;
	}

	/// <summary>
	/// This method returns the variable's name followed by its dimension, if it is repeatable
	/// </summary>
	private string VariableNameWithDimension(string varName)
	{
		// Test if its a repeatable variable
		if (varName == null)
			return "";
		string strName = null;
		SDBVariable var = m_variable.study.GetVariable(varName);
		// A repeated variable shows as, for example, "Q5[3]". The "[" marks a row that can be
		// expanded into its occurrences.
		if (var.dimension > 1)
			strName = var.name + "[" + var.dimension.ToString() + "]";
		else
			strName = var.name;
		return strName;
	}
	/// <summary>
	/// This method adds the variables selected in the available list to the chain
	/// </summary>
	private void buttonToRight_Click(object sender, System.EventArgs e)
	{
		// Copy the list selected variables
		string[] sel = new string[listBoxAvailable.SelectedItems.Count];
		listBoxAvailable.SelectedItems.CopyTo(sel, 0);

		// Add the selected variables at the end of the right list
		for (int i = 0; i < sel.Length; i++)
		{
			string strSel = sel[i];
			SDBVariable var = m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(strSel));
			listBoxSelected.Items.Add(strSel);
		}
		m_modified = true;
	}
	/// <summary>
	/// This method removes a variable from the chain
	/// </summary>
	private void buttonToLeft_Click(object sender, System.EventArgs e)
	{
		// Copy the list of selected variables
		string[] sel = new string[listBoxSelected.SelectedItems.Count];
		// The selection is copied first because removing items changes SelectedItems.
		listBoxSelected.SelectedItems.CopyTo(sel, 0);

		// Remove the selected variables
		for (int i = 0; i < sel.Length; i++)
		{
			listBoxSelected.Items.Remove(sel[i]);
		}

		// Look up the variables left in the list of selected variables.
		if (listBoxSelected.Items.Count > 0)
		{
			string[] listElements= new string[listBoxSelected.Items.Count];
			listBoxSelected.Items.CopyTo(listElements, 0);
			for (int i = 0; i < listElements.Length; i++)
			{
				string strSel = listElements[i];
				SDBVariable var = m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(strSel));
			}
		}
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
	/// This method asks for confirmation if the chain has been modified, then 
	/// restores the version of the run code before modification.
	/// </summary>
	private void buttonCancel_Click(object sender, System.EventArgs e)
	{
		string strMessage = FMain.message("Warning.Quit.AskConfirmation");
		string strCaption = FMain.message("Warning.CancelModifications");
		if (m_modified)
			if (MessageBox.Show(this, strMessage, strCaption, 
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
		{
			// Cancel carries DialogResult.Cancel, so resetting it here keeps the dialog open.
			DialogResult = DialogResult.None;
			return;
		}
		// This restores the state saved by StartTransaction.
		m_variable.Rollback();
		Close();
	}
	/// <summary>
	/// This method keeps the current run code.
	/// </summary>
	private void buttonOk_Click(object sender, System.EventArgs e)
	{
		// Build and commit the new run code, based on the selected variables
		// Set first the type and code of the function to chain
		m_variable.run = SDBFunction.newFunction(EFunctionType.CHAIN, m_variable);


            // Fill in all the parameters : the selected variables.
        if (listBoxSelected.Items.Count > 0)
            {
                    // The used list is rebuilt from scratch so removed variables no longer count
                    // as used.
                    m_variable.VarsUsedHT.Clear();
                    for (int i=0; i <listBoxSelected.Items.Count; i++)
                    {
                        string name = listBoxSelected.Items[i].ToString();
                        ((SDBFunctionChain)m_variable.run).VarsChain.Add(SDBFunction.VarNameWithoutTitleOccurOK(name));
                        m_variable.AddToVarsUsed(name);
                    }
            }
        else
            {
                // the list is empty. Don't do a thing
                DialogResult = DialogResult.None;
                return;
             }


		m_variable.Commit();
		Close();
	}

	private void contextMenuOccurence_Popup(object sender, System.EventArgs e)
	{
		
		if (listBoxAvailable.SelectedItems.Count > 0)
		{
			 string str= (string) (listBoxAvailable.SelectedItems[0]);

			 // The occurrence item is offered only on the row of a repeated variable, never on an
			 // occurrence row.
			 if (( m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(str)).dimension>1) && (str.IndexOf("[")>-1))
					{
						menuItemOccurence.Visible = true;	
					}
			 else
					{
				          menuItemOccurence.Visible = false;
					}
		}
		else
			{
					menuItemOccurence.Visible = false;
			}
	}

	private void menuItemOccurence_Click(object sender, System.EventArgs e)
	{
		if (listBoxAvailable.SelectedItems.Count == 0)
			return;
		string varSel = (string) listBoxAvailable.SelectedItems[0]; 
		SDBVariable var = m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(varSel));

		int iSel = listBoxAvailable.Items.IndexOf(varSel);
		// Occurrence rows are named "Q5<1>", "Q5<2>" and so on. Rows already listed are not
		// re-padded when m_nameSize grows.
		if (iSel+1 ==listBoxAvailable.Items.Count) //we are in the last element
		{
					for (int i=0;i<var.occurences.Count;i++)
						{
							string strName=var.name + "<" + (i+1).ToString() + ">";
							if (strName.Length>m_nameSize)
									m_nameSize=strName.Length;
							string strPadName = strName.PadRight(m_nameSize + 1, ' ');
							listBoxAvailable.Items.Add(strPadName+ ((SDBVariable)var.occurences[i]).title);
						}	
		}
		else
		{
			// If the next row is an occurrence row, the variable is already expanded, so this
			// click collapses it.
			if (SDBFunction.VarNameWithoutTitleOccurOK((string)listBoxAvailable.Items[iSel+1]).IndexOf("<")>-1)
						{
				        // Rows are removed from the highest index down so the lower indexes stay
				        // valid.
				        for (int i=var.occurences.Count;i!=0; i--)
									{
											listBoxAvailable.Items.RemoveAt(iSel+i);
									}	
						}
                        else
                         {
					    for (int i=0;i<var.occurences.Count;i++)
						{
							string strName=var.name + "<" + (i+1).ToString() + ">";
							if (strName.Length>m_nameSize)
								m_nameSize=strName.Length;
							string strPadName = strName.PadRight(m_nameSize + 1, ' ');
							listBoxAvailable.Items.Insert(iSel+i+1, strPadName + ((SDBVariable)var.occurences[i]).title );
						}	
                         }
		}
		
	}

	private void listBoxAvailable_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		if (e.KeyChar == ' ') 
			{
				// Space toggles occurrence rows the same way as the menu item.
				menuItemOccurence_Click(sender, e);

			}		
	}
}
}
