/*
 * A dialog that edits the add-time function stored in a study variable's run field. Load opens a
 * transaction on the variable and fills the controls from the current function. The time comes
 * either from a chosen TEXT variable or from a checked date plus a time constant. The amount comes
 * from a chosen SIMPLE variable or from the numeric box, with a unit from the combo. OK builds a
 * fresh function from the controls, rebuilds the used-variable table and commits. Cancel and other
 * closes roll back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class FFunctionAddTime : SDBListViewButtonEditorDlg
	{
		private Button buttonCancel;

		private Button buttonOk;

		private ToolTip toolTipVar;

		private IContainer components;

		/// <summary>
		/// Set by every pick or mouse edit below; only Cancel reads it, to decide whether to ask
		/// before discarding.
		/// </summary>
		private bool m_modified;

		private SDBVariable m_variable;

		private ComboBox comboBoxAdd;

		private GroupBox groupBoxTime;

		private GroupBox groupBoxAddTime;

		private NumericUpDown numericUpDownAdd;

		private Label labelCstTime;

		private DateTimePicker timePickerTime;

		private DateTimePicker datePickerTime;

		private TextBox textBoxVarTime;

		private Button buttonVarTime;

		private Label labelCstAdd;

		private TextBox textBoxVarAdd;

		private Button buttonVarAdd;

		private SDBStudy m_study;

		/// <summary>
		/// v must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or a cast throws;
		/// the study is taken from that same variable.
		/// </summary>
		public FFunctionAddTime(object v)
		{
			InitializeComponent();
			SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper)v;
			m_variable = (SDBVariable)wrapper.data;
			m_study = ((SDBVariable)wrapper.data).study;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout and texts come from the form's resources; the numeric box is capped at 1000000
		/// (minimum left at the WinForms default of zero), and the combo gets eight unit strings
		/// from resources.
		/// </summary>
		private void InitializeComponent()
		{
            components = new Container();
            ResourceManager resources = new ResourceManager(typeof(FFunctionAddTime));
            buttonCancel = new Button();
            buttonOk = new Button();
            toolTipVar = new ToolTip(components);
            groupBoxTime = new GroupBox();
            labelCstTime = new Label();
            timePickerTime = new DateTimePicker();
            datePickerTime = new DateTimePicker();
            textBoxVarTime = new TextBox();
            buttonVarTime = new Button();
            groupBoxAddTime = new GroupBox();
            numericUpDownAdd = new NumericUpDown();
            labelCstAdd = new Label();
            textBoxVarAdd = new TextBox();
            buttonVarAdd = new Button();
            comboBoxAdd = new ComboBox();
            groupBoxTime.SuspendLayout();
            groupBoxAddTime.SuspendLayout();
            numericUpDownAdd.BeginInit();
            SuspendLayout();
            buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
            buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
            buttonCancel.Anchor = (AnchorStyles)resources.GetObject("buttonCancel.Anchor");
            buttonCancel.BackgroundImage = (Image)resources.GetObject("buttonCancel.BackgroundImage");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Dock = (DockStyle)resources.GetObject("buttonCancel.Dock");
            buttonCancel.Enabled = (bool)resources.GetObject("buttonCancel.Enabled");
            buttonCancel.FlatStyle = (FlatStyle)resources.GetObject("buttonCancel.FlatStyle");
            buttonCancel.Font = (Font)resources.GetObject("buttonCancel.Font");
            buttonCancel.Image = (Image)resources.GetObject("buttonCancel.Image");
            buttonCancel.ImageAlign = (ContentAlignment)resources.GetObject("buttonCancel.ImageAlign");
            buttonCancel.ImageIndex = (int)resources.GetObject("buttonCancel.ImageIndex");
            buttonCancel.ImeMode = (ImeMode)resources.GetObject("buttonCancel.ImeMode");
            buttonCancel.Location = (Point)resources.GetObject("buttonCancel.Location");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.RightToLeft = (RightToLeft)resources.GetObject("buttonCancel.RightToLeft");
            buttonCancel.Size = (Size)resources.GetObject("buttonCancel.Size");
            buttonCancel.TabIndex = (int)resources.GetObject("buttonCancel.TabIndex");
            buttonCancel.Text = resources.GetString("buttonCancel.Text");
            buttonCancel.TextAlign = (ContentAlignment)resources.GetObject("buttonCancel.TextAlign");
            toolTipVar.SetToolTip(buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            buttonCancel.Visible = (bool)resources.GetObject("buttonCancel.Visible");
            buttonCancel.Click += buttonCancel_Click;
            buttonOk.AccessibleDescription = resources.GetString("buttonOk.AccessibleDescription");
            buttonOk.AccessibleName = resources.GetString("buttonOk.AccessibleName");
            buttonOk.Anchor = (AnchorStyles)resources.GetObject("buttonOk.Anchor");
            buttonOk.BackgroundImage = (Image)resources.GetObject("buttonOk.BackgroundImage");
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Dock = (DockStyle)resources.GetObject("buttonOk.Dock");
            buttonOk.Enabled = (bool)resources.GetObject("buttonOk.Enabled");
            buttonOk.FlatStyle = (FlatStyle)resources.GetObject("buttonOk.FlatStyle");
            buttonOk.Font = (Font)resources.GetObject("buttonOk.Font");
            buttonOk.Image = (Image)resources.GetObject("buttonOk.Image");
            buttonOk.ImageAlign = (ContentAlignment)resources.GetObject("buttonOk.ImageAlign");
            buttonOk.ImageIndex = (int)resources.GetObject("buttonOk.ImageIndex");
            buttonOk.ImeMode = (ImeMode)resources.GetObject("buttonOk.ImeMode");
            buttonOk.Location = (Point)resources.GetObject("buttonOk.Location");
            buttonOk.Name = "buttonOk";
            buttonOk.RightToLeft = (RightToLeft)resources.GetObject("buttonOk.RightToLeft");
            buttonOk.Size = (Size)resources.GetObject("buttonOk.Size");
            buttonOk.TabIndex = (int)resources.GetObject("buttonOk.TabIndex");
            buttonOk.Text = resources.GetString("buttonOk.Text");
            buttonOk.TextAlign = (ContentAlignment)resources.GetObject("buttonOk.TextAlign");
            toolTipVar.SetToolTip(buttonOk, resources.GetString("buttonOk.ToolTip"));
            buttonOk.Visible = (bool)resources.GetObject("buttonOk.Visible");
            buttonOk.Click += buttonOk_Click;
            groupBoxTime.AccessibleDescription = resources.GetString("groupBoxTime.AccessibleDescription");
            groupBoxTime.AccessibleName = resources.GetString("groupBoxTime.AccessibleName");
            groupBoxTime.Anchor = (AnchorStyles)resources.GetObject("groupBoxTime.Anchor");
            groupBoxTime.BackgroundImage = (Image)resources.GetObject("groupBoxTime.BackgroundImage");
            groupBoxTime.Controls.Add(labelCstTime);
            groupBoxTime.Controls.Add(timePickerTime);
            groupBoxTime.Controls.Add(datePickerTime);
            groupBoxTime.Controls.Add(textBoxVarTime);
            groupBoxTime.Controls.Add(buttonVarTime);
            groupBoxTime.Dock = (DockStyle)resources.GetObject("groupBoxTime.Dock");
            groupBoxTime.Enabled = (bool)resources.GetObject("groupBoxTime.Enabled");
            groupBoxTime.Font = (Font)resources.GetObject("groupBoxTime.Font");
            groupBoxTime.ImeMode = (ImeMode)resources.GetObject("groupBoxTime.ImeMode");
            groupBoxTime.Location = (Point)resources.GetObject("groupBoxTime.Location");
            groupBoxTime.Name = "groupBoxTime";
            groupBoxTime.RightToLeft = (RightToLeft)resources.GetObject("groupBoxTime.RightToLeft");
            groupBoxTime.Size = (Size)resources.GetObject("groupBoxTime.Size");
            groupBoxTime.TabIndex = (int)resources.GetObject("groupBoxTime.TabIndex");
            groupBoxTime.TabStop = false;
            groupBoxTime.Text = resources.GetString("groupBoxTime.Text");
            toolTipVar.SetToolTip(groupBoxTime, resources.GetString("groupBoxTime.ToolTip"));
            groupBoxTime.Visible = (bool)resources.GetObject("groupBoxTime.Visible");
            labelCstTime.AccessibleDescription = resources.GetString("labelCstTime.AccessibleDescription");
            labelCstTime.AccessibleName = resources.GetString("labelCstTime.AccessibleName");
            labelCstTime.Anchor = (AnchorStyles)resources.GetObject("labelCstTime.Anchor");
            labelCstTime.AutoSize = (bool)resources.GetObject("labelCstTime.AutoSize");
            labelCstTime.Dock = (DockStyle)resources.GetObject("labelCstTime.Dock");
            labelCstTime.Enabled = (bool)resources.GetObject("labelCstTime.Enabled");
            labelCstTime.Font = (Font)resources.GetObject("labelCstTime.Font");
            labelCstTime.Image = (Image)resources.GetObject("labelCstTime.Image");
            labelCstTime.ImageAlign = (ContentAlignment)resources.GetObject("labelCstTime.ImageAlign");
            labelCstTime.ImageIndex = (int)resources.GetObject("labelCstTime.ImageIndex");
            labelCstTime.ImeMode = (ImeMode)resources.GetObject("labelCstTime.ImeMode");
            labelCstTime.Location = (Point)resources.GetObject("labelCstTime.Location");
            labelCstTime.Name = "labelCstTime";
            labelCstTime.RightToLeft = (RightToLeft)resources.GetObject("labelCstTime.RightToLeft");
            labelCstTime.Size = (Size)resources.GetObject("labelCstTime.Size");
            labelCstTime.TabIndex = (int)resources.GetObject("labelCstTime.TabIndex");
            labelCstTime.Text = resources.GetString("labelCstTime.Text");
            labelCstTime.TextAlign = (ContentAlignment)resources.GetObject("labelCstTime.TextAlign");
            toolTipVar.SetToolTip(labelCstTime, resources.GetString("labelCstTime.ToolTip"));
            labelCstTime.Visible = (bool)resources.GetObject("labelCstTime.Visible");
            timePickerTime.AccessibleDescription = resources.GetString("timePickerTime.AccessibleDescription");
            timePickerTime.AccessibleName = resources.GetString("timePickerTime.AccessibleName");
            timePickerTime.Anchor = (AnchorStyles)resources.GetObject("timePickerTime.Anchor");
            timePickerTime.BackgroundImage = (Image)resources.GetObject("timePickerTime.BackgroundImage");
            timePickerTime.CalendarFont = (Font)resources.GetObject("timePickerTime.CalendarFont");
            timePickerTime.CustomFormat = "";
            timePickerTime.Dock = (DockStyle)resources.GetObject("timePickerTime.Dock");
            timePickerTime.DropDownAlign = (LeftRightAlignment)resources.GetObject("timePickerTime.DropDownAlign");
            timePickerTime.Enabled = (bool)resources.GetObject("timePickerTime.Enabled");
            timePickerTime.Font = (Font)resources.GetObject("timePickerTime.Font");
            timePickerTime.Format = DateTimePickerFormat.Time;
            timePickerTime.ImeMode = (ImeMode)resources.GetObject("timePickerTime.ImeMode");
            timePickerTime.Location = (Point)resources.GetObject("timePickerTime.Location");
            timePickerTime.Name = "timePickerTime";
            timePickerTime.RightToLeft = (RightToLeft)resources.GetObject("timePickerTime.RightToLeft");
            timePickerTime.ShowUpDown = true;
            timePickerTime.Size = (Size)resources.GetObject("timePickerTime.Size");
            timePickerTime.TabIndex = (int)resources.GetObject("timePickerTime.TabIndex");
            toolTipVar.SetToolTip(timePickerTime, resources.GetString("timePickerTime.ToolTip"));
            timePickerTime.Visible = (bool)resources.GetObject("timePickerTime.Visible");
            datePickerTime.AccessibleDescription = resources.GetString("datePickerTime.AccessibleDescription");
            datePickerTime.AccessibleName = resources.GetString("datePickerTime.AccessibleName");
            datePickerTime.Anchor = (AnchorStyles)resources.GetObject("datePickerTime.Anchor");
            datePickerTime.BackgroundImage = (Image)resources.GetObject("datePickerTime.BackgroundImage");
            datePickerTime.CalendarFont = (Font)resources.GetObject("datePickerTime.CalendarFont");
            datePickerTime.Checked = false;
            datePickerTime.CustomFormat = "long";
            datePickerTime.Dock = (DockStyle)resources.GetObject("datePickerTime.Dock");
            datePickerTime.DropDownAlign = (LeftRightAlignment)resources.GetObject("datePickerTime.DropDownAlign");
            datePickerTime.Enabled = (bool)resources.GetObject("datePickerTime.Enabled");
            datePickerTime.Font = (Font)resources.GetObject("datePickerTime.Font");
            datePickerTime.ImeMode = (ImeMode)resources.GetObject("datePickerTime.ImeMode");
            datePickerTime.Location = (Point)resources.GetObject("datePickerTime.Location");
            datePickerTime.Name = "datePickerTime";
            datePickerTime.RightToLeft = (RightToLeft)resources.GetObject("datePickerTime.RightToLeft");
            datePickerTime.ShowCheckBox = true;
            datePickerTime.Size = (Size)resources.GetObject("datePickerTime.Size");
            datePickerTime.TabIndex = (int)resources.GetObject("datePickerTime.TabIndex");
            toolTipVar.SetToolTip(datePickerTime, resources.GetString("datePickerTime.ToolTip"));
            datePickerTime.Visible = (bool)resources.GetObject("datePickerTime.Visible");
            datePickerTime.MouseUp += datePickerTime_MouseUp;
            textBoxVarTime.AccessibleDescription = resources.GetString("textBoxVarTime.AccessibleDescription");
            textBoxVarTime.AccessibleName = resources.GetString("textBoxVarTime.AccessibleName");
            textBoxVarTime.Anchor = (AnchorStyles)resources.GetObject("textBoxVarTime.Anchor");
            textBoxVarTime.AutoSize = (bool)resources.GetObject("textBoxVarTime.AutoSize");
            textBoxVarTime.BackgroundImage = (Image)resources.GetObject("textBoxVarTime.BackgroundImage");
            textBoxVarTime.Dock = (DockStyle)resources.GetObject("textBoxVarTime.Dock");
            textBoxVarTime.Enabled = (bool)resources.GetObject("textBoxVarTime.Enabled");
            textBoxVarTime.Font = (Font)resources.GetObject("textBoxVarTime.Font");
            textBoxVarTime.ImeMode = (ImeMode)resources.GetObject("textBoxVarTime.ImeMode");
            textBoxVarTime.Location = (Point)resources.GetObject("textBoxVarTime.Location");
            textBoxVarTime.MaxLength = (int)resources.GetObject("textBoxVarTime.MaxLength");
            textBoxVarTime.Multiline = (bool)resources.GetObject("textBoxVarTime.Multiline");
            textBoxVarTime.Name = "textBoxVarTime";
            textBoxVarTime.PasswordChar = (char)resources.GetObject("textBoxVarTime.PasswordChar");
            textBoxVarTime.ReadOnly = true;
            textBoxVarTime.RightToLeft = (RightToLeft)resources.GetObject("textBoxVarTime.RightToLeft");
            textBoxVarTime.ScrollBars = (ScrollBars)resources.GetObject("textBoxVarTime.ScrollBars");
            textBoxVarTime.Size = (Size)resources.GetObject("textBoxVarTime.Size");
            textBoxVarTime.TabIndex = (int)resources.GetObject("textBoxVarTime.TabIndex");
            textBoxVarTime.Text = resources.GetString("textBoxVarTime.Text");
            textBoxVarTime.TextAlign = (HorizontalAlignment)resources.GetObject("textBoxVarTime.TextAlign");
            toolTipVar.SetToolTip(textBoxVarTime, resources.GetString("textBoxVarTime.ToolTip"));
            textBoxVarTime.Visible = (bool)resources.GetObject("textBoxVarTime.Visible");
            textBoxVarTime.WordWrap = (bool)resources.GetObject("textBoxVarTime.WordWrap");
            buttonVarTime.AccessibleDescription = resources.GetString("buttonVarTime.AccessibleDescription");
            buttonVarTime.AccessibleName = resources.GetString("buttonVarTime.AccessibleName");
            buttonVarTime.Anchor = (AnchorStyles)resources.GetObject("buttonVarTime.Anchor");
            buttonVarTime.BackgroundImage = (Image)resources.GetObject("buttonVarTime.BackgroundImage");
            buttonVarTime.Dock = (DockStyle)resources.GetObject("buttonVarTime.Dock");
            buttonVarTime.Enabled = (bool)resources.GetObject("buttonVarTime.Enabled");
            buttonVarTime.FlatStyle = (FlatStyle)resources.GetObject("buttonVarTime.FlatStyle");
            buttonVarTime.Font = (Font)resources.GetObject("buttonVarTime.Font");
            buttonVarTime.Image = (Image)resources.GetObject("buttonVarTime.Image");
            buttonVarTime.ImageAlign = (ContentAlignment)resources.GetObject("buttonVarTime.ImageAlign");
            buttonVarTime.ImageIndex = (int)resources.GetObject("buttonVarTime.ImageIndex");
            buttonVarTime.ImeMode = (ImeMode)resources.GetObject("buttonVarTime.ImeMode");
            buttonVarTime.Location = (Point)resources.GetObject("buttonVarTime.Location");
            buttonVarTime.Name = "buttonVarTime";
            buttonVarTime.RightToLeft = (RightToLeft)resources.GetObject("buttonVarTime.RightToLeft");
            buttonVarTime.Size = (Size)resources.GetObject("buttonVarTime.Size");
            buttonVarTime.TabIndex = (int)resources.GetObject("buttonVarTime.TabIndex");
            buttonVarTime.Text = resources.GetString("buttonVarTime.Text");
            buttonVarTime.TextAlign = (ContentAlignment)resources.GetObject("buttonVarTime.TextAlign");
            toolTipVar.SetToolTip(buttonVarTime, resources.GetString("buttonVarTime.ToolTip"));
            buttonVarTime.Visible = (bool)resources.GetObject("buttonVarTime.Visible");
            buttonVarTime.Click += buttonVarTime_Click;
            groupBoxAddTime.AccessibleDescription = resources.GetString("groupBoxAddTime.AccessibleDescription");
            groupBoxAddTime.AccessibleName = resources.GetString("groupBoxAddTime.AccessibleName");
            groupBoxAddTime.Anchor = (AnchorStyles)resources.GetObject("groupBoxAddTime.Anchor");
            groupBoxAddTime.BackgroundImage = (Image)resources.GetObject("groupBoxAddTime.BackgroundImage");
            groupBoxAddTime.Controls.Add(numericUpDownAdd);
            groupBoxAddTime.Controls.Add(labelCstAdd);
            groupBoxAddTime.Controls.Add(textBoxVarAdd);
            groupBoxAddTime.Controls.Add(buttonVarAdd);
            groupBoxAddTime.Controls.Add(comboBoxAdd);
            groupBoxAddTime.Dock = (DockStyle)resources.GetObject("groupBoxAddTime.Dock");
            groupBoxAddTime.Enabled = (bool)resources.GetObject("groupBoxAddTime.Enabled");
            groupBoxAddTime.Font = (Font)resources.GetObject("groupBoxAddTime.Font");
            groupBoxAddTime.ImeMode = (ImeMode)resources.GetObject("groupBoxAddTime.ImeMode");
            groupBoxAddTime.Location = (Point)resources.GetObject("groupBoxAddTime.Location");
            groupBoxAddTime.Name = "groupBoxAddTime";
            groupBoxAddTime.RightToLeft = (RightToLeft)resources.GetObject("groupBoxAddTime.RightToLeft");
            groupBoxAddTime.Size = (Size)resources.GetObject("groupBoxAddTime.Size");
            groupBoxAddTime.TabIndex = (int)resources.GetObject("groupBoxAddTime.TabIndex");
            groupBoxAddTime.TabStop = false;
            groupBoxAddTime.Text = resources.GetString("groupBoxAddTime.Text");
            toolTipVar.SetToolTip(groupBoxAddTime, resources.GetString("groupBoxAddTime.ToolTip"));
            groupBoxAddTime.Visible = (bool)resources.GetObject("groupBoxAddTime.Visible");
            numericUpDownAdd.AccessibleDescription = resources.GetString("numericUpDownAdd.AccessibleDescription");
            numericUpDownAdd.AccessibleName = resources.GetString("numericUpDownAdd.AccessibleName");
            numericUpDownAdd.Anchor = (AnchorStyles)resources.GetObject("numericUpDownAdd.Anchor");
            numericUpDownAdd.Dock = (DockStyle)resources.GetObject("numericUpDownAdd.Dock");
            numericUpDownAdd.Enabled = (bool)resources.GetObject("numericUpDownAdd.Enabled");
            numericUpDownAdd.Font = (Font)resources.GetObject("numericUpDownAdd.Font");
            numericUpDownAdd.ImeMode = (ImeMode)resources.GetObject("numericUpDownAdd.ImeMode");
            numericUpDownAdd.Location = (Point)resources.GetObject("numericUpDownAdd.Location");
            numericUpDownAdd.Maximum = new decimal(new int[]
			{
				1000000,
				0,
				0,
				0
			});
            numericUpDownAdd.Name = "numericUpDownAdd";
            numericUpDownAdd.RightToLeft = (RightToLeft)resources.GetObject("numericUpDownAdd.RightToLeft");
            numericUpDownAdd.Size = (Size)resources.GetObject("numericUpDownAdd.Size");
            numericUpDownAdd.TabIndex = (int)resources.GetObject("numericUpDownAdd.TabIndex");
            numericUpDownAdd.TextAlign = (HorizontalAlignment)resources.GetObject("numericUpDownAdd.TextAlign");
            numericUpDownAdd.ThousandsSeparator = (bool)resources.GetObject("numericUpDownAdd.ThousandsSeparator");
            toolTipVar.SetToolTip(numericUpDownAdd, resources.GetString("numericUpDownAdd.ToolTip"));
            numericUpDownAdd.UpDownAlign = (LeftRightAlignment)resources.GetObject("numericUpDownAdd.UpDownAlign");
            numericUpDownAdd.Visible = (bool)resources.GetObject("numericUpDownAdd.Visible");
            numericUpDownAdd.MouseUp += numericUpDownAdd_MouseUp;
            labelCstAdd.AccessibleDescription = resources.GetString("labelCstAdd.AccessibleDescription");
            labelCstAdd.AccessibleName = resources.GetString("labelCstAdd.AccessibleName");
            labelCstAdd.Anchor = (AnchorStyles)resources.GetObject("labelCstAdd.Anchor");
            labelCstAdd.AutoSize = (bool)resources.GetObject("labelCstAdd.AutoSize");
            labelCstAdd.Dock = (DockStyle)resources.GetObject("labelCstAdd.Dock");
            labelCstAdd.Enabled = (bool)resources.GetObject("labelCstAdd.Enabled");
            labelCstAdd.Font = (Font)resources.GetObject("labelCstAdd.Font");
            labelCstAdd.Image = (Image)resources.GetObject("labelCstAdd.Image");
            labelCstAdd.ImageAlign = (ContentAlignment)resources.GetObject("labelCstAdd.ImageAlign");
            labelCstAdd.ImageIndex = (int)resources.GetObject("labelCstAdd.ImageIndex");
            labelCstAdd.ImeMode = (ImeMode)resources.GetObject("labelCstAdd.ImeMode");
            labelCstAdd.Location = (Point)resources.GetObject("labelCstAdd.Location");
            labelCstAdd.Name = "labelCstAdd";
            labelCstAdd.RightToLeft = (RightToLeft)resources.GetObject("labelCstAdd.RightToLeft");
            labelCstAdd.Size = (Size)resources.GetObject("labelCstAdd.Size");
            labelCstAdd.TabIndex = (int)resources.GetObject("labelCstAdd.TabIndex");
            labelCstAdd.Text = resources.GetString("labelCstAdd.Text");
            labelCstAdd.TextAlign = (ContentAlignment)resources.GetObject("labelCstAdd.TextAlign");
            toolTipVar.SetToolTip(labelCstAdd, resources.GetString("labelCstAdd.ToolTip"));
            labelCstAdd.Visible = (bool)resources.GetObject("labelCstAdd.Visible");
            textBoxVarAdd.AccessibleDescription = resources.GetString("textBoxVarAdd.AccessibleDescription");
            textBoxVarAdd.AccessibleName = resources.GetString("textBoxVarAdd.AccessibleName");
            textBoxVarAdd.Anchor = (AnchorStyles)resources.GetObject("textBoxVarAdd.Anchor");
            textBoxVarAdd.AutoSize = (bool)resources.GetObject("textBoxVarAdd.AutoSize");
            textBoxVarAdd.BackgroundImage = (Image)resources.GetObject("textBoxVarAdd.BackgroundImage");
            textBoxVarAdd.Dock = (DockStyle)resources.GetObject("textBoxVarAdd.Dock");
            textBoxVarAdd.Enabled = (bool)resources.GetObject("textBoxVarAdd.Enabled");
            textBoxVarAdd.Font = (Font)resources.GetObject("textBoxVarAdd.Font");
            textBoxVarAdd.ImeMode = (ImeMode)resources.GetObject("textBoxVarAdd.ImeMode");
            textBoxVarAdd.Location = (Point)resources.GetObject("textBoxVarAdd.Location");
            textBoxVarAdd.MaxLength = (int)resources.GetObject("textBoxVarAdd.MaxLength");
            textBoxVarAdd.Multiline = (bool)resources.GetObject("textBoxVarAdd.Multiline");
            textBoxVarAdd.Name = "textBoxVarAdd";
            textBoxVarAdd.PasswordChar = (char)resources.GetObject("textBoxVarAdd.PasswordChar");
            textBoxVarAdd.ReadOnly = true;
            textBoxVarAdd.RightToLeft = (RightToLeft)resources.GetObject("textBoxVarAdd.RightToLeft");
            textBoxVarAdd.ScrollBars = (ScrollBars)resources.GetObject("textBoxVarAdd.ScrollBars");
            textBoxVarAdd.Size = (Size)resources.GetObject("textBoxVarAdd.Size");
            textBoxVarAdd.TabIndex = (int)resources.GetObject("textBoxVarAdd.TabIndex");
            textBoxVarAdd.Text = resources.GetString("textBoxVarAdd.Text");
            textBoxVarAdd.TextAlign = (HorizontalAlignment)resources.GetObject("textBoxVarAdd.TextAlign");
            toolTipVar.SetToolTip(textBoxVarAdd, resources.GetString("textBoxVarAdd.ToolTip"));
            textBoxVarAdd.Visible = (bool)resources.GetObject("textBoxVarAdd.Visible");
            textBoxVarAdd.WordWrap = (bool)resources.GetObject("textBoxVarAdd.WordWrap");
            textBoxVarAdd.TextChanged += textBoxVarAdd_TextChanged;
            buttonVarAdd.AccessibleDescription = resources.GetString("buttonVarAdd.AccessibleDescription");
            buttonVarAdd.AccessibleName = resources.GetString("buttonVarAdd.AccessibleName");
            buttonVarAdd.Anchor = (AnchorStyles)resources.GetObject("buttonVarAdd.Anchor");
            buttonVarAdd.BackgroundImage = (Image)resources.GetObject("buttonVarAdd.BackgroundImage");
            buttonVarAdd.Dock = (DockStyle)resources.GetObject("buttonVarAdd.Dock");
            buttonVarAdd.Enabled = (bool)resources.GetObject("buttonVarAdd.Enabled");
            buttonVarAdd.FlatStyle = (FlatStyle)resources.GetObject("buttonVarAdd.FlatStyle");
            buttonVarAdd.Font = (Font)resources.GetObject("buttonVarAdd.Font");
            buttonVarAdd.Image = (Image)resources.GetObject("buttonVarAdd.Image");
            buttonVarAdd.ImageAlign = (ContentAlignment)resources.GetObject("buttonVarAdd.ImageAlign");
            buttonVarAdd.ImageIndex = (int)resources.GetObject("buttonVarAdd.ImageIndex");
            buttonVarAdd.ImeMode = (ImeMode)resources.GetObject("buttonVarAdd.ImeMode");
            buttonVarAdd.Location = (Point)resources.GetObject("buttonVarAdd.Location");
            buttonVarAdd.Name = "buttonVarAdd";
            buttonVarAdd.RightToLeft = (RightToLeft)resources.GetObject("buttonVarAdd.RightToLeft");
            buttonVarAdd.Size = (Size)resources.GetObject("buttonVarAdd.Size");
            buttonVarAdd.TabIndex = (int)resources.GetObject("buttonVarAdd.TabIndex");
            buttonVarAdd.Text = resources.GetString("buttonVarAdd.Text");
            buttonVarAdd.TextAlign = (ContentAlignment)resources.GetObject("buttonVarAdd.TextAlign");
            toolTipVar.SetToolTip(buttonVarAdd, resources.GetString("buttonVarAdd.ToolTip"));
            buttonVarAdd.Visible = (bool)resources.GetObject("buttonVarAdd.Visible");
            buttonVarAdd.Click += buttonVarAdd_Click;
            comboBoxAdd.AccessibleDescription = resources.GetString("comboBoxAdd.AccessibleDescription");
            comboBoxAdd.AccessibleName = resources.GetString("comboBoxAdd.AccessibleName");
            comboBoxAdd.Anchor = (AnchorStyles)resources.GetObject("comboBoxAdd.Anchor");
            comboBoxAdd.BackgroundImage = (Image)resources.GetObject("comboBoxAdd.BackgroundImage");
            comboBoxAdd.Dock = (DockStyle)resources.GetObject("comboBoxAdd.Dock");
            comboBoxAdd.Enabled = (bool)resources.GetObject("comboBoxAdd.Enabled");
            comboBoxAdd.Font = (Font)resources.GetObject("comboBoxAdd.Font");
            comboBoxAdd.ImeMode = (ImeMode)resources.GetObject("comboBoxAdd.ImeMode");
            comboBoxAdd.IntegralHeight = (bool)resources.GetObject("comboBoxAdd.IntegralHeight");
            comboBoxAdd.ItemHeight = (int)resources.GetObject("comboBoxAdd.ItemHeight");
            comboBoxAdd.Items.AddRange(new object[]
			{
				resources.GetString("comboBoxAdd.Items"),
				resources.GetString("comboBoxAdd.Items1"),
				resources.GetString("comboBoxAdd.Items2"),
				resources.GetString("comboBoxAdd.Items3"),
				resources.GetString("comboBoxAdd.Items4"),
				resources.GetString("comboBoxAdd.Items5"),
				resources.GetString("comboBoxAdd.Items6"),
				resources.GetString("comboBoxAdd.Items7")
			});
            comboBoxAdd.Location = (Point)resources.GetObject("comboBoxAdd.Location");
            comboBoxAdd.MaxDropDownItems = (int)resources.GetObject("comboBoxAdd.MaxDropDownItems");
            comboBoxAdd.MaxLength = (int)resources.GetObject("comboBoxAdd.MaxLength");
            comboBoxAdd.Name = "comboBoxAdd";
            comboBoxAdd.RightToLeft = (RightToLeft)resources.GetObject("comboBoxAdd.RightToLeft");
            comboBoxAdd.Size = (Size)resources.GetObject("comboBoxAdd.Size");
            comboBoxAdd.TabIndex = (int)resources.GetObject("comboBoxAdd.TabIndex");
            comboBoxAdd.Text = resources.GetString("comboBoxAdd.Text");
            toolTipVar.SetToolTip(comboBoxAdd, resources.GetString("comboBoxAdd.ToolTip"));
            comboBoxAdd.Visible = (bool)resources.GetObject("comboBoxAdd.Visible");
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScaleBaseSize = (Size)resources.GetObject("$this.AutoScaleBaseSize");
            AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
            AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            ClientSize = (Size)resources.GetObject("$this.ClientSize");
            Controls.Add(groupBoxAddTime);
            Controls.Add(groupBoxTime);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Enabled = (bool)resources.GetObject("$this.Enabled");
            Font = (Font)resources.GetObject("$this.Font");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
            Location = (Point)resources.GetObject("$this.Location");
            MaximizeBox = false;
            MaximumSize = (Size)resources.GetObject("$this.MaximumSize");
            MinimizeBox = false;
            MinimumSize = (Size)resources.GetObject("$this.MinimumSize");
            Name = "FFunctionAddTime";
            RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
            ShowInTaskbar = false;
            StartPosition = (FormStartPosition)resources.GetObject("$this.StartPosition");
            Text = resources.GetString("$this.Text");
            toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
            Click += buttonVarTime_Click;
            Load += FFunctionAddTime_Load;
            groupBoxTime.ResumeLayout(performLayout: false);
            groupBoxAddTime.ResumeLayout(performLayout: false);
            numericUpDownAdd.EndInit();
            ResumeLayout(performLayout: false);
        }

		/// <summary>
		/// The transaction started here stays open until OK commits or a cancel or close rolls it
		/// back. Each stored field is applied only when it is non-null and non-empty.
		/// </summary>
		private void FFunctionAddTime_Load(object sender, EventArgs e)
		{
			m_variable.StartTransaction();
			string varTime = ((SDBFunctionAddTime)m_variable.run).VarTime;
			if (varTime != null && "" != varTime)
			{
				textBoxVarTime.Text = SDBFunction.VarNameAndTitle(varTime, m_study);
			}
			varTime = ((SDBFunctionAddTime)m_variable.run).CstTime;
			if (varTime != null && "" != varTime)
			{
				// CstTime holds a short date, a space and a long time in the current culture (see
				// OK), so DateTime.Parse reads it back as one value; each picker then shows only
				// its own part.
				datePickerTime.Value = DateTime.Parse(varTime);
				timePickerTime.Value = DateTime.Parse(varTime);
				datePickerTime.Checked = true;
				timePickerTime.Enabled = true;
			}
			varTime = ((SDBFunctionAddTime)m_variable.run).VarAdd;
			if (varTime != null && "" != varTime)
			{
				textBoxVarAdd.Text = SDBFunction.VarNameAndTitle(varTime, m_study);
				// A stored amount variable locks the numeric box, so the dialog opens in variable
				// mode rather than constant mode.
				numericUpDownAdd.ReadOnly = true;
			}
			else
			{
				numericUpDownAdd.Value = ((SDBFunctionAddTime)m_variable.run).CstAdd;
			}
			varTime = ((SDBFunctionAddTime)m_variable.run).AddUnit;
			if (varTime != null && "" != varTime)
			{
				comboBoxAdd.Text = varTime;
			}
		}

		/// <summary>
		/// The time source is limited to single-dimension TEXT variables; the chooser preselects
		/// the current variable only if its name is still a key in the study's variable table.
		/// </summary>
		private void buttonVarTime_Click(object sender, EventArgs e)
		{
			FChooseVariable fChooseVariable;
			ArrayList variableTypes = new ArrayList();
			variableTypes.Add(EVariableType.TEXT);
			string varName = "";
			if ("" != textBoxVarTime.Text)
			{
				varName = SDBFunction.VarNameWithoutTitle(textBoxVarTime.Text);
			}
			if ("" != varName && m_study.variablesHT.ContainsKey(varName))
			{
				fChooseVariable = new FChooseVariable(m_variable, varName, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				fChooseVariable = new FChooseVariable(m_variable, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			if (fChooseVariable.ShowDialog() == DialogResult.OK && fChooseVariable.listViewVariables.SelectedIndices.Count > 0)
			{
				ListViewItem lvi = fChooseVariable.listViewVariables.Items[fChooseVariable.listViewVariables.SelectedIndices[0]];
				if (fChooseVariable.IsMoreThanOneDimension(lvi))
				{
					SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
					return;
				}
				varName = SDBFunction.VarNameWithoutTitle(fChooseVariable.GetVariableNameWithoutDimension(lvi));
				m_variable.study.GetVariable(varName);
				textBoxVarTime.Text = fChooseVariable.GetVariableNameAndTitle(lvi);
				// Unchecking the date constant keeps the dialog showing a single time source,
				// since OK prefers the variable text anyway.
				datePickerTime.Checked = false;
				timePickerTime.Enabled = false;
				m_modified = true;
			}
		}

		/// <summary>
		/// Same flow as the time chooser, but limited to SIMPLE variables; picking one fires
		/// TextChanged, which zeroes and locks the numeric box.
		/// </summary>
		private void buttonVarAdd_Click(object sender, EventArgs e)
		{
			FChooseVariable fChooseVariable;
			ArrayList variableTypes = new ArrayList();
			variableTypes.Add(EVariableType.SIMPLE);
			string varName = "";
			if ("" != textBoxVarAdd.Text)
			{
				varName = SDBFunction.VarNameWithoutTitle(textBoxVarAdd.Text);
			}
			if ("" != varName && m_study.variablesHT.ContainsKey(varName))
			{
				fChooseVariable = new FChooseVariable(m_variable, varName, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				fChooseVariable = new FChooseVariable(m_variable, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			if (fChooseVariable.ShowDialog() == DialogResult.OK && fChooseVariable.listViewVariables.SelectedIndices.Count > 0)
			{
				ListViewItem lvi = fChooseVariable.listViewVariables.Items[fChooseVariable.listViewVariables.SelectedIndices[0]];
				if (fChooseVariable.IsMoreThanOneDimension(lvi))
				{
					SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
					return;
				}
				varName = SDBFunction.VarNameWithoutTitle(fChooseVariable.GetVariableNameWithoutDimension(lvi));
				m_variable.study.GetVariable(varName);
				textBoxVarAdd.Text = fChooseVariable.GetVariableNameAndTitle(lvi);
				m_modified = true;
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// run is replaced by a brand-new ADDTIME function, so any field not set below keeps
			// that object's defaults instead of its previous value.
			m_variable.run = SDBFunction.newFunction(EFunctionType.ADDTIME, m_variable);
			if ("" != textBoxVarTime.Text)
			{
				((SDBFunctionAddTime)m_variable.run).VarTime = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVarTime.Text);
			}
			else if (datePickerTime.Checked)
			{
				((SDBFunctionAddTime)m_variable.run).CstTime = datePickerTime.Value.ToShortDateString();
				// The constant time is stored as date text plus time text, the form Load parses
				// back.
				SDBFunctionAddTime function = (SDBFunctionAddTime)m_variable.run;
				function.CstTime = function.CstTime + " " + timePickerTime.Value.ToLongTimeString();
			}
			else
			{
				string question = FMain.message("Warning.NoTimeVariableOrConstChoosen");
				string title = FMain.message("Warning.SaveAsIs");
				if (MessageBox.Show(this, question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				{
					// Clearing DialogResult stops the OK button's preset result from closing the
					// form, so the user stays in the dialog with the transaction still open; the
					// same holds at every such return below.
					base.DialogResult = DialogResult.None;
					return;
				}
			}
			// A chosen amount variable wins over the numeric box; CstAdd is still saved from the
			// box, which TextChanged has set to zero.
			if ("" != textBoxVarAdd.Text)
			{
				((SDBFunctionAddTime)m_variable.run).VarAdd = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVarAdd.Text);
				if ("" != comboBoxAdd.Text)
				{
					((SDBFunctionAddTime)m_variable.run).AddUnit = SDBFunction.VarNameWithoutTitleOccurOK(comboBoxAdd.Text);
				}
				else
				{
					string question = FMain.message("Warning.NoAddUnitChoosen");
					string title = FMain.message("Warning.SaveAsIs");
					if (MessageBox.Show(this, question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					{
						base.DialogResult = DialogResult.None;
						return;
					}
				}
				((SDBFunctionAddTime)m_variable.run).CstAdd = (int)numericUpDownAdd.Value;
			}
			else if (numericUpDownAdd.Value != decimal.Zero)
			{
				// A zero constant with no variable counts as no amount at all and falls to the
				// last warning, so a nonzero constant is what needs a unit.
				if ("" != comboBoxAdd.Text)
				{
					((SDBFunctionAddTime)m_variable.run).AddUnit = SDBFunction.VarNameWithoutTitleOccurOK(comboBoxAdd.Text);
				}
				else
				{
					string question = FMain.message("Warning.NoAddUnitChoosen");
					string title = FMain.message("Warning.SaveAsIs");
					if (MessageBox.Show(this, question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					{
						base.DialogResult = DialogResult.None;
						return;
					}
				}
				((SDBFunctionAddTime)m_variable.run).CstAdd = (int)numericUpDownAdd.Value;
			}
			else
			{
				string question = FMain.message("Warning.NoAddVariableOrConstChoosen");
				string title = FMain.message("Warning.SaveAsIs");
				if (MessageBox.Show(this, question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				{
					base.DialogResult = DialogResult.None;
					return;
				}
			}
			// The table is cleared first so variables used only by the previous definition no
			// longer count as used by this one.
			m_variable.VarsUsedHT.Clear();
			m_variable.AddToVarsUsed(textBoxVarTime.Text);
			m_variable.AddToVarsUsed(textBoxVarAdd.Text);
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

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// The confirmation is shown only when something was edited; an unedited dialog rolls
			// back and closes at once.
			string question = FMain.message("Warning.Quit.AskConfirmation");
			string title = FMain.message("Warning.CancelModifications");
			if (m_modified && MessageBox.Show(this, question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				base.DialogResult = DialogResult.None;
				return;
			}
			m_variable.Rollback();
			Close();
		}

		private void datePickerTime_MouseUp(object sender, MouseEventArgs e)
		{
			// Toggling the date's check box turns the time constant on or off, and clearing the
			// variable text makes the constant the only time source.
			timePickerTime.Enabled = datePickerTime.Checked;
			textBoxVarTime.Text = "";
			m_modified = true;
		}

		private void numericUpDownAdd_MouseUp(object sender, MouseEventArgs e)
		{
			// Clicking the number switches the amount back to constant mode by dropping the
			// variable and unlocking the box.
			textBoxVarAdd.Text = "";
			numericUpDownAdd.ReadOnly = false;
			m_modified = true;
		}

		private void textBoxVarAdd_TextChanged(object sender, EventArgs e)
		{
			// Any variable name zeroes and locks the constant, so only one amount source is ever
			// shown; an empty text leaves the box as it is.
			if (textBoxVarAdd.Text != "")
			{
				numericUpDownAdd.ReadOnly = true;
				numericUpDownAdd.Value = decimal.Zero;
			}
			m_modified = true;
		}
	}
}
