/*
 * Edits one rectification request in a modal dialog: global variables and iteration parameters on
 * the first tab, and a list of references with an editable target grid on the second. On load, the
 * selection lists are filled from the study's one-dimensional variables, the request's values are
 * copied into the controls, and a transaction is started on the request. OK runs UpdateRequest,
 * which writes the controls back and validates them, then commits; a Cancel result rolls back
 * while the form closes. Choosing a reference calls Reload, which rebuilds the grid from the label
 * lists of the reference's V1 and V2 variables. The nested editor classes and the template decide,
 * cell by cell, whether the grid shows a row label, an editable target, a row or column sum, or a
 * blank corner.
 */
using System;
using System.Resources;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Sytaria.Utils;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Rectification
{
	public class FNewRectificationRequest : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;


		private TextBox textBoxTitle;
		private TabControl tabControl;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private Label labelID;
		private Label labelBase;
		private ComboBox comboBoxID;
		private ComboBox comboBoxBase;
		private ComboBox comboBoxWeight;
		private GroupBox groupBoxGlobal;
		private GroupBox groupBoxParameters;
		private Label labelMaxLoops;
		private Label labelThreshold;
		private Label labelWeightIsNull;
		private NumericUpDown numericUpDownMaxLoops;
		private Button buttonOK;
		private Button buttonCancel;
		private Button buttonRun;
		private Button buttonAdd;
		private Button buttonDelete;
		private ComboBox comboBoxReferences;
		private SDBListViewTargets listViewTargets;
		private Label labelWeight;
		private NumericUpDown numericUpDownWeightsMax;
		private NumericUpDown numericUpDownWeightsMin;
		private NumericUpDown numericUpDownWeightIfLess;
		private NumericUpDown numericUpDownThreshold;
		private Label labelWeightsMax;
		private Label labelWeightsMin;
		private Label labelWeightsRange;
		private ComboBox comboBoxNullWeightIs;
		private Label labelNullWeightIs;
		private Label labelTitle;
		private Label labelReferences;
		private SDBRectificationRequest m_request;
		private ComboBox comboBoxInitialWeight;
		private Label labelInitialWeight;
		private Label labelQuantityToAdjust;
		private ComboBox comboBoxQuantityToAdjust;
		/// <summary>
		/// Set by buttonOK_Click; while false, the Closing handler cancels every close whose result
		/// is not Cancel.
		/// </summary>
		private bool m_canClose;
		private OpenFileDialog openFileDialogStudyPreview;
		private CheckBox checkBoxExtrapolate;
		private ComboBox comboBoxTarget;
		private Label labelTarget;
		private NumericUpDown numericUpDownExtrapolateTo;
		private CheckBox checkBoxKeepNAValues;

		/// <summary>
		/// Added as the first entry of the base, initial weight and quantity selection lists.
		/// </summary>
		private SDBVariable m_noVariable = new SDBVariable(null);
		/// <summary>
		/// Rebuilt on each Reload from the current column and row counts, and shared by every row
		/// wrapper in the grid.
		/// </summary>
		private SDBTargetItemTemplate m_template;
		public FNewRectificationRequest(SDBRectificationRequest request)
		{
			InitializeComponent ();

			m_request = request;
		}
		#region SDBVariant Section
		//-------------------------------------------------------------------------
		// Cell SDBvariant
		//-------------------------------------------------------------------------
		class SDBTargetItemWrapper : SDBListView.SDBListViewItemWrapper
		{
			public SDBTargetItemWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template) : base(listView, data, template)
			{
			}


			/// <summary>
			/// Grid column 0 holds the row labels, so column n maps to element n-1 of the line;
			/// column 0, or a wrapper without data, yields null.
			/// </summary>
			override public object GetValue(int index)
			{
				if ((index>0)&&(m_data!=null))
					return ((SDBRectificationReferenceLine)m_data)[index-1];
				else
					return null;
			}

			override public void SetValue(int index, object value)
			{
				if ((index>0)&&(m_data!=null)&&(value!=null))
				{
					SDBRectificationReferenceLine line = ((SDBRectificationReferenceLine)m_data);
					try
					{
						// Only string input is parsed; commas become dots so that "1,5" and "1.5"
						// both give 1.5 under SDBConfiguration.ci; a parse failure is swallowed
						// and leaves the cell unchanged.
						if(value is String)
							line[index-1] = double.Parse(((string)value).Replace(',', '.'), SDBConfiguration.ci);
					}
					catch{}
				}
			}
		}

		class SDBV1LabelEditor : SDBListView.SDBListViewHeader
		{
			public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				return ((SDBRectificationReferenceLine)data.data).reference.GetV1Label(line);
			}
		}

		class SDBTargetEditor : SDBListView.SDBListViewTextBoxDouble
		{
			public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				// column-1 skips the label column, as in SDBTargetItemWrapper.
				return ((SDBRectificationReferenceLine)data.data)[column-1].ToString();
			}

			public override void SetValue(int line, int column, SDBListView.SDBListViewItemWrapper data, object value)
			{
				SDBRectificationReferenceLine dataLine = ((SDBRectificationReferenceLine)data.data);
				try
				{
					if(value != null)
					{
						// Invalidate forces a repaint, so the total cells, which compute their
						// sums while drawing, show the new value at once.
						dataLine[column-1] = Convert.ToDouble(((string)value).Replace(",","."), SDBConfiguration.ci);
						data.listView.Invalidate();
					}
				}
				catch{}
			}
		}

		class SDBTargetVTotal : SDBListView.SDBListViewEditor
		{
			public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				SDBRectificationReference reference = ((SDBRectificationReferenceLine)data.data).reference;
				double value = 0;

				// The last V1 label is the Total row appended by Reload, so Count-1 rows are
				// summed; with labels A, B, Total, max is 2 and rows 0 and 1 of this column are
				// added. An appended NA row is part of the sum.
				int max = reference.V1Labels.Count-1;
				for(int i=0;i<max;i++)
					value += reference.GetValue(i,column-1);

				return value+"";
			}
		}
		
		class SDBTargetHTotal : SDBListView.SDBListViewEditor
		{
			public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				SDBRectificationReferenceLine dataLine = ((SDBRectificationReferenceLine)data.data);
				double value = 0;

				// Same rule across the line: the final Total column is excluded, and any NA column
				// is included.
				int max = dataLine.reference.V2Labels.Count-1;
				for(int i=0;i<max;i++)
					value += (double)dataLine[i];

				return value+"";
			}
		}
		
		class SDBTargetTotal : SDBListView.SDBListViewEditor
		{
			public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				return "";
			}

			public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				// The cell where the total row meets the total column has no value and is painted
				// solid dark.
				g.FillRectangle(SystemBrushes.ControlDark,itemRect);
			}
		}

		class SDBTargetItemTemplate : SDBListView.SDBListViewItemTemplate
		{
			private int m_nbCols;
			private int m_nbLines;

			/// <summary>
			/// nbCols counts the V2 columns including Total; nbLines counts the V1 rows including
			/// Total.
			/// </summary>
			public SDBTargetItemTemplate(int nbCols, int nbLines)
			{
				m_editors.Add(new SDBV1LabelEditor());
				m_editors.Add(new SDBTargetTotal());
				m_editors.Add(new SDBTargetVTotal());
				m_editors.Add(new SDBTargetHTotal());
				m_editors.Add(new SDBTargetEditor());

				m_nbCols		= nbCols;
				m_nbLines		= nbLines;
			}
			
			/// <summary>
			/// The order of the checks matters: the label column wins even on the total row, and
			/// the corner is tested before the row and column totals. With nbCols 3 and nbLines 3,
			/// cell (2,3) is the corner, (2,1) a column sum, (0,3) a row sum and (1,2) an editable
			/// target.
			/// </summary>
			public override SDBListView.SDBListViewEditor GetEditor(int line, int column)
			{
				if(column == 0)
					return (SDBListView.SDBListViewEditor)m_editors[0];
				
				if((line == (m_nbLines-1))&&(column == m_nbCols))
					return (SDBListView.SDBListViewEditor)m_editors[1];
			
				if(line == (m_nbLines-1))
					return (SDBListView.SDBListViewEditor)m_editors[2];

				if(column == m_nbCols)
					return (SDBListView.SDBListViewEditor)m_editors[3];

				return (SDBListView.SDBListViewEditor)m_editors[4];
			}
		}
		#endregion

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FNewRectificationRequest));
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBoxParameters = new System.Windows.Forms.GroupBox();
			this.checkBoxExtrapolate = new System.Windows.Forms.CheckBox();
			this.comboBoxTarget = new System.Windows.Forms.ComboBox();
			this.labelTarget = new System.Windows.Forms.Label();
			this.numericUpDownExtrapolateTo = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownWeightsMax = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownWeightsMin = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownWeightIfLess = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownThreshold = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownMaxLoops = new System.Windows.Forms.NumericUpDown();
			this.labelWeightsMax = new System.Windows.Forms.Label();
			this.labelWeightsMin = new System.Windows.Forms.Label();
			this.labelWeightsRange = new System.Windows.Forms.Label();
			this.comboBoxNullWeightIs = new System.Windows.Forms.ComboBox();
			this.labelNullWeightIs = new System.Windows.Forms.Label();
			this.labelWeightIsNull = new System.Windows.Forms.Label();
			this.labelThreshold = new System.Windows.Forms.Label();
			this.labelMaxLoops = new System.Windows.Forms.Label();
			this.groupBoxGlobal = new System.Windows.Forms.GroupBox();
			this.labelQuantityToAdjust = new System.Windows.Forms.Label();
			this.labelBase = new System.Windows.Forms.Label();
			this.comboBoxInitialWeight = new System.Windows.Forms.ComboBox();
			this.labelWeight = new System.Windows.Forms.Label();
			this.comboBoxWeight = new System.Windows.Forms.ComboBox();
			this.comboBoxBase = new System.Windows.Forms.ComboBox();
			this.labelID = new System.Windows.Forms.Label();
			this.comboBoxQuantityToAdjust = new System.Windows.Forms.ComboBox();
			this.comboBoxID = new System.Windows.Forms.ComboBox();
			this.labelInitialWeight = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.checkBoxKeepNAValues = new System.Windows.Forms.CheckBox();
			this.listViewTargets = new SDBListViewTargets();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.labelReferences = new System.Windows.Forms.Label();
			this.comboBoxReferences = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonRun = new System.Windows.Forms.Button();
			this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
			this.tabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBoxParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownExtrapolateTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightsMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightsMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightIfLess)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLoops)).BeginInit();
			this.groupBoxGlobal.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.AccessibleDescription = ((string)(resources.GetObject("textBoxTitle.AccessibleDescription")));
			this.textBoxTitle.AccessibleName = ((string)(resources.GetObject("textBoxTitle.AccessibleName")));
			this.textBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxTitle.Anchor")));
			this.textBoxTitle.AutoSize = ((bool)(resources.GetObject("textBoxTitle.AutoSize")));
			this.textBoxTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxTitle.BackgroundImage")));
			this.textBoxTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxTitle.Dock")));
			this.textBoxTitle.Enabled = ((bool)(resources.GetObject("textBoxTitle.Enabled")));
			this.textBoxTitle.Font = ((System.Drawing.Font)(resources.GetObject("textBoxTitle.Font")));
			this.textBoxTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxTitle.ImeMode")));
			this.textBoxTitle.Location = ((System.Drawing.Point)(resources.GetObject("textBoxTitle.Location")));
			this.textBoxTitle.MaxLength = ((int)(resources.GetObject("textBoxTitle.MaxLength")));
			this.textBoxTitle.Multiline = ((bool)(resources.GetObject("textBoxTitle.Multiline")));
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.PasswordChar = ((char)(resources.GetObject("textBoxTitle.PasswordChar")));
			this.textBoxTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxTitle.RightToLeft")));
			this.textBoxTitle.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxTitle.ScrollBars")));
			this.textBoxTitle.Size = ((System.Drawing.Size)(resources.GetObject("textBoxTitle.Size")));
			this.textBoxTitle.TabIndex = ((int)(resources.GetObject("textBoxTitle.TabIndex")));
			this.textBoxTitle.Text = resources.GetString("textBoxTitle.Text");
			this.textBoxTitle.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxTitle.TextAlign")));
			this.textBoxTitle.Visible = ((bool)(resources.GetObject("textBoxTitle.Visible")));
			this.textBoxTitle.WordWrap = ((bool)(resources.GetObject("textBoxTitle.WordWrap")));
			// 
			// labelTitle
			// 
			this.labelTitle.AccessibleDescription = ((string)(resources.GetObject("labelTitle.AccessibleDescription")));
			this.labelTitle.AccessibleName = ((string)(resources.GetObject("labelTitle.AccessibleName")));
			this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelTitle.Anchor")));
			this.labelTitle.AutoSize = ((bool)(resources.GetObject("labelTitle.AutoSize")));
			this.labelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelTitle.Dock")));
			this.labelTitle.Enabled = ((bool)(resources.GetObject("labelTitle.Enabled")));
			this.labelTitle.Font = ((System.Drawing.Font)(resources.GetObject("labelTitle.Font")));
			this.labelTitle.Image = ((System.Drawing.Image)(resources.GetObject("labelTitle.Image")));
			this.labelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.ImageAlign")));
			this.labelTitle.ImageIndex = ((int)(resources.GetObject("labelTitle.ImageIndex")));
			this.labelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelTitle.ImeMode")));
			this.labelTitle.Location = ((System.Drawing.Point)(resources.GetObject("labelTitle.Location")));
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelTitle.RightToLeft")));
			this.labelTitle.Size = ((System.Drawing.Size)(resources.GetObject("labelTitle.Size")));
			this.labelTitle.TabIndex = ((int)(resources.GetObject("labelTitle.TabIndex")));
			this.labelTitle.Text = resources.GetString("labelTitle.Text");
			this.labelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.TextAlign")));
			this.labelTitle.Visible = ((bool)(resources.GetObject("labelTitle.Visible")));
			// 
			// tabControl
			// 
			this.tabControl.AccessibleDescription = ((string)(resources.GetObject("tabControl.AccessibleDescription")));
			this.tabControl.AccessibleName = ((string)(resources.GetObject("tabControl.AccessibleName")));
			this.tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl.Alignment")));
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
			this.tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl.Appearance")));
			this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
			this.tabControl.Controls.Add(this.tabPage1);
			this.tabControl.Controls.Add(this.tabPage2);
			this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
			this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
			this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
			this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
			this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
			this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
			this.tabControl.Name = "tabControl";
			this.tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl.Padding")));
			this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
			this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
			this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
			this.tabControl.Text = resources.GetString("tabControl.Text");
			this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
			// 
			// tabPage1
			// 
			this.tabPage1.AccessibleDescription = ((string)(resources.GetObject("tabPage1.AccessibleDescription")));
			this.tabPage1.AccessibleName = ((string)(resources.GetObject("tabPage1.AccessibleName")));
			this.tabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPage1.Anchor")));
			this.tabPage1.AutoScroll = ((bool)(resources.GetObject("tabPage1.AutoScroll")));
			this.tabPage1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPage1.AutoScrollMargin")));
			this.tabPage1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPage1.AutoScrollMinSize")));
			this.tabPage1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage1.BackgroundImage")));
			this.tabPage1.Controls.Add(this.groupBoxParameters);
			this.tabPage1.Controls.Add(this.groupBoxGlobal);
			this.tabPage1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPage1.Dock")));
			this.tabPage1.Enabled = ((bool)(resources.GetObject("tabPage1.Enabled")));
			this.tabPage1.Font = ((System.Drawing.Font)(resources.GetObject("tabPage1.Font")));
			this.tabPage1.ImageIndex = ((int)(resources.GetObject("tabPage1.ImageIndex")));
			this.tabPage1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPage1.ImeMode")));
			this.tabPage1.Location = ((System.Drawing.Point)(resources.GetObject("tabPage1.Location")));
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPage1.RightToLeft")));
			this.tabPage1.Size = ((System.Drawing.Size)(resources.GetObject("tabPage1.Size")));
			this.tabPage1.TabIndex = ((int)(resources.GetObject("tabPage1.TabIndex")));
			this.tabPage1.Text = resources.GetString("tabPage1.Text");
			this.tabPage1.ToolTipText = resources.GetString("tabPage1.ToolTipText");
			this.tabPage1.Visible = ((bool)(resources.GetObject("tabPage1.Visible")));
			// 
			// groupBoxParameters
			// 
			this.groupBoxParameters.AccessibleDescription = ((string)(resources.GetObject("groupBoxParameters.AccessibleDescription")));
			this.groupBoxParameters.AccessibleName = ((string)(resources.GetObject("groupBoxParameters.AccessibleName")));
			this.groupBoxParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxParameters.Anchor")));
			this.groupBoxParameters.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxParameters.BackgroundImage")));
			this.groupBoxParameters.Controls.Add(this.checkBoxExtrapolate);
			this.groupBoxParameters.Controls.Add(this.comboBoxTarget);
			this.groupBoxParameters.Controls.Add(this.labelTarget);
			this.groupBoxParameters.Controls.Add(this.numericUpDownExtrapolateTo);
			this.groupBoxParameters.Controls.Add(this.numericUpDownWeightsMax);
			this.groupBoxParameters.Controls.Add(this.numericUpDownWeightsMin);
			this.groupBoxParameters.Controls.Add(this.numericUpDownWeightIfLess);
			this.groupBoxParameters.Controls.Add(this.numericUpDownThreshold);
			this.groupBoxParameters.Controls.Add(this.numericUpDownMaxLoops);
			this.groupBoxParameters.Controls.Add(this.labelWeightsMax);
			this.groupBoxParameters.Controls.Add(this.labelWeightsMin);
			this.groupBoxParameters.Controls.Add(this.labelWeightsRange);
			this.groupBoxParameters.Controls.Add(this.comboBoxNullWeightIs);
			this.groupBoxParameters.Controls.Add(this.labelNullWeightIs);
			this.groupBoxParameters.Controls.Add(this.labelWeightIsNull);
			this.groupBoxParameters.Controls.Add(this.labelThreshold);
			this.groupBoxParameters.Controls.Add(this.labelMaxLoops);
			this.groupBoxParameters.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxParameters.Dock")));
			this.groupBoxParameters.Enabled = ((bool)(resources.GetObject("groupBoxParameters.Enabled")));
			this.groupBoxParameters.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxParameters.Font")));
			this.groupBoxParameters.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxParameters.ImeMode")));
			this.groupBoxParameters.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxParameters.Location")));
			this.groupBoxParameters.Name = "groupBoxParameters";
			this.groupBoxParameters.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxParameters.RightToLeft")));
			this.groupBoxParameters.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxParameters.Size")));
			this.groupBoxParameters.TabIndex = ((int)(resources.GetObject("groupBoxParameters.TabIndex")));
			this.groupBoxParameters.TabStop = false;
			this.groupBoxParameters.Text = resources.GetString("groupBoxParameters.Text");
			this.groupBoxParameters.Visible = ((bool)(resources.GetObject("groupBoxParameters.Visible")));
			// 
			// checkBoxExtrapolate
			// 
			this.checkBoxExtrapolate.AccessibleDescription = ((string)(resources.GetObject("checkBoxExtrapolate.AccessibleDescription")));
			this.checkBoxExtrapolate.AccessibleName = ((string)(resources.GetObject("checkBoxExtrapolate.AccessibleName")));
			this.checkBoxExtrapolate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxExtrapolate.Anchor")));
			this.checkBoxExtrapolate.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxExtrapolate.Appearance")));
			this.checkBoxExtrapolate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxExtrapolate.BackgroundImage")));
			this.checkBoxExtrapolate.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxExtrapolate.CheckAlign")));
			this.checkBoxExtrapolate.Checked = true;
			this.checkBoxExtrapolate.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxExtrapolate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxExtrapolate.Dock")));
			this.checkBoxExtrapolate.Enabled = ((bool)(resources.GetObject("checkBoxExtrapolate.Enabled")));
			this.checkBoxExtrapolate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxExtrapolate.FlatStyle")));
			this.checkBoxExtrapolate.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxExtrapolate.Font")));
			this.checkBoxExtrapolate.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxExtrapolate.Image")));
			this.checkBoxExtrapolate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxExtrapolate.ImageAlign")));
			this.checkBoxExtrapolate.ImageIndex = ((int)(resources.GetObject("checkBoxExtrapolate.ImageIndex")));
			this.checkBoxExtrapolate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxExtrapolate.ImeMode")));
			this.checkBoxExtrapolate.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxExtrapolate.Location")));
			this.checkBoxExtrapolate.Name = "checkBoxExtrapolate";
			this.checkBoxExtrapolate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxExtrapolate.RightToLeft")));
			this.checkBoxExtrapolate.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxExtrapolate.Size")));
			this.checkBoxExtrapolate.TabIndex = ((int)(resources.GetObject("checkBoxExtrapolate.TabIndex")));
			this.checkBoxExtrapolate.Text = resources.GetString("checkBoxExtrapolate.Text");
			this.checkBoxExtrapolate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxExtrapolate.TextAlign")));
			this.checkBoxExtrapolate.Visible = ((bool)(resources.GetObject("checkBoxExtrapolate.Visible")));
			this.checkBoxExtrapolate.CheckedChanged += new System.EventHandler(this.checkBoxExtrapolate_CheckedChanged);
			// 
			// comboBoxTarget
			// 
			this.comboBoxTarget.AccessibleDescription = ((string)(resources.GetObject("comboBoxTarget.AccessibleDescription")));
			this.comboBoxTarget.AccessibleName = ((string)(resources.GetObject("comboBoxTarget.AccessibleName")));
			this.comboBoxTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxTarget.Anchor")));
			this.comboBoxTarget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxTarget.BackgroundImage")));
			this.comboBoxTarget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxTarget.Dock")));
			this.comboBoxTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTarget.Enabled = ((bool)(resources.GetObject("comboBoxTarget.Enabled")));
			this.comboBoxTarget.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxTarget.Font")));
			this.comboBoxTarget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxTarget.ImeMode")));
			this.comboBoxTarget.IntegralHeight = ((bool)(resources.GetObject("comboBoxTarget.IntegralHeight")));
			this.comboBoxTarget.ItemHeight = ((int)(resources.GetObject("comboBoxTarget.ItemHeight")));
			this.comboBoxTarget.Items.AddRange(new object[] {
															resources.GetString("comboBoxTarget.Items"),
															resources.GetString("comboBoxTarget.Items1")});
			this.comboBoxTarget.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxTarget.Location")));
			this.comboBoxTarget.MaxDropDownItems = ((int)(resources.GetObject("comboBoxTarget.MaxDropDownItems")));
			this.comboBoxTarget.MaxLength = ((int)(resources.GetObject("comboBoxTarget.MaxLength")));
			this.comboBoxTarget.Name = "comboBoxTarget";
			this.comboBoxTarget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxTarget.RightToLeft")));
			this.comboBoxTarget.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxTarget.Size")));
			this.comboBoxTarget.TabIndex = ((int)(resources.GetObject("comboBoxTarget.TabIndex")));
			this.comboBoxTarget.Text = resources.GetString("comboBoxTarget.Text");
			this.comboBoxTarget.Visible = ((bool)(resources.GetObject("comboBoxTarget.Visible")));
			// 
			// labelTarget
			// 
			this.labelTarget.AccessibleDescription = ((string)(resources.GetObject("labelTarget.AccessibleDescription")));
			this.labelTarget.AccessibleName = ((string)(resources.GetObject("labelTarget.AccessibleName")));
			this.labelTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelTarget.Anchor")));
			this.labelTarget.AutoSize = ((bool)(resources.GetObject("labelTarget.AutoSize")));
			this.labelTarget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelTarget.Dock")));
			this.labelTarget.Enabled = ((bool)(resources.GetObject("labelTarget.Enabled")));
			this.labelTarget.Font = ((System.Drawing.Font)(resources.GetObject("labelTarget.Font")));
			this.labelTarget.Image = ((System.Drawing.Image)(resources.GetObject("labelTarget.Image")));
			this.labelTarget.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTarget.ImageAlign")));
			this.labelTarget.ImageIndex = ((int)(resources.GetObject("labelTarget.ImageIndex")));
			this.labelTarget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelTarget.ImeMode")));
			this.labelTarget.Location = ((System.Drawing.Point)(resources.GetObject("labelTarget.Location")));
			this.labelTarget.Name = "labelTarget";
			this.labelTarget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelTarget.RightToLeft")));
			this.labelTarget.Size = ((System.Drawing.Size)(resources.GetObject("labelTarget.Size")));
			this.labelTarget.TabIndex = ((int)(resources.GetObject("labelTarget.TabIndex")));
			this.labelTarget.Text = resources.GetString("labelTarget.Text");
			this.labelTarget.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTarget.TextAlign")));
			this.labelTarget.Visible = ((bool)(resources.GetObject("labelTarget.Visible")));
			// 
			// numericUpDownExtrapolateTo
			// 
			this.numericUpDownExtrapolateTo.AccessibleDescription = ((string)(resources.GetObject("numericUpDownExtrapolateTo.AccessibleDescription")));
			this.numericUpDownExtrapolateTo.AccessibleName = ((string)(resources.GetObject("numericUpDownExtrapolateTo.AccessibleName")));
			this.numericUpDownExtrapolateTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownExtrapolateTo.Anchor")));
			this.numericUpDownExtrapolateTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownExtrapolateTo.Dock")));
			this.numericUpDownExtrapolateTo.Enabled = ((bool)(resources.GetObject("numericUpDownExtrapolateTo.Enabled")));
			this.numericUpDownExtrapolateTo.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownExtrapolateTo.Font")));
			this.numericUpDownExtrapolateTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownExtrapolateTo.ImeMode")));
			this.numericUpDownExtrapolateTo.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownExtrapolateTo.Location")));
			this.numericUpDownExtrapolateTo.Maximum = new System.Decimal(new int[] {
																					   99999999,
																					   0,
																					   0,
																					   0});
			this.numericUpDownExtrapolateTo.Name = "numericUpDownExtrapolateTo";
			this.numericUpDownExtrapolateTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownExtrapolateTo.RightToLeft")));
			this.numericUpDownExtrapolateTo.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownExtrapolateTo.Size")));
			this.numericUpDownExtrapolateTo.TabIndex = ((int)(resources.GetObject("numericUpDownExtrapolateTo.TabIndex")));
			this.numericUpDownExtrapolateTo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownExtrapolateTo.TextAlign")));
			this.numericUpDownExtrapolateTo.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownExtrapolateTo.ThousandsSeparator")));
			this.numericUpDownExtrapolateTo.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownExtrapolateTo.UpDownAlign")));
			this.numericUpDownExtrapolateTo.Visible = ((bool)(resources.GetObject("numericUpDownExtrapolateTo.Visible")));
			// 
			// numericUpDownWeightsMax
			// 
			this.numericUpDownWeightsMax.AccessibleDescription = ((string)(resources.GetObject("numericUpDownWeightsMax.AccessibleDescription")));
			this.numericUpDownWeightsMax.AccessibleName = ((string)(resources.GetObject("numericUpDownWeightsMax.AccessibleName")));
			this.numericUpDownWeightsMax.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownWeightsMax.Anchor")));
			this.numericUpDownWeightsMax.DecimalPlaces = 5;
			this.numericUpDownWeightsMax.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownWeightsMax.Dock")));
			this.numericUpDownWeightsMax.Enabled = ((bool)(resources.GetObject("numericUpDownWeightsMax.Enabled")));
			this.numericUpDownWeightsMax.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownWeightsMax.Font")));
			this.numericUpDownWeightsMax.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownWeightsMax.ImeMode")));
			this.numericUpDownWeightsMax.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownWeightsMax.Location")));
			this.numericUpDownWeightsMax.Maximum = new System.Decimal(new int[] {
																					99999999,
																					0,
																					0,
																					0});
			this.numericUpDownWeightsMax.Name = "numericUpDownWeightsMax";
			this.numericUpDownWeightsMax.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownWeightsMax.RightToLeft")));
			this.numericUpDownWeightsMax.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownWeightsMax.Size")));
			this.numericUpDownWeightsMax.TabIndex = ((int)(resources.GetObject("numericUpDownWeightsMax.TabIndex")));
			this.numericUpDownWeightsMax.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownWeightsMax.TextAlign")));
			this.numericUpDownWeightsMax.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownWeightsMax.ThousandsSeparator")));
			this.numericUpDownWeightsMax.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownWeightsMax.UpDownAlign")));
			this.numericUpDownWeightsMax.Value = new System.Decimal(new int[] {
																				  99999999,
																				  0,
																				  0,
																				  0});
			this.numericUpDownWeightsMax.Visible = ((bool)(resources.GetObject("numericUpDownWeightsMax.Visible")));
			// 
			// numericUpDownWeightsMin
			// 
			this.numericUpDownWeightsMin.AccessibleDescription = ((string)(resources.GetObject("numericUpDownWeightsMin.AccessibleDescription")));
			this.numericUpDownWeightsMin.AccessibleName = ((string)(resources.GetObject("numericUpDownWeightsMin.AccessibleName")));
			this.numericUpDownWeightsMin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownWeightsMin.Anchor")));
			this.numericUpDownWeightsMin.DecimalPlaces = 5;
			this.numericUpDownWeightsMin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownWeightsMin.Dock")));
			this.numericUpDownWeightsMin.Enabled = ((bool)(resources.GetObject("numericUpDownWeightsMin.Enabled")));
			this.numericUpDownWeightsMin.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownWeightsMin.Font")));
			this.numericUpDownWeightsMin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownWeightsMin.ImeMode")));
			this.numericUpDownWeightsMin.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownWeightsMin.Location")));
			this.numericUpDownWeightsMin.Maximum = new System.Decimal(new int[] {
																					1000,
																					0,
																					0,
																					0});
			this.numericUpDownWeightsMin.Name = "numericUpDownWeightsMin";
			this.numericUpDownWeightsMin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownWeightsMin.RightToLeft")));
			this.numericUpDownWeightsMin.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownWeightsMin.Size")));
			this.numericUpDownWeightsMin.TabIndex = ((int)(resources.GetObject("numericUpDownWeightsMin.TabIndex")));
			this.numericUpDownWeightsMin.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownWeightsMin.TextAlign")));
			this.numericUpDownWeightsMin.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownWeightsMin.ThousandsSeparator")));
			this.numericUpDownWeightsMin.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownWeightsMin.UpDownAlign")));
			this.numericUpDownWeightsMin.Visible = ((bool)(resources.GetObject("numericUpDownWeightsMin.Visible")));
			// 
			// numericUpDownWeightIfLess
			// 
			this.numericUpDownWeightIfLess.AccessibleDescription = ((string)(resources.GetObject("numericUpDownWeightIfLess.AccessibleDescription")));
			this.numericUpDownWeightIfLess.AccessibleName = ((string)(resources.GetObject("numericUpDownWeightIfLess.AccessibleName")));
			this.numericUpDownWeightIfLess.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownWeightIfLess.Anchor")));
			this.numericUpDownWeightIfLess.DecimalPlaces = 5;
			this.numericUpDownWeightIfLess.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownWeightIfLess.Dock")));
			this.numericUpDownWeightIfLess.Enabled = ((bool)(resources.GetObject("numericUpDownWeightIfLess.Enabled")));
			this.numericUpDownWeightIfLess.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownWeightIfLess.Font")));
			this.numericUpDownWeightIfLess.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownWeightIfLess.ImeMode")));
			this.numericUpDownWeightIfLess.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownWeightIfLess.Location")));
			this.numericUpDownWeightIfLess.Maximum = new System.Decimal(new int[] {
																					  1000,
																					  0,
																					  0,
																					  0});
			this.numericUpDownWeightIfLess.Name = "numericUpDownWeightIfLess";
			this.numericUpDownWeightIfLess.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownWeightIfLess.RightToLeft")));
			this.numericUpDownWeightIfLess.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownWeightIfLess.Size")));
			this.numericUpDownWeightIfLess.TabIndex = ((int)(resources.GetObject("numericUpDownWeightIfLess.TabIndex")));
			this.numericUpDownWeightIfLess.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownWeightIfLess.TextAlign")));
			this.numericUpDownWeightIfLess.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownWeightIfLess.ThousandsSeparator")));
			this.numericUpDownWeightIfLess.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownWeightIfLess.UpDownAlign")));
			this.numericUpDownWeightIfLess.Value = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					65536});
			this.numericUpDownWeightIfLess.Visible = ((bool)(resources.GetObject("numericUpDownWeightIfLess.Visible")));
			// 
			// numericUpDownThreshold
			// 
			this.numericUpDownThreshold.AccessibleDescription = ((string)(resources.GetObject("numericUpDownThreshold.AccessibleDescription")));
			this.numericUpDownThreshold.AccessibleName = ((string)(resources.GetObject("numericUpDownThreshold.AccessibleName")));
			this.numericUpDownThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownThreshold.Anchor")));
			this.numericUpDownThreshold.DecimalPlaces = 5;
			this.numericUpDownThreshold.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownThreshold.Dock")));
			this.numericUpDownThreshold.Enabled = ((bool)(resources.GetObject("numericUpDownThreshold.Enabled")));
			this.numericUpDownThreshold.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownThreshold.Font")));
			this.numericUpDownThreshold.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownThreshold.ImeMode")));
			this.numericUpDownThreshold.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownThreshold.Location")));
			this.numericUpDownThreshold.Maximum = new System.Decimal(new int[] {
																				   1000,
																				   0,
																				   0,
																				   0});
			this.numericUpDownThreshold.Name = "numericUpDownThreshold";
			this.numericUpDownThreshold.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownThreshold.RightToLeft")));
			this.numericUpDownThreshold.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownThreshold.Size")));
			this.numericUpDownThreshold.TabIndex = ((int)(resources.GetObject("numericUpDownThreshold.TabIndex")));
			this.numericUpDownThreshold.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownThreshold.TextAlign")));
			this.numericUpDownThreshold.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownThreshold.ThousandsSeparator")));
			this.numericUpDownThreshold.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownThreshold.UpDownAlign")));
			this.numericUpDownThreshold.Value = new System.Decimal(new int[] {
																				 1,
																				 0,
																				 0,
																				 131072});
			this.numericUpDownThreshold.Visible = ((bool)(resources.GetObject("numericUpDownThreshold.Visible")));
			// 
			// numericUpDownMaxLoops
			// 
			this.numericUpDownMaxLoops.AccessibleDescription = ((string)(resources.GetObject("numericUpDownMaxLoops.AccessibleDescription")));
			this.numericUpDownMaxLoops.AccessibleName = ((string)(resources.GetObject("numericUpDownMaxLoops.AccessibleName")));
			this.numericUpDownMaxLoops.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownMaxLoops.Anchor")));
			this.numericUpDownMaxLoops.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownMaxLoops.Dock")));
			this.numericUpDownMaxLoops.Enabled = ((bool)(resources.GetObject("numericUpDownMaxLoops.Enabled")));
			this.numericUpDownMaxLoops.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownMaxLoops.Font")));
			this.numericUpDownMaxLoops.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownMaxLoops.ImeMode")));
			this.numericUpDownMaxLoops.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownMaxLoops.Location")));
			this.numericUpDownMaxLoops.Maximum = new System.Decimal(new int[] {
																				  1000,
																				  0,
																				  0,
																				  0});
			this.numericUpDownMaxLoops.Name = "numericUpDownMaxLoops";
			this.numericUpDownMaxLoops.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownMaxLoops.RightToLeft")));
			this.numericUpDownMaxLoops.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownMaxLoops.Size")));
			this.numericUpDownMaxLoops.TabIndex = ((int)(resources.GetObject("numericUpDownMaxLoops.TabIndex")));
			this.numericUpDownMaxLoops.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownMaxLoops.TextAlign")));
			this.numericUpDownMaxLoops.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownMaxLoops.ThousandsSeparator")));
			this.numericUpDownMaxLoops.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownMaxLoops.UpDownAlign")));
			this.numericUpDownMaxLoops.Value = new System.Decimal(new int[] {
																				300,
																				0,
																				0,
																				0});
			this.numericUpDownMaxLoops.Visible = ((bool)(resources.GetObject("numericUpDownMaxLoops.Visible")));
			// 
			// labelWeightsMax
			// 
			this.labelWeightsMax.AccessibleDescription = ((string)(resources.GetObject("labelWeightsMax.AccessibleDescription")));
			this.labelWeightsMax.AccessibleName = ((string)(resources.GetObject("labelWeightsMax.AccessibleName")));
			this.labelWeightsMax.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWeightsMax.Anchor")));
			this.labelWeightsMax.AutoSize = ((bool)(resources.GetObject("labelWeightsMax.AutoSize")));
			this.labelWeightsMax.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWeightsMax.Dock")));
			this.labelWeightsMax.Enabled = ((bool)(resources.GetObject("labelWeightsMax.Enabled")));
			this.labelWeightsMax.Font = ((System.Drawing.Font)(resources.GetObject("labelWeightsMax.Font")));
			this.labelWeightsMax.Image = ((System.Drawing.Image)(resources.GetObject("labelWeightsMax.Image")));
			this.labelWeightsMax.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightsMax.ImageAlign")));
			this.labelWeightsMax.ImageIndex = ((int)(resources.GetObject("labelWeightsMax.ImageIndex")));
			this.labelWeightsMax.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWeightsMax.ImeMode")));
			this.labelWeightsMax.Location = ((System.Drawing.Point)(resources.GetObject("labelWeightsMax.Location")));
			this.labelWeightsMax.Name = "labelWeightsMax";
			this.labelWeightsMax.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWeightsMax.RightToLeft")));
			this.labelWeightsMax.Size = ((System.Drawing.Size)(resources.GetObject("labelWeightsMax.Size")));
			this.labelWeightsMax.TabIndex = ((int)(resources.GetObject("labelWeightsMax.TabIndex")));
			this.labelWeightsMax.Text = resources.GetString("labelWeightsMax.Text");
			this.labelWeightsMax.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightsMax.TextAlign")));
			this.labelWeightsMax.Visible = ((bool)(resources.GetObject("labelWeightsMax.Visible")));
			// 
			// labelWeightsMin
			// 
			this.labelWeightsMin.AccessibleDescription = ((string)(resources.GetObject("labelWeightsMin.AccessibleDescription")));
			this.labelWeightsMin.AccessibleName = ((string)(resources.GetObject("labelWeightsMin.AccessibleName")));
			this.labelWeightsMin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWeightsMin.Anchor")));
			this.labelWeightsMin.AutoSize = ((bool)(resources.GetObject("labelWeightsMin.AutoSize")));
			this.labelWeightsMin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWeightsMin.Dock")));
			this.labelWeightsMin.Enabled = ((bool)(resources.GetObject("labelWeightsMin.Enabled")));
			this.labelWeightsMin.Font = ((System.Drawing.Font)(resources.GetObject("labelWeightsMin.Font")));
			this.labelWeightsMin.Image = ((System.Drawing.Image)(resources.GetObject("labelWeightsMin.Image")));
			this.labelWeightsMin.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightsMin.ImageAlign")));
			this.labelWeightsMin.ImageIndex = ((int)(resources.GetObject("labelWeightsMin.ImageIndex")));
			this.labelWeightsMin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWeightsMin.ImeMode")));
			this.labelWeightsMin.Location = ((System.Drawing.Point)(resources.GetObject("labelWeightsMin.Location")));
			this.labelWeightsMin.Name = "labelWeightsMin";
			this.labelWeightsMin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWeightsMin.RightToLeft")));
			this.labelWeightsMin.Size = ((System.Drawing.Size)(resources.GetObject("labelWeightsMin.Size")));
			this.labelWeightsMin.TabIndex = ((int)(resources.GetObject("labelWeightsMin.TabIndex")));
			this.labelWeightsMin.Text = resources.GetString("labelWeightsMin.Text");
			this.labelWeightsMin.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightsMin.TextAlign")));
			this.labelWeightsMin.Visible = ((bool)(resources.GetObject("labelWeightsMin.Visible")));
			// 
			// labelWeightsRange
			// 
			this.labelWeightsRange.AccessibleDescription = ((string)(resources.GetObject("labelWeightsRange.AccessibleDescription")));
			this.labelWeightsRange.AccessibleName = ((string)(resources.GetObject("labelWeightsRange.AccessibleName")));
			this.labelWeightsRange.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWeightsRange.Anchor")));
			this.labelWeightsRange.AutoSize = ((bool)(resources.GetObject("labelWeightsRange.AutoSize")));
			this.labelWeightsRange.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWeightsRange.Dock")));
			this.labelWeightsRange.Enabled = ((bool)(resources.GetObject("labelWeightsRange.Enabled")));
			this.labelWeightsRange.Font = ((System.Drawing.Font)(resources.GetObject("labelWeightsRange.Font")));
			this.labelWeightsRange.Image = ((System.Drawing.Image)(resources.GetObject("labelWeightsRange.Image")));
			this.labelWeightsRange.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightsRange.ImageAlign")));
			this.labelWeightsRange.ImageIndex = ((int)(resources.GetObject("labelWeightsRange.ImageIndex")));
			this.labelWeightsRange.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWeightsRange.ImeMode")));
			this.labelWeightsRange.Location = ((System.Drawing.Point)(resources.GetObject("labelWeightsRange.Location")));
			this.labelWeightsRange.Name = "labelWeightsRange";
			this.labelWeightsRange.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWeightsRange.RightToLeft")));
			this.labelWeightsRange.Size = ((System.Drawing.Size)(resources.GetObject("labelWeightsRange.Size")));
			this.labelWeightsRange.TabIndex = ((int)(resources.GetObject("labelWeightsRange.TabIndex")));
			this.labelWeightsRange.Text = resources.GetString("labelWeightsRange.Text");
			this.labelWeightsRange.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightsRange.TextAlign")));
			this.labelWeightsRange.Visible = ((bool)(resources.GetObject("labelWeightsRange.Visible")));
			// 
			// comboBoxNullWeightIs
			// 
			this.comboBoxNullWeightIs.AccessibleDescription = ((string)(resources.GetObject("comboBoxNullWeightIs.AccessibleDescription")));
			this.comboBoxNullWeightIs.AccessibleName = ((string)(resources.GetObject("comboBoxNullWeightIs.AccessibleName")));
			this.comboBoxNullWeightIs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxNullWeightIs.Anchor")));
			this.comboBoxNullWeightIs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxNullWeightIs.BackgroundImage")));
			this.comboBoxNullWeightIs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxNullWeightIs.Dock")));
			this.comboBoxNullWeightIs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNullWeightIs.Enabled = ((bool)(resources.GetObject("comboBoxNullWeightIs.Enabled")));
			this.comboBoxNullWeightIs.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxNullWeightIs.Font")));
			this.comboBoxNullWeightIs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxNullWeightIs.ImeMode")));
			this.comboBoxNullWeightIs.IntegralHeight = ((bool)(resources.GetObject("comboBoxNullWeightIs.IntegralHeight")));
			this.comboBoxNullWeightIs.ItemHeight = ((int)(resources.GetObject("comboBoxNullWeightIs.ItemHeight")));
			this.comboBoxNullWeightIs.Items.AddRange(new object[] {
																	  resources.GetString("comboBoxNullWeightIs.Items"),
																	  resources.GetString("comboBoxNullWeightIs.Items1")});
			this.comboBoxNullWeightIs.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxNullWeightIs.Location")));
			this.comboBoxNullWeightIs.MaxDropDownItems = ((int)(resources.GetObject("comboBoxNullWeightIs.MaxDropDownItems")));
			this.comboBoxNullWeightIs.MaxLength = ((int)(resources.GetObject("comboBoxNullWeightIs.MaxLength")));
			this.comboBoxNullWeightIs.Name = "comboBoxNullWeightIs";
			this.comboBoxNullWeightIs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxNullWeightIs.RightToLeft")));
			this.comboBoxNullWeightIs.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxNullWeightIs.Size")));
			this.comboBoxNullWeightIs.TabIndex = ((int)(resources.GetObject("comboBoxNullWeightIs.TabIndex")));
			this.comboBoxNullWeightIs.Text = resources.GetString("comboBoxNullWeightIs.Text");
			this.comboBoxNullWeightIs.Visible = ((bool)(resources.GetObject("comboBoxNullWeightIs.Visible")));
			// 
			// labelNullWeightIs
			// 
			this.labelNullWeightIs.AccessibleDescription = ((string)(resources.GetObject("labelNullWeightIs.AccessibleDescription")));
			this.labelNullWeightIs.AccessibleName = ((string)(resources.GetObject("labelNullWeightIs.AccessibleName")));
			this.labelNullWeightIs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNullWeightIs.Anchor")));
			this.labelNullWeightIs.AutoSize = ((bool)(resources.GetObject("labelNullWeightIs.AutoSize")));
			this.labelNullWeightIs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNullWeightIs.Dock")));
			this.labelNullWeightIs.Enabled = ((bool)(resources.GetObject("labelNullWeightIs.Enabled")));
			this.labelNullWeightIs.Font = ((System.Drawing.Font)(resources.GetObject("labelNullWeightIs.Font")));
			this.labelNullWeightIs.Image = ((System.Drawing.Image)(resources.GetObject("labelNullWeightIs.Image")));
			this.labelNullWeightIs.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNullWeightIs.ImageAlign")));
			this.labelNullWeightIs.ImageIndex = ((int)(resources.GetObject("labelNullWeightIs.ImageIndex")));
			this.labelNullWeightIs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNullWeightIs.ImeMode")));
			this.labelNullWeightIs.Location = ((System.Drawing.Point)(resources.GetObject("labelNullWeightIs.Location")));
			this.labelNullWeightIs.Name = "labelNullWeightIs";
			this.labelNullWeightIs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNullWeightIs.RightToLeft")));
			this.labelNullWeightIs.Size = ((System.Drawing.Size)(resources.GetObject("labelNullWeightIs.Size")));
			this.labelNullWeightIs.TabIndex = ((int)(resources.GetObject("labelNullWeightIs.TabIndex")));
			this.labelNullWeightIs.Text = resources.GetString("labelNullWeightIs.Text");
			this.labelNullWeightIs.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNullWeightIs.TextAlign")));
			this.labelNullWeightIs.Visible = ((bool)(resources.GetObject("labelNullWeightIs.Visible")));
			// 
			// labelWeightIsNull
			// 
			this.labelWeightIsNull.AccessibleDescription = ((string)(resources.GetObject("labelWeightIsNull.AccessibleDescription")));
			this.labelWeightIsNull.AccessibleName = ((string)(resources.GetObject("labelWeightIsNull.AccessibleName")));
			this.labelWeightIsNull.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWeightIsNull.Anchor")));
			this.labelWeightIsNull.AutoSize = ((bool)(resources.GetObject("labelWeightIsNull.AutoSize")));
			this.labelWeightIsNull.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWeightIsNull.Dock")));
			this.labelWeightIsNull.Enabled = ((bool)(resources.GetObject("labelWeightIsNull.Enabled")));
			this.labelWeightIsNull.Font = ((System.Drawing.Font)(resources.GetObject("labelWeightIsNull.Font")));
			this.labelWeightIsNull.Image = ((System.Drawing.Image)(resources.GetObject("labelWeightIsNull.Image")));
			this.labelWeightIsNull.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightIsNull.ImageAlign")));
			this.labelWeightIsNull.ImageIndex = ((int)(resources.GetObject("labelWeightIsNull.ImageIndex")));
			this.labelWeightIsNull.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWeightIsNull.ImeMode")));
			this.labelWeightIsNull.Location = ((System.Drawing.Point)(resources.GetObject("labelWeightIsNull.Location")));
			this.labelWeightIsNull.Name = "labelWeightIsNull";
			this.labelWeightIsNull.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWeightIsNull.RightToLeft")));
			this.labelWeightIsNull.Size = ((System.Drawing.Size)(resources.GetObject("labelWeightIsNull.Size")));
			this.labelWeightIsNull.TabIndex = ((int)(resources.GetObject("labelWeightIsNull.TabIndex")));
			this.labelWeightIsNull.Text = resources.GetString("labelWeightIsNull.Text");
			this.labelWeightIsNull.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeightIsNull.TextAlign")));
			this.labelWeightIsNull.Visible = ((bool)(resources.GetObject("labelWeightIsNull.Visible")));
			// 
			// labelThreshold
			// 
			this.labelThreshold.AccessibleDescription = ((string)(resources.GetObject("labelThreshold.AccessibleDescription")));
			this.labelThreshold.AccessibleName = ((string)(resources.GetObject("labelThreshold.AccessibleName")));
			this.labelThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelThreshold.Anchor")));
			this.labelThreshold.AutoSize = ((bool)(resources.GetObject("labelThreshold.AutoSize")));
			this.labelThreshold.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelThreshold.Dock")));
			this.labelThreshold.Enabled = ((bool)(resources.GetObject("labelThreshold.Enabled")));
			this.labelThreshold.Font = ((System.Drawing.Font)(resources.GetObject("labelThreshold.Font")));
			this.labelThreshold.Image = ((System.Drawing.Image)(resources.GetObject("labelThreshold.Image")));
			this.labelThreshold.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelThreshold.ImageAlign")));
			this.labelThreshold.ImageIndex = ((int)(resources.GetObject("labelThreshold.ImageIndex")));
			this.labelThreshold.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelThreshold.ImeMode")));
			this.labelThreshold.Location = ((System.Drawing.Point)(resources.GetObject("labelThreshold.Location")));
			this.labelThreshold.Name = "labelThreshold";
			this.labelThreshold.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelThreshold.RightToLeft")));
			this.labelThreshold.Size = ((System.Drawing.Size)(resources.GetObject("labelThreshold.Size")));
			this.labelThreshold.TabIndex = ((int)(resources.GetObject("labelThreshold.TabIndex")));
			this.labelThreshold.Text = resources.GetString("labelThreshold.Text");
			this.labelThreshold.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelThreshold.TextAlign")));
			this.labelThreshold.Visible = ((bool)(resources.GetObject("labelThreshold.Visible")));
			// 
			// labelMaxLoops
			// 
			this.labelMaxLoops.AccessibleDescription = ((string)(resources.GetObject("labelMaxLoops.AccessibleDescription")));
			this.labelMaxLoops.AccessibleName = ((string)(resources.GetObject("labelMaxLoops.AccessibleName")));
			this.labelMaxLoops.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelMaxLoops.Anchor")));
			this.labelMaxLoops.AutoSize = ((bool)(resources.GetObject("labelMaxLoops.AutoSize")));
			this.labelMaxLoops.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelMaxLoops.Dock")));
			this.labelMaxLoops.Enabled = ((bool)(resources.GetObject("labelMaxLoops.Enabled")));
			this.labelMaxLoops.Font = ((System.Drawing.Font)(resources.GetObject("labelMaxLoops.Font")));
			this.labelMaxLoops.Image = ((System.Drawing.Image)(resources.GetObject("labelMaxLoops.Image")));
			this.labelMaxLoops.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMaxLoops.ImageAlign")));
			this.labelMaxLoops.ImageIndex = ((int)(resources.GetObject("labelMaxLoops.ImageIndex")));
			this.labelMaxLoops.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelMaxLoops.ImeMode")));
			this.labelMaxLoops.Location = ((System.Drawing.Point)(resources.GetObject("labelMaxLoops.Location")));
			this.labelMaxLoops.Name = "labelMaxLoops";
			this.labelMaxLoops.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelMaxLoops.RightToLeft")));
			this.labelMaxLoops.Size = ((System.Drawing.Size)(resources.GetObject("labelMaxLoops.Size")));
			this.labelMaxLoops.TabIndex = ((int)(resources.GetObject("labelMaxLoops.TabIndex")));
			this.labelMaxLoops.Text = resources.GetString("labelMaxLoops.Text");
			this.labelMaxLoops.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMaxLoops.TextAlign")));
			this.labelMaxLoops.Visible = ((bool)(resources.GetObject("labelMaxLoops.Visible")));
			// 
			// groupBoxGlobal
			// 
			this.groupBoxGlobal.AccessibleDescription = ((string)(resources.GetObject("groupBoxGlobal.AccessibleDescription")));
			this.groupBoxGlobal.AccessibleName = ((string)(resources.GetObject("groupBoxGlobal.AccessibleName")));
			this.groupBoxGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxGlobal.Anchor")));
			this.groupBoxGlobal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxGlobal.BackgroundImage")));
			this.groupBoxGlobal.Controls.Add(this.labelQuantityToAdjust);
			this.groupBoxGlobal.Controls.Add(this.labelBase);
			this.groupBoxGlobal.Controls.Add(this.comboBoxInitialWeight);
			this.groupBoxGlobal.Controls.Add(this.labelWeight);
			this.groupBoxGlobal.Controls.Add(this.comboBoxWeight);
			this.groupBoxGlobal.Controls.Add(this.comboBoxBase);
			this.groupBoxGlobal.Controls.Add(this.labelID);
			this.groupBoxGlobal.Controls.Add(this.comboBoxQuantityToAdjust);
			this.groupBoxGlobal.Controls.Add(this.comboBoxID);
			this.groupBoxGlobal.Controls.Add(this.labelInitialWeight);
			this.groupBoxGlobal.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxGlobal.Dock")));
			this.groupBoxGlobal.Enabled = ((bool)(resources.GetObject("groupBoxGlobal.Enabled")));
			this.groupBoxGlobal.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxGlobal.Font")));
			this.groupBoxGlobal.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxGlobal.ImeMode")));
			this.groupBoxGlobal.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxGlobal.Location")));
			this.groupBoxGlobal.Name = "groupBoxGlobal";
			this.groupBoxGlobal.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxGlobal.RightToLeft")));
			this.groupBoxGlobal.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxGlobal.Size")));
			this.groupBoxGlobal.TabIndex = ((int)(resources.GetObject("groupBoxGlobal.TabIndex")));
			this.groupBoxGlobal.TabStop = false;
			this.groupBoxGlobal.Text = resources.GetString("groupBoxGlobal.Text");
			this.groupBoxGlobal.Visible = ((bool)(resources.GetObject("groupBoxGlobal.Visible")));
			// 
			// labelQuantityToAdjust
			// 
			this.labelQuantityToAdjust.AccessibleDescription = ((string)(resources.GetObject("labelQuantityToAdjust.AccessibleDescription")));
			this.labelQuantityToAdjust.AccessibleName = ((string)(resources.GetObject("labelQuantityToAdjust.AccessibleName")));
			this.labelQuantityToAdjust.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelQuantityToAdjust.Anchor")));
			this.labelQuantityToAdjust.AutoSize = ((bool)(resources.GetObject("labelQuantityToAdjust.AutoSize")));
			this.labelQuantityToAdjust.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelQuantityToAdjust.Dock")));
			this.labelQuantityToAdjust.Enabled = ((bool)(resources.GetObject("labelQuantityToAdjust.Enabled")));
			this.labelQuantityToAdjust.Font = ((System.Drawing.Font)(resources.GetObject("labelQuantityToAdjust.Font")));
			this.labelQuantityToAdjust.Image = ((System.Drawing.Image)(resources.GetObject("labelQuantityToAdjust.Image")));
			this.labelQuantityToAdjust.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQuantityToAdjust.ImageAlign")));
			this.labelQuantityToAdjust.ImageIndex = ((int)(resources.GetObject("labelQuantityToAdjust.ImageIndex")));
			this.labelQuantityToAdjust.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelQuantityToAdjust.ImeMode")));
			this.labelQuantityToAdjust.Location = ((System.Drawing.Point)(resources.GetObject("labelQuantityToAdjust.Location")));
			this.labelQuantityToAdjust.Name = "labelQuantityToAdjust";
			this.labelQuantityToAdjust.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelQuantityToAdjust.RightToLeft")));
			this.labelQuantityToAdjust.Size = ((System.Drawing.Size)(resources.GetObject("labelQuantityToAdjust.Size")));
			this.labelQuantityToAdjust.TabIndex = ((int)(resources.GetObject("labelQuantityToAdjust.TabIndex")));
			this.labelQuantityToAdjust.Text = resources.GetString("labelQuantityToAdjust.Text");
			this.labelQuantityToAdjust.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQuantityToAdjust.TextAlign")));
			this.labelQuantityToAdjust.Visible = ((bool)(resources.GetObject("labelQuantityToAdjust.Visible")));
			// 
			// labelBase
			// 
			this.labelBase.AccessibleDescription = ((string)(resources.GetObject("labelBase.AccessibleDescription")));
			this.labelBase.AccessibleName = ((string)(resources.GetObject("labelBase.AccessibleName")));
			this.labelBase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelBase.Anchor")));
			this.labelBase.AutoSize = ((bool)(resources.GetObject("labelBase.AutoSize")));
			this.labelBase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelBase.Dock")));
			this.labelBase.Enabled = ((bool)(resources.GetObject("labelBase.Enabled")));
			this.labelBase.Font = ((System.Drawing.Font)(resources.GetObject("labelBase.Font")));
			this.labelBase.Image = ((System.Drawing.Image)(resources.GetObject("labelBase.Image")));
			this.labelBase.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelBase.ImageAlign")));
			this.labelBase.ImageIndex = ((int)(resources.GetObject("labelBase.ImageIndex")));
			this.labelBase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelBase.ImeMode")));
			this.labelBase.Location = ((System.Drawing.Point)(resources.GetObject("labelBase.Location")));
			this.labelBase.Name = "labelBase";
			this.labelBase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelBase.RightToLeft")));
			this.labelBase.Size = ((System.Drawing.Size)(resources.GetObject("labelBase.Size")));
			this.labelBase.TabIndex = ((int)(resources.GetObject("labelBase.TabIndex")));
			this.labelBase.Text = resources.GetString("labelBase.Text");
			this.labelBase.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelBase.TextAlign")));
			this.labelBase.Visible = ((bool)(resources.GetObject("labelBase.Visible")));
			// 
			// comboBoxInitialWeight
			// 
			this.comboBoxInitialWeight.AccessibleDescription = ((string)(resources.GetObject("comboBoxInitialWeight.AccessibleDescription")));
			this.comboBoxInitialWeight.AccessibleName = ((string)(resources.GetObject("comboBoxInitialWeight.AccessibleName")));
			this.comboBoxInitialWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxInitialWeight.Anchor")));
			this.comboBoxInitialWeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxInitialWeight.BackgroundImage")));
			this.comboBoxInitialWeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxInitialWeight.Dock")));
			this.comboBoxInitialWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxInitialWeight.Enabled = ((bool)(resources.GetObject("comboBoxInitialWeight.Enabled")));
			this.comboBoxInitialWeight.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxInitialWeight.Font")));
			this.comboBoxInitialWeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxInitialWeight.ImeMode")));
			this.comboBoxInitialWeight.IntegralHeight = ((bool)(resources.GetObject("comboBoxInitialWeight.IntegralHeight")));
			this.comboBoxInitialWeight.ItemHeight = ((int)(resources.GetObject("comboBoxInitialWeight.ItemHeight")));
			this.comboBoxInitialWeight.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxInitialWeight.Location")));
			this.comboBoxInitialWeight.MaxDropDownItems = ((int)(resources.GetObject("comboBoxInitialWeight.MaxDropDownItems")));
			this.comboBoxInitialWeight.MaxLength = ((int)(resources.GetObject("comboBoxInitialWeight.MaxLength")));
			this.comboBoxInitialWeight.Name = "comboBoxInitialWeight";
			this.comboBoxInitialWeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxInitialWeight.RightToLeft")));
			this.comboBoxInitialWeight.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxInitialWeight.Size")));
			this.comboBoxInitialWeight.TabIndex = ((int)(resources.GetObject("comboBoxInitialWeight.TabIndex")));
			this.comboBoxInitialWeight.Text = resources.GetString("comboBoxInitialWeight.Text");
			this.comboBoxInitialWeight.Visible = ((bool)(resources.GetObject("comboBoxInitialWeight.Visible")));
			// 
			// labelWeight
			// 
			this.labelWeight.AccessibleDescription = ((string)(resources.GetObject("labelWeight.AccessibleDescription")));
			this.labelWeight.AccessibleName = ((string)(resources.GetObject("labelWeight.AccessibleName")));
			this.labelWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWeight.Anchor")));
			this.labelWeight.AutoSize = ((bool)(resources.GetObject("labelWeight.AutoSize")));
			this.labelWeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWeight.Dock")));
			this.labelWeight.Enabled = ((bool)(resources.GetObject("labelWeight.Enabled")));
			this.labelWeight.Font = ((System.Drawing.Font)(resources.GetObject("labelWeight.Font")));
			this.labelWeight.Image = ((System.Drawing.Image)(resources.GetObject("labelWeight.Image")));
			this.labelWeight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeight.ImageAlign")));
			this.labelWeight.ImageIndex = ((int)(resources.GetObject("labelWeight.ImageIndex")));
			this.labelWeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWeight.ImeMode")));
			this.labelWeight.Location = ((System.Drawing.Point)(resources.GetObject("labelWeight.Location")));
			this.labelWeight.Name = "labelWeight";
			this.labelWeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWeight.RightToLeft")));
			this.labelWeight.Size = ((System.Drawing.Size)(resources.GetObject("labelWeight.Size")));
			this.labelWeight.TabIndex = ((int)(resources.GetObject("labelWeight.TabIndex")));
			this.labelWeight.Text = resources.GetString("labelWeight.Text");
			this.labelWeight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWeight.TextAlign")));
			this.labelWeight.Visible = ((bool)(resources.GetObject("labelWeight.Visible")));
			// 
			// comboBoxWeight
			// 
			this.comboBoxWeight.AccessibleDescription = ((string)(resources.GetObject("comboBoxWeight.AccessibleDescription")));
			this.comboBoxWeight.AccessibleName = ((string)(resources.GetObject("comboBoxWeight.AccessibleName")));
			this.comboBoxWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxWeight.Anchor")));
			this.comboBoxWeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxWeight.BackgroundImage")));
			this.comboBoxWeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxWeight.Dock")));
			this.comboBoxWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWeight.Enabled = ((bool)(resources.GetObject("comboBoxWeight.Enabled")));
			this.comboBoxWeight.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxWeight.Font")));
			this.comboBoxWeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxWeight.ImeMode")));
			this.comboBoxWeight.IntegralHeight = ((bool)(resources.GetObject("comboBoxWeight.IntegralHeight")));
			this.comboBoxWeight.ItemHeight = ((int)(resources.GetObject("comboBoxWeight.ItemHeight")));
			this.comboBoxWeight.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxWeight.Location")));
			this.comboBoxWeight.MaxDropDownItems = ((int)(resources.GetObject("comboBoxWeight.MaxDropDownItems")));
			this.comboBoxWeight.MaxLength = ((int)(resources.GetObject("comboBoxWeight.MaxLength")));
			this.comboBoxWeight.Name = "comboBoxWeight";
			this.comboBoxWeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxWeight.RightToLeft")));
			this.comboBoxWeight.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxWeight.Size")));
			this.comboBoxWeight.TabIndex = ((int)(resources.GetObject("comboBoxWeight.TabIndex")));
			this.comboBoxWeight.Text = resources.GetString("comboBoxWeight.Text");
			this.comboBoxWeight.Visible = ((bool)(resources.GetObject("comboBoxWeight.Visible")));
			// 
			// comboBoxBase
			// 
			this.comboBoxBase.AccessibleDescription = ((string)(resources.GetObject("comboBoxBase.AccessibleDescription")));
			this.comboBoxBase.AccessibleName = ((string)(resources.GetObject("comboBoxBase.AccessibleName")));
			this.comboBoxBase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxBase.Anchor")));
			this.comboBoxBase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxBase.BackgroundImage")));
			this.comboBoxBase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxBase.Dock")));
			this.comboBoxBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBase.Enabled = ((bool)(resources.GetObject("comboBoxBase.Enabled")));
			this.comboBoxBase.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxBase.Font")));
			this.comboBoxBase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxBase.ImeMode")));
			this.comboBoxBase.IntegralHeight = ((bool)(resources.GetObject("comboBoxBase.IntegralHeight")));
			this.comboBoxBase.ItemHeight = ((int)(resources.GetObject("comboBoxBase.ItemHeight")));
			this.comboBoxBase.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxBase.Location")));
			this.comboBoxBase.MaxDropDownItems = ((int)(resources.GetObject("comboBoxBase.MaxDropDownItems")));
			this.comboBoxBase.MaxLength = ((int)(resources.GetObject("comboBoxBase.MaxLength")));
			this.comboBoxBase.Name = "comboBoxBase";
			this.comboBoxBase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxBase.RightToLeft")));
			this.comboBoxBase.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxBase.Size")));
			this.comboBoxBase.TabIndex = ((int)(resources.GetObject("comboBoxBase.TabIndex")));
			this.comboBoxBase.Text = resources.GetString("comboBoxBase.Text");
			this.comboBoxBase.Visible = ((bool)(resources.GetObject("comboBoxBase.Visible")));
			// 
			// labelID
			// 
			this.labelID.AccessibleDescription = ((string)(resources.GetObject("labelID.AccessibleDescription")));
			this.labelID.AccessibleName = ((string)(resources.GetObject("labelID.AccessibleName")));
			this.labelID.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelID.Anchor")));
			this.labelID.AutoSize = ((bool)(resources.GetObject("labelID.AutoSize")));
			this.labelID.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelID.Dock")));
			this.labelID.Enabled = ((bool)(resources.GetObject("labelID.Enabled")));
			this.labelID.Font = ((System.Drawing.Font)(resources.GetObject("labelID.Font")));
			this.labelID.Image = ((System.Drawing.Image)(resources.GetObject("labelID.Image")));
			this.labelID.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelID.ImageAlign")));
			this.labelID.ImageIndex = ((int)(resources.GetObject("labelID.ImageIndex")));
			this.labelID.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelID.ImeMode")));
			this.labelID.Location = ((System.Drawing.Point)(resources.GetObject("labelID.Location")));
			this.labelID.Name = "labelID";
			this.labelID.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelID.RightToLeft")));
			this.labelID.Size = ((System.Drawing.Size)(resources.GetObject("labelID.Size")));
			this.labelID.TabIndex = ((int)(resources.GetObject("labelID.TabIndex")));
			this.labelID.Text = resources.GetString("labelID.Text");
			this.labelID.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelID.TextAlign")));
			this.labelID.Visible = ((bool)(resources.GetObject("labelID.Visible")));
			// 
			// comboBoxQuantityToAdjust
			// 
			this.comboBoxQuantityToAdjust.AccessibleDescription = ((string)(resources.GetObject("comboBoxQuantityToAdjust.AccessibleDescription")));
			this.comboBoxQuantityToAdjust.AccessibleName = ((string)(resources.GetObject("comboBoxQuantityToAdjust.AccessibleName")));
			this.comboBoxQuantityToAdjust.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxQuantityToAdjust.Anchor")));
			this.comboBoxQuantityToAdjust.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxQuantityToAdjust.BackgroundImage")));
			this.comboBoxQuantityToAdjust.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxQuantityToAdjust.Dock")));
			this.comboBoxQuantityToAdjust.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxQuantityToAdjust.Enabled = ((bool)(resources.GetObject("comboBoxQuantityToAdjust.Enabled")));
			this.comboBoxQuantityToAdjust.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxQuantityToAdjust.Font")));
			this.comboBoxQuantityToAdjust.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxQuantityToAdjust.ImeMode")));
			this.comboBoxQuantityToAdjust.IntegralHeight = ((bool)(resources.GetObject("comboBoxQuantityToAdjust.IntegralHeight")));
			this.comboBoxQuantityToAdjust.ItemHeight = ((int)(resources.GetObject("comboBoxQuantityToAdjust.ItemHeight")));
			this.comboBoxQuantityToAdjust.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxQuantityToAdjust.Location")));
			this.comboBoxQuantityToAdjust.MaxDropDownItems = ((int)(resources.GetObject("comboBoxQuantityToAdjust.MaxDropDownItems")));
			this.comboBoxQuantityToAdjust.MaxLength = ((int)(resources.GetObject("comboBoxQuantityToAdjust.MaxLength")));
			this.comboBoxQuantityToAdjust.Name = "comboBoxQuantityToAdjust";
			this.comboBoxQuantityToAdjust.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxQuantityToAdjust.RightToLeft")));
			this.comboBoxQuantityToAdjust.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxQuantityToAdjust.Size")));
			this.comboBoxQuantityToAdjust.TabIndex = ((int)(resources.GetObject("comboBoxQuantityToAdjust.TabIndex")));
			this.comboBoxQuantityToAdjust.Text = resources.GetString("comboBoxQuantityToAdjust.Text");
			this.comboBoxQuantityToAdjust.Visible = ((bool)(resources.GetObject("comboBoxQuantityToAdjust.Visible")));
			// 
			// comboBoxID
			// 
			this.comboBoxID.AccessibleDescription = ((string)(resources.GetObject("comboBoxID.AccessibleDescription")));
			this.comboBoxID.AccessibleName = ((string)(resources.GetObject("comboBoxID.AccessibleName")));
			this.comboBoxID.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxID.Anchor")));
			this.comboBoxID.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxID.BackgroundImage")));
			this.comboBoxID.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxID.Dock")));
			this.comboBoxID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxID.Enabled = ((bool)(resources.GetObject("comboBoxID.Enabled")));
			this.comboBoxID.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxID.Font")));
			this.comboBoxID.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxID.ImeMode")));
			this.comboBoxID.IntegralHeight = ((bool)(resources.GetObject("comboBoxID.IntegralHeight")));
			this.comboBoxID.ItemHeight = ((int)(resources.GetObject("comboBoxID.ItemHeight")));
			this.comboBoxID.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxID.Location")));
			this.comboBoxID.MaxDropDownItems = ((int)(resources.GetObject("comboBoxID.MaxDropDownItems")));
			this.comboBoxID.MaxLength = ((int)(resources.GetObject("comboBoxID.MaxLength")));
			this.comboBoxID.Name = "comboBoxID";
			this.comboBoxID.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxID.RightToLeft")));
			this.comboBoxID.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxID.Size")));
			this.comboBoxID.TabIndex = ((int)(resources.GetObject("comboBoxID.TabIndex")));
			this.comboBoxID.Text = resources.GetString("comboBoxID.Text");
			this.comboBoxID.Visible = ((bool)(resources.GetObject("comboBoxID.Visible")));
			// 
			// labelInitialWeight
			// 
			this.labelInitialWeight.AccessibleDescription = ((string)(resources.GetObject("labelInitialWeight.AccessibleDescription")));
			this.labelInitialWeight.AccessibleName = ((string)(resources.GetObject("labelInitialWeight.AccessibleName")));
			this.labelInitialWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelInitialWeight.Anchor")));
			this.labelInitialWeight.AutoSize = ((bool)(resources.GetObject("labelInitialWeight.AutoSize")));
			this.labelInitialWeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelInitialWeight.Dock")));
			this.labelInitialWeight.Enabled = ((bool)(resources.GetObject("labelInitialWeight.Enabled")));
			this.labelInitialWeight.Font = ((System.Drawing.Font)(resources.GetObject("labelInitialWeight.Font")));
			this.labelInitialWeight.Image = ((System.Drawing.Image)(resources.GetObject("labelInitialWeight.Image")));
			this.labelInitialWeight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInitialWeight.ImageAlign")));
			this.labelInitialWeight.ImageIndex = ((int)(resources.GetObject("labelInitialWeight.ImageIndex")));
			this.labelInitialWeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelInitialWeight.ImeMode")));
			this.labelInitialWeight.Location = ((System.Drawing.Point)(resources.GetObject("labelInitialWeight.Location")));
			this.labelInitialWeight.Name = "labelInitialWeight";
			this.labelInitialWeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelInitialWeight.RightToLeft")));
			this.labelInitialWeight.Size = ((System.Drawing.Size)(resources.GetObject("labelInitialWeight.Size")));
			this.labelInitialWeight.TabIndex = ((int)(resources.GetObject("labelInitialWeight.TabIndex")));
			this.labelInitialWeight.Text = resources.GetString("labelInitialWeight.Text");
			this.labelInitialWeight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInitialWeight.TextAlign")));
			this.labelInitialWeight.Visible = ((bool)(resources.GetObject("labelInitialWeight.Visible")));
			// 
			// tabPage2
			// 
			this.tabPage2.AccessibleDescription = ((string)(resources.GetObject("tabPage2.AccessibleDescription")));
			this.tabPage2.AccessibleName = ((string)(resources.GetObject("tabPage2.AccessibleName")));
			this.tabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPage2.Anchor")));
			this.tabPage2.AutoScroll = ((bool)(resources.GetObject("tabPage2.AutoScroll")));
			this.tabPage2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPage2.AutoScrollMargin")));
			this.tabPage2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPage2.AutoScrollMinSize")));
			this.tabPage2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage2.BackgroundImage")));
			this.tabPage2.Controls.Add(this.checkBoxKeepNAValues);
			this.tabPage2.Controls.Add(this.listViewTargets);
			this.tabPage2.Controls.Add(this.buttonDelete);
			this.tabPage2.Controls.Add(this.buttonAdd);
			this.tabPage2.Controls.Add(this.labelReferences);
			this.tabPage2.Controls.Add(this.comboBoxReferences);
			this.tabPage2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPage2.Dock")));
			this.tabPage2.Enabled = ((bool)(resources.GetObject("tabPage2.Enabled")));
			this.tabPage2.Font = ((System.Drawing.Font)(resources.GetObject("tabPage2.Font")));
			this.tabPage2.ImageIndex = ((int)(resources.GetObject("tabPage2.ImageIndex")));
			this.tabPage2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPage2.ImeMode")));
			this.tabPage2.Location = ((System.Drawing.Point)(resources.GetObject("tabPage2.Location")));
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPage2.RightToLeft")));
			this.tabPage2.Size = ((System.Drawing.Size)(resources.GetObject("tabPage2.Size")));
			this.tabPage2.TabIndex = ((int)(resources.GetObject("tabPage2.TabIndex")));
			this.tabPage2.Text = resources.GetString("tabPage2.Text");
			this.tabPage2.ToolTipText = resources.GetString("tabPage2.ToolTipText");
			this.tabPage2.Visible = ((bool)(resources.GetObject("tabPage2.Visible")));
			// 
			// checkBoxKeepNAValues
			// 
			this.checkBoxKeepNAValues.AccessibleDescription = ((string)(resources.GetObject("checkBoxKeepNAValues.AccessibleDescription")));
			this.checkBoxKeepNAValues.AccessibleName = ((string)(resources.GetObject("checkBoxKeepNAValues.AccessibleName")));
			this.checkBoxKeepNAValues.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxKeepNAValues.Anchor")));
			this.checkBoxKeepNAValues.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxKeepNAValues.Appearance")));
			this.checkBoxKeepNAValues.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxKeepNAValues.BackgroundImage")));
			this.checkBoxKeepNAValues.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxKeepNAValues.CheckAlign")));
			this.checkBoxKeepNAValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxKeepNAValues.Dock")));
			this.checkBoxKeepNAValues.Enabled = ((bool)(resources.GetObject("checkBoxKeepNAValues.Enabled")));
			this.checkBoxKeepNAValues.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxKeepNAValues.FlatStyle")));
			this.checkBoxKeepNAValues.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxKeepNAValues.Font")));
			this.checkBoxKeepNAValues.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxKeepNAValues.Image")));
			this.checkBoxKeepNAValues.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxKeepNAValues.ImageAlign")));
			this.checkBoxKeepNAValues.ImageIndex = ((int)(resources.GetObject("checkBoxKeepNAValues.ImageIndex")));
			this.checkBoxKeepNAValues.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxKeepNAValues.ImeMode")));
			this.checkBoxKeepNAValues.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxKeepNAValues.Location")));
			this.checkBoxKeepNAValues.Name = "checkBoxKeepNAValues";
			this.checkBoxKeepNAValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxKeepNAValues.RightToLeft")));
			this.checkBoxKeepNAValues.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxKeepNAValues.Size")));
			this.checkBoxKeepNAValues.TabIndex = ((int)(resources.GetObject("checkBoxKeepNAValues.TabIndex")));
			this.checkBoxKeepNAValues.Text = resources.GetString("checkBoxKeepNAValues.Text");
			this.checkBoxKeepNAValues.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxKeepNAValues.TextAlign")));
			this.checkBoxKeepNAValues.Visible = ((bool)(resources.GetObject("checkBoxKeepNAValues.Visible")));
			this.checkBoxKeepNAValues.CheckedChanged += new System.EventHandler(this.checkBoxKeepNAValues_CheckedChanged);
			// 
			// listViewTargets
			// 
			this.listViewTargets.AccessibleDescription = ((string)(resources.GetObject("listViewTargets.AccessibleDescription")));
			this.listViewTargets.AccessibleName = ((string)(resources.GetObject("listViewTargets.AccessibleName")));
			this.listViewTargets.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewTargets.Alignment")));
			this.listViewTargets.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewTargets.Anchor")));
			this.listViewTargets.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewTargets.BackgroundImage")));
			this.listViewTargets.DeleteTagEvent = null;
			this.listViewTargets.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewTargets.Dock")));
			this.listViewTargets.Enabled = ((bool)(resources.GetObject("listViewTargets.Enabled")));
			this.listViewTargets.Find = null;
			this.listViewTargets.Font = ((System.Drawing.Font)(resources.GetObject("listViewTargets.Font")));
			this.listViewTargets.FullRowSelect = true;
			this.listViewTargets.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewTargets.ImeMode")));
			this.listViewTargets.LabelWrap = ((bool)(resources.GetObject("listViewTargets.LabelWrap")));
			this.listViewTargets.Location = ((System.Drawing.Point)(resources.GetObject("listViewTargets.Location")));
			this.listViewTargets.MeasureItem = null;
			this.listViewTargets.Name = "listViewTargets";
			this.listViewTargets.NewTagEvent = null;
			this.listViewTargets.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewTargets.RightToLeft")));
			this.listViewTargets.selectedColumn = 0;
			this.listViewTargets.Size = ((System.Drawing.Size)(resources.GetObject("listViewTargets.Size")));
			this.listViewTargets.TabIndex = ((int)(resources.GetObject("listViewTargets.TabIndex")));
			this.listViewTargets.Text = resources.GetString("listViewTargets.Text");
			this.listViewTargets.View = System.Windows.Forms.View.Details;
			this.listViewTargets.Visible = ((bool)(resources.GetObject("listViewTargets.Visible")));
			// 
			// buttonDelete
			// 
			this.buttonDelete.AccessibleDescription = ((string)(resources.GetObject("buttonDelete.AccessibleDescription")));
			this.buttonDelete.AccessibleName = ((string)(resources.GetObject("buttonDelete.AccessibleName")));
			this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonDelete.Anchor")));
			this.buttonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDelete.BackgroundImage")));
			this.buttonDelete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonDelete.Dock")));
			this.buttonDelete.Enabled = ((bool)(resources.GetObject("buttonDelete.Enabled")));
			this.buttonDelete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonDelete.FlatStyle")));
			this.buttonDelete.Font = ((System.Drawing.Font)(resources.GetObject("buttonDelete.Font")));
			this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
			this.buttonDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDelete.ImageAlign")));
			this.buttonDelete.ImageIndex = ((int)(resources.GetObject("buttonDelete.ImageIndex")));
			this.buttonDelete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonDelete.ImeMode")));
			this.buttonDelete.Location = ((System.Drawing.Point)(resources.GetObject("buttonDelete.Location")));
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonDelete.RightToLeft")));
			this.buttonDelete.Size = ((System.Drawing.Size)(resources.GetObject("buttonDelete.Size")));
			this.buttonDelete.TabIndex = ((int)(resources.GetObject("buttonDelete.TabIndex")));
			this.buttonDelete.Text = resources.GetString("buttonDelete.Text");
			this.buttonDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDelete.TextAlign")));
			this.buttonDelete.Visible = ((bool)(resources.GetObject("buttonDelete.Visible")));
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.AccessibleDescription = ((string)(resources.GetObject("buttonAdd.AccessibleDescription")));
			this.buttonAdd.AccessibleName = ((string)(resources.GetObject("buttonAdd.AccessibleName")));
			this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonAdd.Anchor")));
			this.buttonAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAdd.BackgroundImage")));
			this.buttonAdd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonAdd.Dock")));
			this.buttonAdd.Enabled = ((bool)(resources.GetObject("buttonAdd.Enabled")));
			this.buttonAdd.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonAdd.FlatStyle")));
			this.buttonAdd.Font = ((System.Drawing.Font)(resources.GetObject("buttonAdd.Font")));
			this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
			this.buttonAdd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAdd.ImageAlign")));
			this.buttonAdd.ImageIndex = ((int)(resources.GetObject("buttonAdd.ImageIndex")));
			this.buttonAdd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonAdd.ImeMode")));
			this.buttonAdd.Location = ((System.Drawing.Point)(resources.GetObject("buttonAdd.Location")));
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonAdd.RightToLeft")));
			this.buttonAdd.Size = ((System.Drawing.Size)(resources.GetObject("buttonAdd.Size")));
			this.buttonAdd.TabIndex = ((int)(resources.GetObject("buttonAdd.TabIndex")));
			this.buttonAdd.Text = resources.GetString("buttonAdd.Text");
			this.buttonAdd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAdd.TextAlign")));
			this.buttonAdd.Visible = ((bool)(resources.GetObject("buttonAdd.Visible")));
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// labelReferences
			// 
			this.labelReferences.AccessibleDescription = ((string)(resources.GetObject("labelReferences.AccessibleDescription")));
			this.labelReferences.AccessibleName = ((string)(resources.GetObject("labelReferences.AccessibleName")));
			this.labelReferences.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelReferences.Anchor")));
			this.labelReferences.AutoSize = ((bool)(resources.GetObject("labelReferences.AutoSize")));
			this.labelReferences.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelReferences.Dock")));
			this.labelReferences.Enabled = ((bool)(resources.GetObject("labelReferences.Enabled")));
			this.labelReferences.Font = ((System.Drawing.Font)(resources.GetObject("labelReferences.Font")));
			this.labelReferences.Image = ((System.Drawing.Image)(resources.GetObject("labelReferences.Image")));
			this.labelReferences.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelReferences.ImageAlign")));
			this.labelReferences.ImageIndex = ((int)(resources.GetObject("labelReferences.ImageIndex")));
			this.labelReferences.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelReferences.ImeMode")));
			this.labelReferences.Location = ((System.Drawing.Point)(resources.GetObject("labelReferences.Location")));
			this.labelReferences.Name = "labelReferences";
			this.labelReferences.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelReferences.RightToLeft")));
			this.labelReferences.Size = ((System.Drawing.Size)(resources.GetObject("labelReferences.Size")));
			this.labelReferences.TabIndex = ((int)(resources.GetObject("labelReferences.TabIndex")));
			this.labelReferences.Text = resources.GetString("labelReferences.Text");
			this.labelReferences.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelReferences.TextAlign")));
			this.labelReferences.Visible = ((bool)(resources.GetObject("labelReferences.Visible")));
			// 
			// comboBoxReferences
			// 
			this.comboBoxReferences.AccessibleDescription = ((string)(resources.GetObject("comboBoxReferences.AccessibleDescription")));
			this.comboBoxReferences.AccessibleName = ((string)(resources.GetObject("comboBoxReferences.AccessibleName")));
			this.comboBoxReferences.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxReferences.Anchor")));
			this.comboBoxReferences.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxReferences.BackgroundImage")));
			this.comboBoxReferences.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxReferences.Dock")));
			this.comboBoxReferences.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxReferences.Enabled = ((bool)(resources.GetObject("comboBoxReferences.Enabled")));
			this.comboBoxReferences.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxReferences.Font")));
			this.comboBoxReferences.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxReferences.ImeMode")));
			this.comboBoxReferences.IntegralHeight = ((bool)(resources.GetObject("comboBoxReferences.IntegralHeight")));
			this.comboBoxReferences.ItemHeight = ((int)(resources.GetObject("comboBoxReferences.ItemHeight")));
			this.comboBoxReferences.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxReferences.Location")));
			this.comboBoxReferences.MaxDropDownItems = ((int)(resources.GetObject("comboBoxReferences.MaxDropDownItems")));
			this.comboBoxReferences.MaxLength = ((int)(resources.GetObject("comboBoxReferences.MaxLength")));
			this.comboBoxReferences.Name = "comboBoxReferences";
			this.comboBoxReferences.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxReferences.RightToLeft")));
			this.comboBoxReferences.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxReferences.Size")));
			this.comboBoxReferences.TabIndex = ((int)(resources.GetObject("comboBoxReferences.TabIndex")));
			this.comboBoxReferences.Text = resources.GetString("comboBoxReferences.Text");
			this.comboBoxReferences.Visible = ((bool)(resources.GetObject("comboBoxReferences.Visible")));
			this.comboBoxReferences.SelectedIndexChanged += new System.EventHandler(this.comboBoxReferences_SelectedIndexChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = ((string)(resources.GetObject("buttonOK.AccessibleDescription")));
			this.buttonOK.AccessibleName = ((string)(resources.GetObject("buttonOK.AccessibleName")));
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
			this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
			this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
			this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
			this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
			this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
			this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
			this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
			this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
			this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
			this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			this.buttonOK.Text = resources.GetString("buttonOK.Text");
			this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
			this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = ((string)(resources.GetObject("buttonCancel.AccessibleDescription")));
			this.buttonCancel.AccessibleName = ((string)(resources.GetObject("buttonCancel.AccessibleName")));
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
			this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			// 
			// buttonRun
			// 
			this.buttonRun.AccessibleDescription = ((string)(resources.GetObject("buttonRun.AccessibleDescription")));
			this.buttonRun.AccessibleName = ((string)(resources.GetObject("buttonRun.AccessibleName")));
			this.buttonRun.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonRun.Anchor")));
			this.buttonRun.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRun.BackgroundImage")));
			this.buttonRun.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonRun.Dock")));
			this.buttonRun.Enabled = ((bool)(resources.GetObject("buttonRun.Enabled")));
			this.buttonRun.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonRun.FlatStyle")));
			this.buttonRun.Font = ((System.Drawing.Font)(resources.GetObject("buttonRun.Font")));
			this.buttonRun.Image = ((System.Drawing.Image)(resources.GetObject("buttonRun.Image")));
			this.buttonRun.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRun.ImageAlign")));
			this.buttonRun.ImageIndex = ((int)(resources.GetObject("buttonRun.ImageIndex")));
			this.buttonRun.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonRun.ImeMode")));
			this.buttonRun.Location = ((System.Drawing.Point)(resources.GetObject("buttonRun.Location")));
			this.buttonRun.Name = "buttonRun";
			this.buttonRun.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonRun.RightToLeft")));
			this.buttonRun.Size = ((System.Drawing.Size)(resources.GetObject("buttonRun.Size")));
			this.buttonRun.TabIndex = ((int)(resources.GetObject("buttonRun.TabIndex")));
			this.buttonRun.Text = resources.GetString("buttonRun.Text");
			this.buttonRun.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRun.TextAlign")));
			this.buttonRun.Visible = ((bool)(resources.GetObject("buttonRun.Visible")));
			this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
			// 
			// openFileDialogStudyPreview
			// 
			this.openFileDialogStudyPreview.Filter = resources.GetString("openFileDialogStudyPreview.Filter");
			this.openFileDialogStudyPreview.Multiselect = true;
			this.openFileDialogStudyPreview.Title = resources.GetString("openFileDialogStudyPreview.Title");
			// 
			// FNewRectificationRequest
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonRun);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.textBoxTitle);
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
			this.Name = "FNewRectificationRequest";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FNewRectificationRequest_Closing);
			this.Load += new System.EventHandler(this.FNewRectificationRequest_Load);
			this.tabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBoxParameters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownExtrapolateTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightsMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightsMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightIfLess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLoops)).EndInit();
			this.groupBoxGlobal.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FNewRectificationRequest_Load(object sender, System.EventArgs e)
		{
			// These defaults hold only until LoadRequest overwrites them with the stored values.
			comboBoxNullWeightIs.SelectedIndex	= 0;
			comboBoxTarget.SelectedIndex		= 0;
			comboBoxBase.Items.Add(m_noVariable);
			comboBoxInitialWeight.Items.Add(m_noVariable);
			comboBoxQuantityToAdjust.Items.Add(m_noVariable);
			// Only dimension-1 variables are offered: TEXT goes to the ID list, BASE to the base
			// list, and NUMERIC to the weight, initial weight and quantity lists. Any other type
			// is ignored.
			foreach(SDBVariable variable in m_request.study.variables)
			{
				if(variable.dimension == 1)
				{
					switch(variable.type)
					{
						case EVariableType.TEXT:
							comboBoxID.Items.Add(variable);
							break;
						case EVariableType.BASE:
							comboBoxBase.Items.Add(variable);
							break;
						case EVariableType.NUMERIC:
							comboBoxWeight.Items.Add(variable);
							comboBoxInitialWeight.Items.Add(variable);
							comboBoxQuantityToAdjust.Items.Add(variable);
							break;
					}
				}
			}
			// LoadRequest selects variables in these lists, so the lists must be filled before it
			// runs.
			LoadRequest ();
			// Selecting the first reference raises SelectedIndexChanged, which builds the grid
			// through Reload.
			if(comboBoxReferences.Items.Count > 0)
				comboBoxReferences.SelectedIndex = 0;
			
			// The transaction starts after loading, so that only the user's edits are later
			// committed by OK or rolled back by Cancel.
			m_request.StartTransaction();
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			SDBVariable idVar = (SDBVariable)comboBoxID.SelectedItem;
			// The selected ID variable's level is passed to the reference dialog; it is 0 when no
			// ID is chosen.
			int level = 0;
			if(idVar != null)
				level = idVar.level;

			FNewRectificationReference dialog = new FNewRectificationReference(m_request.study, level);
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				// The new reference is inserted at the selected position, or at 0 when nothing is
				// selected. The request's list and the selection list receive the same index, so
				// both stay aligned; with index 2 selected, the new entry takes 2 and the old one
				// moves to 3.
				int pos = comboBoxReferences.SelectedIndex;
				if(pos == -1)
					pos = 0;
				SDBRectificationReference reference = dialog.reference;
				m_request.AddReference(pos, reference);
				comboBoxReferences.Items.Insert(pos, reference);
				comboBoxReferences.SelectedIndex = pos;
				// The reference gets its own transaction once it has been added.
				reference.StartTransaction();
			}
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			int pos = comboBoxReferences.SelectedIndex;
			if(pos >= 0)
			{
				// The entry is removed from the selection list and from the request at the same
				// index, which keeps their positions matched.
				comboBoxReferences.Items.RemoveAt(pos);
				m_request.RemoveReference(pos);
				// The entry that moved into the deleted slot is selected; failing that, the first
				// one; failing that, the grid is emptied. For example, with three references,
				// deleting index 2 leaves two, so index 0 is selected.
				if(pos < comboBoxReferences.Items.Count)
					comboBoxReferences.SelectedIndex = pos;
				else if(comboBoxReferences.Items.Count > 0)
					comboBoxReferences.SelectedIndex = 0;
				else
				{
					listViewTargets.Items.Clear();
					listViewTargets.Columns.Clear();
				}
			}
		}

		private void comboBoxReferences_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Reload();
		}

		private void Reload()
		{
			listViewTargets.BeginUpdate();

			// Relies on a selected reference and on the study resolving V1 and V2 with their
			// occurrences.
			SDBRectificationReference reference	= (SDBRectificationReference)comboBoxReferences.SelectedItem;
			SDBVariable v1						= m_request.study.GetVariable(reference.V1, reference.occurence1);
			SDBVariable v2						= m_request.study.GetVariable(reference.V2, reference.occurence2);
			listViewTargets.Columns.Clear();
			listViewTargets.Items.Clear();
			int hLabelsCount					= 0;
			int vLabelsCount					= 0;

			if(v1 != null)
			{
				ColumnHeader v1Col				= new ColumnHeader();
				v1Col.Text						= "...";
				v1Col.Width						= 200;
				listViewTargets.Columns.Add(v1Col);
			}
			SDBLabels v1Labels					= null;
			SDBLabels v2Labels					= null;

			if(v2 != null)
			{
				// The NA label, keyed by int.MinValue, is appended only when customNA is set; the
				// Total label, keyed by int.MaxValue, is appended after it. Total is therefore the
				// last entry, which SDBTargetVTotal and SDBTargetHTotal rely on when they skip the
				// final entry.
				v2Labels						= m_request.study.GetLabels(v2.labels);
				if(v2Labels != null)
				{
					v2Labels.BuildSimpleLabelsList();
					if(reference.customNA)
						v2Labels.simpleLabels.Add(new SDBLabel(int.MinValue.ToString(), "NA"));
					v2Labels.simpleLabels.Add(new SDBLabel(int.MaxValue.ToString(), SDBMessages.GetMessage("Rectification.Reference.Total")));
				}
			}
			if(v1 != null)
			{
				v1Labels						= m_request.study.GetLabels(v1.labels);
				if(v1Labels != null)
				{
					v1Labels.BuildSimpleLabelsList();
					reference.V1Labels			= v1Labels.simpleLabels;

					if(reference.customNA)
						v1Labels.simpleLabels.Add(new SDBLabel(int.MinValue.ToString(), "NA"));
					v1Labels.simpleLabels.Add(new SDBLabel(int.MaxValue.ToString(), SDBMessages.GetMessage("Rectification.Reference.Total")));
				}
			}
			// Each V2 label, Total included, becomes a column. Without V2 labels a single "-"
			// column is added and hLabelsCount stays 0, so only the bottom row of that column uses
			// a total editor.
			if(v2 != null && v2Labels != null)
			{
				foreach(SDBLabel label in v2Labels.simpleLabels)
				{
					ColumnHeader column	= new ColumnHeader();
					column.Text			= label.label;
					listViewTargets.Columns.Add(column);
				}
				reference.V2Labels		= v2Labels.simpleLabels;
				hLabelsCount			= reference.V2Labels.Count;
			}
			else
			{
				ColumnHeader v2Col		= new ColumnHeader();
				v2Col.Text				= "-";
				listViewTargets.Columns.Add(v2Col);
			}
			if(v1 != null && v1Labels != null)
			{
				vLabelsCount				= reference.V1Labels.Count;
				// Rows and the template are built only when V1 labels exist. Each row wrapper
				// receives a line object holding its row index.
				m_template					= new SDBTargetItemTemplate(hLabelsCount, vLabelsCount);
				int cpt						= 0;
				foreach(SDBLabel label in v1Labels.simpleLabels)
					listViewTargets.Items.Add("").Tag = new SDBTargetItemWrapper(listViewTargets, new SDBRectificationReferenceLine(reference, cpt++), m_template);
			}
			listViewTargets.EndUpdate();
			checkBoxKeepNAValues.Enabled = reference.dimension == 1;
			if(reference.dimension == 2)
			{
				// If the box was checked, clearing it raises checkBoxKeepNAValues_CheckedChanged,
				// which sets customNA to true and runs Reload again.
				checkBoxKeepNAValues.Checked = false;
				checkBoxKeepNAValues.Enabled = false;
			}
			else
			{
				// The box is set to match customNA, so if the handler fires it writes back the
				// same value, and the nested Reload makes no further change.
				checkBoxKeepNAValues.Checked = !reference.customNA;
				checkBoxKeepNAValues.Enabled = true;
			}
		}
		private void LoadRequest()
		{
			textBoxTitle.Text					= m_request.title;

			// A stored key is selected only when the study finds the variable; otherwise the list
			// keeps its current selection.
			SDBVariable IDVar					= m_request.study.GetVariableByKey(m_request.ID);
			if(IDVar != null)
				comboBoxID.SelectedItem			= IDVar;

			SDBVariable baseVar					= m_request.study.GetVariableByKey(m_request.sBase);
			if(baseVar != null)
				comboBoxBase.SelectedItem		= baseVar;

			SDBVariable weightVar				= m_request.study.GetVariableByKey(m_request.weight);
			if(weightVar != null)
				comboBoxWeight.SelectedItem		= weightVar;

			SDBVariable initialWeightVar		= m_request.study.GetVariableByKey(m_request.initialWeight);
			if(initialWeightVar != null)
				comboBoxInitialWeight.SelectedItem	= initialWeightVar;
			SDBVariable quantityToAdjustVar		= m_request.study.GetVariableByKey(m_request.quantityToAdjust);
			if(quantityToAdjustVar != null)
				comboBoxQuantityToAdjust.SelectedItem	= quantityToAdjustVar;

			// Stored numbers must lie within each control's Minimum and Maximum, for example 0 to
			// 1000 for the loop count; otherwise setting Value throws.
			numericUpDownMaxLoops.Value			= m_request.maxLoops;
			numericUpDownThreshold.Value		= (decimal)m_request.threshold;
			numericUpDownWeightIfLess.Value		= (decimal)m_request.WLessThan;
			// WNullIs and target are stored as indices into two-item lists.
			comboBoxNullWeightIs.SelectedIndex	= m_request.WNullIs;
			numericUpDownWeightsMin.Value		= (decimal)m_request.WMin;
			numericUpDownWeightsMax.Value		= (decimal)m_request.WMax;
			comboBoxTarget.SelectedIndex		= m_request.target;
			checkBoxExtrapolate.Checked			= !m_request.doNotExtrapolate;
			numericUpDownExtrapolateTo.Value	= (decimal)m_request.extrapolateTo;
			// References are listed in request order, so a list index equals the request index
			// used by add and delete.
			comboBoxReferences.Items.Clear();
			foreach(SDBRectificationReference reference in m_request.references)
			{
				comboBoxReferences.Items.Add(reference);
			}
		}
		private bool UpdateRequest()
		{
			// Fields are written as they are validated, so values assigned before a failing check
			// stay changed on the request. Each failure shows a message, switches to the relevant
			// tab, focuses the control and returns false.
			m_request.title				= textBoxTitle.Text;
			SDBVariable IDVar			= (SDBVariable)comboBoxID.SelectedItem;
			if(IDVar != null)
			{
				m_request.ID			= IDVar.name;
				// The request level comes from the ID variable when the study has levels, and is 1
				// otherwise; base, weight, initial weight and quantity must then share that level.
				if(m_request.study.hasLevels)
					m_request.level		= IDVar.level;
				else
					m_request.level		= 1;
			}
			else
			{
				SDBMessages.DisplayError(labelWeight.Text, "Rectification.Errors.InvalidID");
				tabControl.SelectedIndex = 0;
				comboBoxID.Focus();
				return false;
			}
			// Base is optional; with nothing selected, m_request.sBase keeps its previous value.
			// The same holds for initial weight and quantity below.
			SDBVariable baseVar			= (SDBVariable)comboBoxBase.SelectedItem;
			if(baseVar != null)
			{
				m_request.sBase			= baseVar.name;
				if(m_request.study.hasLevels && (baseVar.level != m_request.level))
				{
					SDBMessages.DisplayError(labelBase.Text, "Rectification.Errors.InvalidBaseLevel");
					tabControl.SelectedIndex = 0;
					comboBoxBase.Focus();
					return false;
				}
			}
			// A weight variable is required.
			SDBVariable weightVar		= (SDBVariable)comboBoxWeight.SelectedItem;
			if(weightVar != null)
			{
				m_request.weight		= weightVar.name;
				if(m_request.study.hasLevels && weightVar.level != m_request.level)
				{
					SDBMessages.DisplayError(labelWeight.Text, "Rectification.Errors.InvalidWeightLevel");
					tabControl.SelectedIndex = 0;
					comboBoxWeight.Focus();
					return false;
				}
			}
			else
			{
				SDBMessages.DisplayError(labelWeight.Text, "Rectification.Errors.InvalidWeight");
				tabControl.SelectedIndex = 0;
				comboBoxWeight.Focus();
				return false;
			}

			SDBVariable initialWeightVar		= (SDBVariable)comboBoxInitialWeight.SelectedItem;
			if(initialWeightVar != null)
			{
				m_request.initialWeight = initialWeightVar.name;
				if(m_request.study.hasLevels && (initialWeightVar.level != m_request.level))
				{
					SDBMessages.DisplayError(labelInitialWeight.Text, "Rectification.Errors.InvalidInitialWeightLevel");
					tabControl.SelectedIndex = 0;
					comboBoxInitialWeight.Focus();
					return false;
				}
			}
			SDBVariable quantityToAdjustVar		= (SDBVariable)comboBoxQuantityToAdjust.SelectedItem;
			if(quantityToAdjustVar != null)
			{
				m_request.quantityToAdjust = quantityToAdjustVar.name;
				if(m_request.study.hasLevels && (quantityToAdjustVar.level != m_request.level))
				{
					SDBMessages.DisplayError(labelQuantityToAdjust.Text, "Rectification.Errors.InvalidQuantityToAdjustLevel");
					tabControl.SelectedIndex = 0;
					comboBoxQuantityToAdjust.Focus();
					return false;
				}
			}
			m_request.maxLoops					= (int)numericUpDownMaxLoops.Value;
			m_request.threshold					= (double)numericUpDownThreshold.Value;
			m_request.WLessThan					= (double)numericUpDownWeightIfLess.Value;
			m_request.WNullIs					= comboBoxNullWeightIs.SelectedIndex;
			m_request.WMin						= (double)numericUpDownWeightsMin.Value;
			m_request.WMax						= (double)numericUpDownWeightsMax.Value;
			m_request.target					= comboBoxTarget.SelectedIndex;
			m_request.doNotExtrapolate			= !checkBoxExtrapolate.Checked;
			m_request.extrapolateTo				= (double)numericUpDownExtrapolateTo.Value;
			// With levels, each reference needs an existing V1 at or below the request level, and
			// a V2 that meets the same rule when a V2 name is set. For example, with request level
			// 1, a V1 at level 2 rejects the reference, and the dialog shows it on the second tab.
			if (m_request.study.hasLevels)
			{
				foreach(SDBRectificationReference reference in m_request.references)
				{
					SDBVariable V1					= m_request.study.GetVariable(reference.V1);
					SDBVariable V2					= m_request.study.GetVariable(reference.V2);
					if(V1 == null || (V1 != null && V1.level > m_request.level) ||
						(reference.V2 != null && reference.V2.Length > 0 && (V2 == null || (V2 != null && (V2.level > m_request.level) ))))
					{
						SDBMessages.DisplayError(labelReferences.Text, "Rectification.Errors.InvalidReference");
						tabControl.SelectedIndex = 1;
						comboBoxReferences.SelectedItem = reference;
						comboBoxReferences.Focus();
						return false;
					}
				}
			}
			return true;
		}
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// buttonOK carries DialogResult.OK, so a click would close the form; m_canClose lets
			// the Closing handler block that close when validation fails.
			if(!UpdateRequest())
				m_canClose			= false;
			else
			{
				// The commit happens before closing is allowed, so an accepted request is saved
				// even when the close is slow to follow.
				m_request.Commit();
				m_canClose			= true;
				// Under Mono the button's own close came before this handler and was refused: ask again.
				DialogResult		= DialogResult.OK;
			}
		}

		private void FNewRectificationRequest_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A Cancel result rolls back the transaction begun in Load. Any other result is
			// refused until OK has succeeded.
			if(DialogResult == DialogResult.Cancel)
				m_request.Rollback();
			else
			{
				if(!m_canClose)
					e.Cancel		= true;
			}
		}

		private void buttonRun_Click(object sender, System.EventArgs e)
		{
			// Validates and writes the controls into the request without committing, so the run
			// uses the values currently being edited.
			if(!UpdateRequest())
				return;

			// Data files are asked for only when the study has none; if the file dialog is
			// cancelled, Execute still runs with the empty list.
			if(m_request.study.dataFiles.Count == 0)
			{
				if(openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
				{
					m_request.study.dataFiles.Clear();
					m_request.study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
				}
			}
			m_request.Execute(m_request.study.dataFiles);
		}

		/// <summary>
		/// The extrapolation target can be edited only while extrapolation is on.
		/// </summary>
		private void checkBoxExtrapolate_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxExtrapolate.Checked)
				numericUpDownExtrapolateTo.Enabled = true;
			else
				numericUpDownExtrapolateTo.Enabled = false;
		}

		private void checkBoxKeepNAValues_CheckedChanged(object sender, System.EventArgs e)
		{
			SDBRectificationReference reference	= (SDBRectificationReference)comboBoxReferences.SelectedItem;
			if(reference != null)
			{
				// Checked means NA values are kept, so customNA is stored as its inverse; Reload
				// then rebuilds the grid with or without the NA row and column.
				reference.customNA = !checkBoxKeepNAValues.Checked;
				Reload();
			}
		}
	}
}
