/*
 * Lets the user choose which variable the answer-count function of a computed variable reads,
 * inside a transaction on that variable. The constructor unwraps the variable and its study, and
 * Load opens the transaction and shows the current source as name plus title. The Variable button
 * opens a chooser limited to MULTIPLE variables, checks that the dimensions are compatible, then
 * writes the text box and sets m_modified. OK replaces the variable's run with a fresh NBRESP
 * function built from the text box, rebuilds the used-variables table and commits. Cancel asks
 * first only if something was picked, and OnClosed rolls back whenever the result is not OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using SDBListView;

namespace Sytaria.Functions
{
/// <summary>
/// Dialog that edits the answer-count function of a computed variable. It starts a transaction on
/// the variable at load time, commits it on OK and rolls it back on Cancel.
/// </summary>
public class FFunctionNbResp : SDBListView.SDBListViewButtonEditorDlg {
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonVariable;
    private System.Windows.Forms.ToolTip toolTipVar;   
    private System.Windows.Forms.TextBox textBoxVar;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Set only by a successful pick in buttonVariable_Click, and read by buttonCancel_Click to
    /// decide whether to ask before discarding.
    /// </summary>
    bool m_modified = false;
    /// <summary>
    /// The variable being edited; its run, VarsUsedHT and transaction are all changed through this
    /// reference.
    /// </summary>
    Sytaria.Study.SDBVariable m_variable;
    /// <summary>
    /// Study of m_variable, used to look names up in variablesHT and to format the shown name and
    /// title.
    /// </summary>
    private Sytaria.Study.SDBStudy m_study;


    public FFunctionNbResp(object v)
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        // The argument must be an SDBVariableDisplayWrapper whose data is an SDBVariable. Any
        // other type throws InvalidCastException.
        Sytaria.Study.SDBVariableDisplayWrapper svw = (Sytaria.Study.SDBVariableDisplayWrapper)v;
        m_variable = (Sytaria.Study.SDBVariable)svw.data;
        m_study = ((Sytaria.Study.SDBVariable)svw.data).study;
    }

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
        this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionNbResp));
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonVariable = new System.Windows.Forms.Button();
      this.textBoxVar = new System.Windows.Forms.TextBox();
      this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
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
      this.toolTipVar.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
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
      this.toolTipVar.SetToolTip(this.buttonOk, resources.GetString("buttonOk.ToolTip"));
      this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // buttonVariable
      // 
      this.buttonVariable.AccessibleDescription = resources.GetString("buttonVariable.AccessibleDescription");
      this.buttonVariable.AccessibleName = resources.GetString("buttonVariable.AccessibleName");
      this.buttonVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVariable.Anchor")));
      this.buttonVariable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVariable.BackgroundImage")));
      this.buttonVariable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVariable.Dock")));
      this.buttonVariable.Enabled = ((bool)(resources.GetObject("buttonVariable.Enabled")));
      this.buttonVariable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVariable.FlatStyle")));
      this.buttonVariable.Font = ((System.Drawing.Font)(resources.GetObject("buttonVariable.Font")));
      this.buttonVariable.Image = ((System.Drawing.Image)(resources.GetObject("buttonVariable.Image")));
      this.buttonVariable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariable.ImageAlign")));
      this.buttonVariable.ImageIndex = ((int)(resources.GetObject("buttonVariable.ImageIndex")));
      this.buttonVariable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVariable.ImeMode")));
      this.buttonVariable.Location = ((System.Drawing.Point)(resources.GetObject("buttonVariable.Location")));
      this.buttonVariable.Name = "buttonVariable";
      this.buttonVariable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVariable.RightToLeft")));
      this.buttonVariable.Size = ((System.Drawing.Size)(resources.GetObject("buttonVariable.Size")));
      this.buttonVariable.TabIndex = ((int)(resources.GetObject("buttonVariable.TabIndex")));
      this.buttonVariable.Text = resources.GetString("buttonVariable.Text");
      this.buttonVariable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariable.TextAlign")));
      this.toolTipVar.SetToolTip(this.buttonVariable, resources.GetString("buttonVariable.ToolTip"));
      this.buttonVariable.Visible = ((bool)(resources.GetObject("buttonVariable.Visible")));
      this.buttonVariable.Click += new System.EventHandler(this.buttonVariable_Click);
      // 
      // textBoxVar
      // 
      this.textBoxVar.AccessibleDescription = resources.GetString("textBoxVar.AccessibleDescription");
      this.textBoxVar.AccessibleName = resources.GetString("textBoxVar.AccessibleName");
      this.textBoxVar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVar.Anchor")));
      this.textBoxVar.AutoSize = ((bool)(resources.GetObject("textBoxVar.AutoSize")));
      this.textBoxVar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVar.BackgroundImage")));
      this.textBoxVar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVar.Dock")));
      this.textBoxVar.Enabled = ((bool)(resources.GetObject("textBoxVar.Enabled")));
      this.textBoxVar.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVar.Font")));
      this.textBoxVar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVar.ImeMode")));
      this.textBoxVar.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVar.Location")));
      this.textBoxVar.MaxLength = ((int)(resources.GetObject("textBoxVar.MaxLength")));
      this.textBoxVar.Multiline = ((bool)(resources.GetObject("textBoxVar.Multiline")));
      this.textBoxVar.Name = "textBoxVar";
      this.textBoxVar.PasswordChar = ((char)(resources.GetObject("textBoxVar.PasswordChar")));
      this.textBoxVar.ReadOnly = true;
      this.textBoxVar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVar.RightToLeft")));
      this.textBoxVar.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVar.ScrollBars")));
      this.textBoxVar.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVar.Size")));
      this.textBoxVar.TabIndex = ((int)(resources.GetObject("textBoxVar.TabIndex")));
      this.textBoxVar.Text = resources.GetString("textBoxVar.Text");
      this.textBoxVar.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVar.TextAlign")));
      this.toolTipVar.SetToolTip(this.textBoxVar, resources.GetString("textBoxVar.ToolTip"));
      this.textBoxVar.Visible = ((bool)(resources.GetObject("textBoxVar.Visible")));
      this.textBoxVar.WordWrap = ((bool)(resources.GetObject("textBoxVar.WordWrap")));
      // 
      // FFunctionNbResp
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
      this.Controls.Add(this.textBoxVar);
      this.Controls.Add(this.buttonVariable);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOk);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximizeBox = false;
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimizeBox = false;
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "FFunctionNbResp";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.ShowInTaskbar = false;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.Load += new System.EventHandler(this.FFunctionNbResp_Load);
      this.ResumeLayout(false);

    }
    #endregion

    private void FFunctionNbResp_Load(object sender, System.EventArgs e)
    {
        // Each path that closes through OK or Cancel ends this transaction, with Commit or
        // Rollback.
        m_variable.StartTransaction();

        // Assumes run already holds an SDBFunctionNbResp; the cast throws otherwise.
        if (((SDBFunctionNbResp)m_variable.run).Var != null)
        {
            // Shows the name followed by the title; buttonVariable_Click and buttonOk_Click strip
            // the title back off this text.
            this.textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionNbResp)m_variable.run).Var, m_study);
        }

    }

    private void buttonVariable_Click(object sender, System.EventArgs e)
    {
        // Restricts the chooser to variables of type MULTIPLE.
        ArrayList types = new ArrayList();
        types.Add(Study.EVariableType.MULTIPLE);
        string varName;
        varName = "";
        // The text box shows the name followed by the title. The title is stripped, and the dialog
        // preselects the variable only if that name exists in the study.
        if ("" != textBoxVar.Text)
        {
            varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
        }
        Study.FChooseVariable f;
        if (varName != ""
            && this.m_study.variablesHT.ContainsKey(varName))
        {
            // This form preselects the current source when the chooser opens.
            f = new Study.FChooseVariable(m_variable, varName, types, 1, 1);
        }
        else
        {
            f = new Study.FChooseVariable(m_variable, types, 1, 1);
        }


        // Cancelling the chooser, or closing it with no row selected, leaves the text box and
        // m_modified unchanged.
        if (f.ShowDialog() == DialogResult.OK
            && f.listViewVariables.SelectedIndices.Count > 0)
        {
            // Only the first selected row is used.
            ListViewItem lvi = f.listViewVariables.Items[f.listViewVariables.SelectedIndices[0]];

            string selectedValue = f.GetVariableNameAndTitle(lvi);

            // A single-dimension variable cannot count a multidimensional source.
            if (f.IsMoreThanOneDimension(lvi)
                && (m_variable.dimension == 1))
            {
                // The chosen source is rejected, and the text box keeps its previous value.
                Sytaria.Misc.SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
                return;
            }

            varName = SDBFunction.VarNameWithoutTitle(selectedValue);
            // Looked up by bare name, and v is dereferenced directly, so the name taken from the
            // chooser row must exist in the study.
            Study.SDBVariable v = this.m_variable.study.GetVariable(varName);
            // When both are multidimensional, their dimension counts must match, because the
            // per-occurrence run reads the source occurrence at the same index.
            if ((v.dimension > 1)
                && (m_variable.dimension > 1)
                && (m_variable.dimension != v.dimension)
                && f.IsMoreThanOneDimension(lvi))
            {
                Sytaria.Misc.SDBMessages.DisplayWarningOk("Warning", "Warning.DimensionsShouldMatch", null);
                return;
            }
            
            // Example: an edited variable of dimension 3 accepts a source of dimension 3 but not
            // one of dimension 2. An edited variable of dimension 1 accepts only rows that are not
            // multidimensional.
            textBoxVar.Text = f.GetVariableNameAndTitle(lvi);
            // Marks the session as changed so that Cancel will ask for confirmation.
            m_modified = true;
        }
    }
  private void buttonOk_Click(object sender, System.EventArgs e)
  {
      // A fresh function replaces the previous one, so only what the text box holds is kept.
      this.m_variable.run = SDBFunction.newFunction(EFunctionType.NBRESP, this.m_variable);

      // If the box is empty and the user answers Yes, run keeps the fresh function with no Var set
      // here.
      if ("" != textBoxVar.Text)
      {
          ((SDBFunctionNbResp)this.m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
      }
      else
      {
          string message = FMain.message("Warning.NoVariableChoosen");
          string messageTitle = FMain.message("Warning.SaveAsIs");
          // Yes falls through and saves the function without a source.
          DialogResult r = MessageBox.Show(this, message, messageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
          if (r == DialogResult.No)
          {
              // None keeps the dialog open despite the button's own DialogResult.
              this.DialogResult = DialogResult.None;
              return;
          }
      }


      //Build the list of other variables used
      this.m_variable.VarsUsedHT.Clear();
      // Used variables are rebuilt from scratch so that a replaced source does not linger.
      this.m_variable.AddToVarsUsed(textBoxVar.Text);
      //Commit transaction
      this.m_variable.Commit();

      // The button's DialogResult is OK at this point, so OnClosed does not roll back the commit
      // made above.
      this.Close();
  }

  protected override void OnClosed(EventArgs e)
  {
      // Closing by the title-bar box rolls back the transaction opened in Load; after OK
      // commits in its Click, which Mono runs after Closed; after Cancel none is left.
      if (DialogResult != DialogResult.OK)
          m_variable.Rollback();
      base.OnClosed(e);
  }

  private void buttonCancel_Click(object sender, System.EventArgs e)
  {
      string message = FMain.message("Warning.Quit.AskConfirmation");
      string messageTitle = FMain.message("Warning.CancelModifications");
      // Confirmation is asked only after a variable was picked in this session.
      if (this.m_modified &&
          DialogResult.No == MessageBox.Show(this, message, messageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
      {
          // The dialog stays open and the transaction stays active, so the user can keep editing.
          this.DialogResult = DialogResult.None;
          return;
      }

      // Ends the transaction that Load opened, before the dialog closes.
      this.m_variable.Rollback();

      this.Close();
  }

}
}
