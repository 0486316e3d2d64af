/*
 * Edits and evaluates a MIN function attached to a study variable. FFunctionMin is a modal dialog:
 * Load opens a transaction on the variable and shows its current source, and the variable button
 * lets the user pick a SIMPLE or NUMERIC source. OK replaces the variable's run with a new MIN
 * function and commits, while Cancel or closing rolls back. SDBFunctionMin stores the source name,
 * reports it as a dependency, and saves and loads it as XML. SDBFunctionMinSimple keeps one
 * minimum in the variable's first value and SDBFunctionMinSimpleDim keeps one per occurrence; both
 * start from int.MaxValue and use int.MinValue as the NA marker.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Study;
using Sytaria.Misc;

namespace Sytaria.Functions
{
	// FFunctionMin

	public class FFunctionMin : SDBListViewButtonEditorDlg
	{
		#region Constructors and destructor

		/// <summary>
		/// Expects v to be an SDBVariableDisplayWrapper whose data is an SDBVariable; any other
		/// object makes the cast throw InvalidCastException. The variable and its study are kept
		/// for all later handlers.
		/// </summary>
		public FFunctionMin(object v)
		{
			InitializeComponent();

			SDBVariableDisplayWrapper w = (SDBVariableDisplayWrapper)v; 
			m_variable = (SDBVariable)w.data;
			m_study = ((SDBVariable)w.data).study;
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the controls from the form's resources. Only buttonOk and buttonCancel carry
		/// fixed DialogResult values, and textBoxVar is read-only, so its text is set only by code.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionMin));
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
			// FFunctionMin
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
			this.Name = "FFunctionMin";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.FFunctionMin_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event management

		private void FFunctionMin_Load(object sender, System.EventArgs e)
		{
			// This transaction is closed by Commit in OK or Rollback in Cancel.
			m_variable.StartTransaction();

			// Requires run to already hold an SDBFunctionMin; when no source is set yet, the text
			// box keeps its resource text.
			if (((SDBFunctionMin)m_variable.run).Var != null)
				textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionMin)m_variable.run).Var, m_study);
		}

		/// <summary>
		/// Opens FChooseVariable limited to SIMPLE and NUMERIC variables, preselecting the current
		/// source, and writes the first selected item back into textBoxVar.
		/// </summary>
		private void buttonVariable_Click(object sender, System.EventArgs e)
		{
			FChooseVariable dialog;
			ArrayList choices = new ArrayList();
			choices.Add(Sytaria.Study.EVariableType.SIMPLE);
			choices.Add(Sytaria.Study.EVariableType.NUMERIC);
			
			string name = "";

			// The text box holds name plus title; the title is stripped before the lookup.
			if ("" != textBoxVar.Text)
				name = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);

			// The preselecting constructor is used only while the stripped name is still a key of
			// variablesHT; a removed source falls back to an open choice.
			if ("" != name && m_study.variablesHT.ContainsKey(name))
			{
				// With study levels, the other dimensions are offered too; the level rule is ALL.
				if (! m_variable.study.hasLevels)
					dialog = new FChooseVariable(m_variable, name, choices, (int) EDimensionConstraint.MULTIPLE, (int) ELevelConstraint.ALL);
				else
					dialog = new FChooseVariable(m_variable, name, choices, (int) (EDimensionConstraint.MULTIPLE | EDimensionConstraint.COMPATIBLE), (int) ELevelConstraint.ALL);
			}
			else
			{
				if (!m_variable.study.hasLevels)
					dialog = new FChooseVariable(m_variable, choices, (int) EDimensionConstraint.MULTIPLE, (int) ELevelConstraint.ALL);
				else
					dialog = new FChooseVariable(m_variable, choices, (int) (EDimensionConstraint.MULTIPLE | EDimensionConstraint.COMPATIBLE), (int) ELevelConstraint.ALL);
			}

			if (DialogResult.OK == dialog.ShowDialog())
			{
				// Only the first selected index is used; an OK with nothing selected changes
				// nothing.
				if (1 <= dialog.listViewVariables.SelectedIndices.Count)
				{
					// Without levels, the occurrence part is dropped from the text.
					if (! m_variable.study.hasLevels)
					{
						ListViewItem item;

						item = dialog.listViewVariables.Items[dialog.listViewVariables.SelectedIndices[0]];

						textBoxVar.Text = dialog.GetVariableNameAndTitleWithoutOccurence(item);

						m_modified = true;
					}
					else
					{
						ListViewItem item = dialog.listViewVariables.Items[dialog.listViewVariables.SelectedIndices[0]];

						name = SDBFunction.VarNameWithoutTitle(dialog.GetVariableNameAndTitle(item));

						SDBVariable selectedOne = m_variable.study.GetVariable(name);

						// Returning here leaves both the text and m_modified unchanged.
						if (m_variable.level < selectedOne.level && dialog.IsMoreThanOneDimension(item) && 1 == m_variable.dimension)
						{
							// Shown when the source sits at a higher-numbered level, has more than
							// one dimension, and the edited variable has exactly one; for example,
							// level 1 reading a two-dimension level-2 variable.
							SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
							return;
						}
					
						// A one-dimensional result keeps the occurrence in the stored text.
						// Otherwise the occurrence is dropped.
						if (1 == m_variable.dimension)
							textBoxVar.Text = dialog.GetVariableNameAndTitle(item);
						else
							textBoxVar.Text = dialog.GetVariableNameAndTitleWithoutOccurence(item);

						m_modified = true;
					}
				}
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// A fresh MIN function replaces whatever was there, so only Var is carried from the
			// dialog.
			m_variable.run = SDBFunction.newFunction(EFunctionType.MIN, m_variable);

			// Only the stripped name goes into Var, while the full text is still passed to
			// AddToVarsUsed below.
			if ("" != textBoxVar.Text)
				((SDBFunctionMin)m_variable.run).Var = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			else
			{
				// An empty choice is saved only after the user confirms; on Yes, the fresh
				// function gets no source name here.
				string message = FMain.message("Warning.NoVariableChoosen");
				string title = FMain.message("Warning.SaveAsIs");

				if (DialogResult.No == MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
				{
					// buttonOk has DialogResult.OK, so it must be reset to None to keep the dialog
					// open.
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			// Cleared first so only the current choice is listed as used.
			m_variable.VarsUsedHT.Clear();
			m_variable.AddToVarsUsed(textBoxVar.Text);

			// Closes the transaction opened in Load; DialogResult is OK at this point, so OnClosed
			// does not roll back.
			m_variable.Commit();

			Close();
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
			string title = FMain.message("Warning.CancelModifications");

			// Confirmation is asked only after a variable was picked in this session.
			if (m_modified && DialogResult.No == MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
			{
				// Keeps the dialog open with the transaction from Load still running.
				this.DialogResult = DialogResult.None;
				return;
			}

			m_variable.Rollback();

			Close();
		}
		#endregion

		#region Private variables

		private Button buttonCancel;
		private Button buttonOk;
		private Button buttonVariable;

		private System.Windows.Forms.ToolTip toolTipVar;
		private System.Windows.Forms.TextBox textBoxVar;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set only when a source is accepted in buttonVariable_Click; it decides whether Cancel
		/// asks for confirmation.
		/// </summary>
		private bool m_modified;
		/// <summary>
		/// The variable being edited; its transaction spans the dialog's lifetime.
		/// </summary>
		private Sytaria.Study.SDBVariable m_variable;
		private Sytaria.Study.SDBStudy m_study;
		#endregion
	}

	// SDBFunctionMin

	public class SDBFunctionMin : SDBFunction
	{
		#region Constructors
		/// <summary>
		/// The line is kept as given and exposed read-only; m_code is set by the subclasses.
		/// </summary>
		public SDBFunctionMin(Sytaria.Study.SDBVariable variable, string line): base(variable)
		{
			m_line = line;
			m_name = "Min";
			m_type = Sytaria.Functions.EFunctionType.MIN;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Adds the source variable to used, keyed by its name and skipping names already present,
		/// or passes the stripped name to AddNotFound when the study has no such variable.
		/// </summary>
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			string varname = SDBFunction.VarNameWithoutTitle(this.Var);
			SDBVariable param = m_variable.study.GetVariable(varname);

			if (null != param)
			{
				if (! used.Contains(param.name))
					used.Add(param.name, param);
			}
			else
			{
				AddNotFound(notFound, varname);
			}
		}

		/// <summary>
		/// Writes one empty element of the form function with type, code and var attributes; m_line
		/// and m_name are not stored.
		/// </summary>
		public override void ToXML(System.Xml.XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");

			// Type and code are written as their numeric values.
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("var", m_var);

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the var attribute written by ToXML; type and code come from the constructors.
		/// </summary>
		public override void Load(System.Xml.XmlNode xmlFunction)
		{
			// Only var is read back here.
			m_var = Sytaria.Utils.SDBXmlReader.GetString(xmlFunction, "var");
		}

		/// <summary>
		/// Returns, for example, Min(x) when m_var names a study variable x.
		/// </summary>
		public override string ToString()
		{
			SDBVariable selectedVariable = m_variable.study.GetVariable(m_var);
			// Shows the bare name when the variable cannot be found.
			return m_name + ((null != selectedVariable) ? "(" + selectedVariable.name + ")": "");
		}

		/// <summary>
		/// m_var is stripped of any title before the lookup, as in Parameters.
		/// </summary>
		protected override bool PrivateBuild()
		{
			SDBVariable selectedVariable = m_variable.study.GetVariable(VarNameWithoutTitle(m_var));

			if (null != selectedVariable)
			{
				// The result takes the level of its source variable; Build fails when the source
				// is missing.
				m_level = selectedVariable.level;
				return true;
			}
			return false;
		}

		public override void InitFrom(SDBFunction from)
		{
			// The cast comes first, so a wrong type throws before anything is copied.
			SDBFunctionMin fm = (SDBFunctionMin)from;

			base.InitFrom(from);

			m_var = fm.m_var;
		}
		#endregion

		#region Public properties

		public string line
		{
			get {return m_line;}
		}

		/// <summary>
		/// Holds the source name; the dialog stores it without title, and Parameters, PrivateBuild
		/// and _Run strip a title again before lookup.
		/// </summary>
		public string Var
		{
			set { m_var = value; }
			get { return m_var;  }
		}
		#endregion

		#region Protected members
		/// <summary>
		/// Stays null until Var, Load or InitFrom sets it.
		/// </summary>
		protected string m_var;
		protected string m_line = "";
		#endregion
	}

	// SDBFunctionMinSimple

	public class SDBFunctionMinSimple : SDBFunctionMin
	{
		#region Constructors
		/// <summary>
		/// Keeps a single minimum in the variable's first value.
		/// </summary>
		public SDBFunctionMinSimple(Sytaria.Study.SDBVariable variable, string line): base(variable, line)
		{
			m_code = Sytaria.Functions.EFunctionCode.SIMPLE;
		}
		#endregion

		#region Public methods
		public override void Reset()
		{
			// Seeding with int.MaxValue lets the first value always win the comparison. If nothing
			// is processed, the result stays int.MaxValue and is not NA.
			m_variable.currentValue[0] = int.MaxValue;
			m_variable.NA = false;
		}

		/// <summary>
		/// Takes the minimum over the source's processed occurrences, or folds one value of another
		/// level into the running minimum. NUMERIC doubles are truncated toward zero, so 2.9 counts
		/// as 2 and -2.9 as -2.
		/// </summary>
		protected override void _Run()
		{
			string varname = SDBFunction.VarNameWithoutTitle(this.Var);
			SDBVariable varUsed = m_variable.study.GetVariable(varname);

			int currentVal = int.MaxValue;

			// Without levels, the same-level branch always runs; with levels, a different level
			// folds in one value per call.
			if (m_variable.study.hasLevels && m_variable.level != varUsed.level)
			{
				//
				// Case of variables of another level
				//
				if (! m_variable.NA)
				{
					// The previous result is carried over between runs, so the minimum accumulates
					// across the other level's records until Reset.
					currentVal = (int)m_variable.currentValue[0];

					object varOrOcc = OccOrVar(varname, varUsed);

					if ("ArrayList" == varOrOcc.GetType().Name)
					{
						// When OccOrVar returns an ArrayList rather than a single value, the
						// result is forced to int.MinValue, which the final assignment turns into
						// NA.
						varOrOcc = int.MinValue;
					}
					else if ("Double" == varOrOcc.GetType().Name)
					{
						// A NUMERIC value is a double, truncated as in the same-level case.
						varOrOcc = (int)((double)varOrOcc);
					}

					// Example: a carried minimum of 4 and a value of 2 give 2, and a later value
					// of 6 leaves 2.
					if (currentVal.CompareTo((int)varOrOcc) > 0)
					{
						currentVal = (int)varOrOcc;
					}
				}
				else
				{
					// Once NA, the result stays int.MinValue on every later call until Reset
					// clears NA.
					currentVal = int.MinValue;
				}
			}
			else
			{
				//
				// Case of same level variable (mandatory case if no study factors)
				//
				for (int i = 0; i < varUsed.dimension; ++i)
				{
					// isToProcess(i) decides which indices count; skipped indices neither lower
					// the result nor make it NA.
					if (isToProcess(i))
					{
						Sytaria.Study.SDBOccurence occurence = (Sytaria.Study.SDBOccurence)varUsed.occurences[i];

						if (! occurence.NA)
						{
							int val;

							if (occurence.type == Sytaria.Study.EVariableType.NUMERIC)							
								val = (int)((double)occurence.currentValue[0]);
							else
								val = (int)(occurence.currentValue[0]);

							if (currentVal.CompareTo(val) > 0)
							{
								currentVal = val;
							}
						}
						else
						{
							// int.MinValue is the NA marker. Once it is set, no later value
							// compares lower, so one NA occurrence makes the whole result NA.
							currentVal = int.MinValue;
						}
					}
				}
			}

			m_variable.currentValue[0] = currentVal;
			// NA is derived only from the marker, so a genuine value of int.MinValue would also
			// read as NA.
			m_variable.NA = (int.MinValue == currentVal);
		}
		#endregion
	}

	// SDBFunctionMinSimpleDim

	public class SDBFunctionMinSimpleDim : SDBFunctionMin
	{
		#region Constructors
		/// <summary>
		/// Keeps one minimum per occurrence, filled from the matching occurrence of a higher-level
		/// source.
		/// </summary>
		public SDBFunctionMinSimpleDim(Sytaria.Study.SDBVariable variable, string line): base(variable, line)
		{
			m_code = Sytaria.Functions.EFunctionCode.SIMPLEDIM;
		}
		#endregion

		#region Public methods
		public override void Reset()
		{
			// Every occurrence restarts at int.MaxValue and non-NA; the variable's own NA flag is
			// left as it is.
			foreach(SDBOccurence occ in m_variable.occurences)
			{
				occ.currentValue[0] = int.MaxValue;
				occ.NA = false;
			}
		}

		/// <summary>
		/// Folds the source's occurrence at index into this variable's occurrence at the same
		/// index, once per call.
		/// </summary>
		protected override void _Run(int index)
		{
			SDBVariable varUsed = m_variable.study.GetVariable(VarNameWithoutTitle(this.Var));

			// Work is done only when the source variable sits at a higher-numbered level than this
			// one.
			if (!m_variable.study.hasLevels || m_variable.level >= varUsed.level)
			{
				return; // case of lower variable (must be computed before)
			}

			// The same index addresses both occurrence lists, so the source needs at least as many
			// occurrences as this variable.
			SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index]; 
			SDBOccurence varUsedOccurence = (SDBOccurence)varUsed.occurences[index];

			int currentVal;
			
			if (! occurence.NA)
			{
				currentVal = (int)occurence.currentValue[0];
			}
			else
			{
				// An occurrence already NA stays NA, since no value compares below int.MinValue.
				currentVal = int.MinValue;
			}

			int val;

			if (! varUsedOccurence.NA)
			{
				if (varUsedOccurence.type == Sytaria.Study.EVariableType.NUMERIC)							
					val = (int)((double)varUsedOccurence.currentValue[0]);
				else
					val = (int)(varUsedOccurence.currentValue[0]);
			}
			else
			{
				val = int.MinValue;
			}

			// A NA source value (int.MinValue) always wins here, making this occurrence NA.
			if (currentVal.CompareTo(val) > 0)
			{
				currentVal = val;
			}

			// Example: a stored 5 and a source value of 3 store 3 and leave NA false.
			occurence.currentValue[0] = currentVal;
			occurence.NA = (int.MinValue == currentVal);
		}
		#endregion
	}
}
