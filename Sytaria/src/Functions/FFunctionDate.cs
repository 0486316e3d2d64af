/*
 * Edits a derived date variable in a modal dialog by letting the user pick one text variable as
 * the source of a year, month, quarter, day-of-week, day-of-year or week function. Load opens a
 * transaction on the variable, takes the window title from an XML resource string and shows the
 * current source variable. The Variable button opens a chooser that fills the read-only text box.
 * OK rebuilds the run object, adds month or day labels where needed, records the used variable and
 * commits. Cancel rolls back, and OnClosed rolls back any transaction still open when the form
 * closes without OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using SDBListView;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class FFunctionDate : SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonVariable;
		private System.Windows.Forms.ToolTip toolTipVar;
		private System.Windows.Forms.TextBox textBoxVar;

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set only when a variable is picked in the chooser. Cancel asks for confirmation only
		/// while it is true.
		/// </summary>
		bool m_modified;
		/// <summary>
		/// True from Load until Commit or Rollback runs. OnClosed reads it so that exactly one of
		/// them ends the transaction.
		/// </summary>
		bool m_transactionOpen;

		/// <summary>
		/// The variable being edited. Its run object holds the function type and the source
		/// variable name.
		/// </summary>
		SDBVariable m_variable;
		SDBStudy m_study;

		/// <summary>
		/// v must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or the casts throw.
		/// </summary>
		public FFunctionDate(object v)
		{
			//
			// Requis pour Windows Form Designer
			//
			InitializeComponent();

			SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper) v;

			m_variable= (SDBVariable) wrapper.data;
			// The study is read once here to format and look up variable names. Later code also
			// reaches it through m_variable.study.
			m_study= m_variable.study;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionDate));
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
			// FFunctionDate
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
			this.Name = "FFunctionDate";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.FFunctionDate_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs once when the form is first shown, before the user can press any button, so the
		/// transaction is open for every handler below.
		/// </summary>
		private void FFunctionDate_Load(object sender, System.EventArgs e)
		{
			// The transaction opened here is closed by Commit on OK or Rollback on Cancel. Every
			// path that closes the dialog must call one of them.
			m_variable.StartTransaction();
			m_transactionOpen = true;

			string sXML = null;
			// The "Data" string of this resource is an XML document whose Year, Month, Quarter,
			// DayWeek, DayYear and Week elements hold the window titles.
			var resources = new ResourceManager("Sytaria.Resources.strings", Assembly.GetExecutingAssembly());

			if (resources != null)
				sXML = resources.GetString("Data");

			var xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(sXML);

			// Other function types leave the designer title and the text box unchanged.
			switch(m_variable.run.type)
			{
				case EFunctionType.YEAR:
					// Each case casts run to the class matching its type. The text box gets the
					// name and title joined by VarNameAndTitle, which the other handlers split
					// again with VarNameWithoutTitle.
					Text = xmlDoc.SelectSingleNode("//Year/text()").Value;
					if (((SDBFunctionYear)m_variable.run).Var != null)
					{
						textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionYear) m_variable.run).Var, m_study);
					}
					break;

				case EFunctionType.MONTH:
					Text = xmlDoc.SelectSingleNode("//Month/text()").Value;
					if (((SDBFunctionMonth)m_variable.run).Var != null)
					{
						textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionMonth)m_variable.run).Var, m_study);
					}
					break;

				case EFunctionType.QUARTER:
					Text = xmlDoc.SelectSingleNode("//Quarter/text()").Value;
					if (((SDBFunctionQuarter)m_variable.run).Var != null)
					{
						textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionQuarter)m_variable.run).Var, m_study);
					}
					break;

				case EFunctionType.DAYWEEK:
					Text = xmlDoc.SelectSingleNode("//DayWeek/text()").Value;
					if (((SDBFunctionDayWeek)m_variable.run).Var != null)
					{
						textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionDayWeek)m_variable.run).Var, m_study);
					}
					break;

				case EFunctionType.DAYYEAR :
					Text = xmlDoc.SelectSingleNode("//DayYear/text()").Value;
					if (((SDBFunctionDayYear)m_variable.run).Var != null)
					{
						textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionDayYear)m_variable.run).Var, m_study);
					}
					break;

				case EFunctionType.WEEK :
					Text = xmlDoc.SelectSingleNode("//Week/text()").Value;
					if (((SDBFunctionWeek)m_variable.run).Var != null)
					{
						textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionWeek)m_variable.run).Var, m_study);
					}
					break;
			}
		}

		/// <summary>
		/// Only TEXT variables are offered, restricted to a single dimension and to the same or a
		/// single level.
		/// </summary>
		private void buttonVariable_Click(object sender, System.EventArgs e)
		{
			FChooseVariable dialog;
			ArrayList variableTypes = new ArrayList();
			variableTypes.Add(EVariableType.TEXT);
			string s = "";

			// An empty text box leaves s empty, so no preselection is attempted.
			if ("" != textBoxVar.Text)
				s = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);

			// The chooser preselects the current variable only when its name is still in the
			// study.
			if ("" != s && m_study.variablesHT.ContainsKey(s))
				dialog = new FChooseVariable(m_variable, s, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			else
				dialog = new FChooseVariable(m_variable, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// OK in the chooser with nothing selected leaves the text box and m_modified
				// unchanged.
				if (dialog.listViewVariables.SelectedIndices.Count > 0)
				{
					ListViewItem lvi = dialog.listViewVariables.Items[dialog.listViewVariables.SelectedIndices[0]];

					// A multi-dimensional pick is refused and the previous choice is kept.
					if (dialog.IsMoreThanOneDimension(lvi))
					{
						SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
						return;
					}
					s = SDBFunction.VarNameWithoutTitle(dialog.GetVariableNameWithoutDimension(lvi));
					m_variable.study.GetVariable(s);
					// The text box is the only place the choice is kept until OK parses it, so it
					// gets the chooser's full name and title.
					textBoxVar.Text = dialog.GetVariableNameAndTitle(lvi);
					m_modified = true;
				}
			}
		}

		/// <summary>
		/// Pressing OK with a variable in the text box always saves. An empty box saves only if the
		/// user confirms.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			if ("" != textBoxVar.Text)
			{
				SDBLabels labels;

				switch(m_variable.run.type)
				{
					case EFunctionType.YEAR :
						// The run object is replaced before Var is set. Its type is read from the
						// previous run, so the function kind never changes here.
						m_variable.run = SDBFunction.newFunction(EFunctionType.YEAR, m_variable);
						((SDBFunctionYear)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
						break;

					case EFunctionType.MONTH :
						m_variable.run = SDBFunction.newFunction(EFunctionType.MONTH, m_variable);
						((SDBFunctionMonth)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);

						// If AddLabels returns null, no keys are added, but the variable is still
						// pointed at the "Months" label set below.
						labels = m_variable.study.AddLabels("Months");
						if (labels != null)
						{
							int i = 1;

							foreach (string s in DateTimeFormatInfo.InvariantInfo.MonthNames)
							{
								// Keys are "1", "2" and so on, each with the invariant culture's
								// month name, for example "1" with January.
								labels.AddKey((i++).ToString(), s);
							}
							// MonthNames holds 13 entries, so the loop adds key 13 as well;
							// removing it leaves keys 1 to 12, January to December.
							labels.RemoveLabel(13);
							// The label set takes the type of the derived variable.
							labels.type = m_variable.type;
						}
						// Both the label name and the object fetched from the study are set, so
						// the variable is linked even when an existing set is reused.
						m_variable.labels = "Months";
						m_variable.vLabels = m_variable.study.GetLabels("Months");
						break;

					case EFunctionType.QUARTER :
						m_variable.run = SDBFunction.newFunction(EFunctionType.QUARTER, m_variable);
						((SDBFunctionQuarter)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
						break;

					case EFunctionType.DAYWEEK :
						m_variable.run = SDBFunction.newFunction(EFunctionType.DAYWEEK,m_variable);
						((SDBFunctionDayWeek)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);

						// As with months, a null from AddLabels skips the keys but the variable is
						// still linked to "Days".
						labels = m_variable.study.AddLabels("Days");
						if (labels != null)
						{
							// DayNames starts with Sunday at index 0, so the loop adds Monday to
							// Saturday as keys 1 to 6 and Sunday is added last as key 7. For
							// example, "1" is Monday and "7" is Sunday.
							for (int i = 1; i < DateTimeFormatInfo.InvariantInfo.DayNames.Length; i++)
							{
								labels.AddKey(i.ToString(), DateTimeFormatInfo.InvariantInfo.DayNames[i]);
							}
							labels.AddKey("7", DateTimeFormatInfo.InvariantInfo.DayNames[0]);
							labels.type = m_variable.type;
						}
						m_variable.labels = "Days";
						m_variable.vLabels = m_variable.study.GetLabels("Days");
						break;

					case EFunctionType.DAYYEAR :
						m_variable.run = SDBFunction.newFunction(EFunctionType.DAYYEAR, m_variable);
						((SDBFunctionDayYear)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
						break;

					case EFunctionType.WEEK :
						m_variable.run = SDBFunction.newFunction(EFunctionType.WEEK, m_variable);
						((SDBFunctionWeek)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
						break;
				}
			}
			else
			{
				// No source variable was chosen. The user decides whether to store the function
				// without one.
				string message = FMain.message("Warning.NoVariableChoosen");
				string caption = FMain.message("Warning.SaveAsIs");

				if (MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					// buttonOk carries DialogResult.OK, which would close the form. Resetting it
					// to None keeps the dialog open.
					DialogResult = DialogResult.None;
					return;
				}
			}
			// The used-variables table is cleared first, so afterwards it lists only the current
			// choice. With an accepted empty choice, an empty name is passed.
			m_variable.VarsUsedHT.Clear();
			// The full text box value, title included, is what gets recorded.
			m_variable.AddToVarsUsed(textBoxVar.Text);
			// Commit ends the transaction. Clearing the flag next keeps OnClosed from rolling back
			// the saved changes.
			m_variable.Commit();
			m_transactionOpen = false;

			// DialogResult is still OK here, which OnClosed also checks.
			Close();
		}

		/// <summary>
		/// Runs for the Cancel button and, because it is the form's CancelButton, for the Escape
		/// key.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			string message = FMain.message("Warning.Quit.AskConfirmation");
			string caption = FMain.message("Warning.CancelModifications");

			// The confirmation is asked only after a variable was picked. Otherwise Cancel rolls
			// back without asking.
			if (m_modified && MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
			{
				// DialogResult is reset to None so the Cancel button's own result does not close
				// the form.
				DialogResult = DialogResult.None;
				return;
			}
			// Rollback undoes the run, labels and used-variable changes made since Load. The flag
			// is cleared so OnClosed does not roll back a second time.
			m_variable.Rollback();
			m_transactionOpen = false;
			Close();
		}

		/// <summary>
		/// Catches closings that bypass both handlers, such as the title-bar close box. After OK
		/// the flag is already false, so Commit's result stays.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			if (m_transactionOpen && DialogResult != DialogResult.OK)
			{
				m_transactionOpen = false;
				m_variable.Rollback();
			}
			base.OnClosed(e);
		}
	}
}
