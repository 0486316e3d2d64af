/*
 * Edits the CSV input function attached to a variable inside a transaction on that variable.
 * Display takes the variable from the list view item and shows the dialog modally. Load opens the
 * transaction, fills the controls from any existing SDBFunctionInputCsv in run, and enables
 * controls by the variable's dimension and type and the study's record types. OK builds a fresh
 * function from every control, sets the variable size and commits; Cancel rolls back; Display's
 * finally rolls back whatever is still open. Record types are filtered on each key press, then
 * checked for format, existence and duplicates when the box loses focus.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using SDBListView;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Utils;
namespace Sytaria.Study
{
	/// <summary>
	/// Editor dialog for the CSV input function of a variable.
	/// </summary>
	public class FFunctionInputCsvDlg : SDBListViewButtonEditorDlg
	{
		#region Graphical objects

		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.RadioButton radioButtonValue;
		private System.Windows.Forms.RadioButton radioButtonRank;
		private System.Windows.Forms.GroupBox groupBoxRecords;
		private System.Windows.Forms.Label labelRecordTypes;
		private System.Windows.Forms.CheckBox checkBoxSpacesToZero;
		private System.Windows.Forms.GroupBox groupBoxByValue;
		private System.Windows.Forms.Label labelValuesStep;
		private System.Windows.Forms.Label labelNumberOfValues;
		#endregion
		
		#region Attributes
		
		private SDBVariable m_variable;
		/// <summary>
		/// True from StartTransaction in Load until Commit or Rollback; each path clears it before
		/// or after closing so the transaction is ended exactly once.
		/// </summary>
		private bool m_transactionOpen=false;
		private System.Windows.Forms.TextBox textBoxRecordTypes;
		private System.Windows.Forms.NumericUpDown numericUpDownNumberOfValues;
		private System.Windows.Forms.NumericUpDown numericUpDownValuesStep;
		private System.Windows.Forms.Label labelOccurStep;
		private System.Windows.Forms.NumericUpDown numericUpDownOccurStep;
		private System.Windows.Forms.GroupBox groupBoxMultiResponses; 
		private System.Windows.Forms.NumericUpDown numericUpDownField;
		private System.Windows.Forms.Label labelFieldNumber;
		private System.Windows.Forms.CheckBox checkBoxOneValuePerColumn;
		private System.ComponentModel.Container components = null;

		#endregion
		
		#region Constructors
		public FFunctionInputCsvDlg()
		{
			InitializeComponent();
			// Display reassigns m_variable from the list view item before showing the dialog, so
			// this value is replaced for every display.
			m_variable=(SDBVariable)m_object;
		}
		#endregion


		#region Destructor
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
		#endregion

		#region Members
		/// <summary>
		/// Displays the dialog for the given list view item
		/// </summary>
		public override DialogResult Display(object v)
		{
			// A wrapper whose data is not an SDBVariable throws here, before any transaction is
			// started.
			m_variable=(SDBVariable)((SDBListViewItemWrapper)v).data;
			try
			{
				return ShowDialog();
			}
			finally
			{
				// Runs whenever ShowDialog returns or throws; the flag is still set if the form
				// was closed without OK or Cancel, or if Commit threw.
				if (m_transactionOpen)
				{
					m_transactionOpen=false;
					m_variable.Rollback();
				}
			}
		}
		
		#endregion
	
		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFunctionInputCsvDlg));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxMultiResponses = new System.Windows.Forms.GroupBox();
			this.checkBoxOneValuePerColumn = new System.Windows.Forms.CheckBox();
			this.radioButtonRank = new System.Windows.Forms.RadioButton();
			this.radioButtonValue = new System.Windows.Forms.RadioButton();
			this.groupBoxRecords = new System.Windows.Forms.GroupBox();
			this.numericUpDownField = new System.Windows.Forms.NumericUpDown();
			this.labelFieldNumber = new System.Windows.Forms.Label();
			this.textBoxRecordTypes = new System.Windows.Forms.TextBox();
			this.labelRecordTypes = new System.Windows.Forms.Label();
			this.checkBoxSpacesToZero = new System.Windows.Forms.CheckBox();
			this.groupBoxByValue = new System.Windows.Forms.GroupBox();
			this.numericUpDownValuesStep = new System.Windows.Forms.NumericUpDown();
			this.labelValuesStep = new System.Windows.Forms.Label();
			this.labelNumberOfValues = new System.Windows.Forms.Label();
			this.numericUpDownNumberOfValues = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownOccurStep = new System.Windows.Forms.NumericUpDown();
			this.labelOccurStep = new System.Windows.Forms.Label();
			this.groupBoxMultiResponses.SuspendLayout();
			this.groupBoxRecords.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownField)).BeginInit();
			this.groupBoxByValue.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValuesStep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOccurStep)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBoxMultiResponses
			// 
			resources.ApplyResources(this.groupBoxMultiResponses, "groupBoxMultiResponses");
			this.groupBoxMultiResponses.Controls.Add(this.checkBoxOneValuePerColumn);
			this.groupBoxMultiResponses.Controls.Add(this.radioButtonRank);
			this.groupBoxMultiResponses.Controls.Add(this.radioButtonValue);
			this.groupBoxMultiResponses.Name = "groupBoxMultiResponses";
			this.groupBoxMultiResponses.TabStop = false;
			this.groupBoxMultiResponses.Enter += new System.EventHandler(this.groupBoxMultiResponses_Enter);
			// 
			// checkBoxOneValuePerColumn
			// 
			resources.ApplyResources(this.checkBoxOneValuePerColumn, "checkBoxOneValuePerColumn");
			this.checkBoxOneValuePerColumn.Name = "checkBoxOneValuePerColumn";
			this.checkBoxOneValuePerColumn.CheckedChanged += new System.EventHandler(this.checkBoxOneValuePerColumn_CheckedChanged);
			// 
			// radioButtonRank
			// 
			resources.ApplyResources(this.radioButtonRank, "radioButtonRank");
			this.radioButtonRank.Name = "radioButtonRank";
			this.radioButtonRank.CheckedChanged += new System.EventHandler(this.radioButtonRank_CheckedChanged);
			// 
			// radioButtonValue
			// 
			resources.ApplyResources(this.radioButtonValue, "radioButtonValue");
			this.radioButtonValue.Checked = true;
			this.radioButtonValue.Name = "radioButtonValue";
			this.radioButtonValue.TabStop = true;
			this.radioButtonValue.CheckedChanged += new System.EventHandler(this.radioButtonValue_CheckedChanged);
			// 
			// groupBoxRecords
			// 
			resources.ApplyResources(this.groupBoxRecords, "groupBoxRecords");
			this.groupBoxRecords.Controls.Add(this.numericUpDownField);
			this.groupBoxRecords.Controls.Add(this.labelFieldNumber);
			this.groupBoxRecords.Controls.Add(this.textBoxRecordTypes);
			this.groupBoxRecords.Controls.Add(this.labelRecordTypes);
			this.groupBoxRecords.Name = "groupBoxRecords";
			this.groupBoxRecords.TabStop = false;
			// 
			// numericUpDownField
			// 
			resources.ApplyResources(this.numericUpDownField, "numericUpDownField");
			this.numericUpDownField.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.numericUpDownField.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownField.Name = "numericUpDownField";
			this.numericUpDownField.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// labelFieldNumber
			// 
			resources.ApplyResources(this.labelFieldNumber, "labelFieldNumber");
			this.labelFieldNumber.Name = "labelFieldNumber";
			// 
			// textBoxRecordTypes
			// 
			resources.ApplyResources(this.textBoxRecordTypes, "textBoxRecordTypes");
			this.textBoxRecordTypes.Name = "textBoxRecordTypes";
			this.textBoxRecordTypes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRecordTypes_KeyPress);
			this.textBoxRecordTypes.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRecordTypes_Validating);
			// 
			// labelRecordTypes
			// 
			resources.ApplyResources(this.labelRecordTypes, "labelRecordTypes");
			this.labelRecordTypes.Name = "labelRecordTypes";
			// 
			// checkBoxSpacesToZero
			// 
			resources.ApplyResources(this.checkBoxSpacesToZero, "checkBoxSpacesToZero");
			this.checkBoxSpacesToZero.Name = "checkBoxSpacesToZero";
			// 
			// groupBoxByValue
			// 
			resources.ApplyResources(this.groupBoxByValue, "groupBoxByValue");
			this.groupBoxByValue.Controls.Add(this.numericUpDownValuesStep);
			this.groupBoxByValue.Controls.Add(this.labelValuesStep);
			this.groupBoxByValue.Controls.Add(this.labelNumberOfValues);
			this.groupBoxByValue.Controls.Add(this.numericUpDownNumberOfValues);
			this.groupBoxByValue.Name = "groupBoxByValue";
			this.groupBoxByValue.TabStop = false;
			// 
			// numericUpDownValuesStep
			// 
			resources.ApplyResources(this.numericUpDownValuesStep, "numericUpDownValuesStep");
			this.numericUpDownValuesStep.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.numericUpDownValuesStep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownValuesStep.Name = "numericUpDownValuesStep";
			this.numericUpDownValuesStep.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// labelValuesStep
			// 
			resources.ApplyResources(this.labelValuesStep, "labelValuesStep");
			this.labelValuesStep.Name = "labelValuesStep";
			// 
			// labelNumberOfValues
			// 
			resources.ApplyResources(this.labelNumberOfValues, "labelNumberOfValues");
			this.labelNumberOfValues.Name = "labelNumberOfValues";
			// 
			// numericUpDownNumberOfValues
			// 
			resources.ApplyResources(this.numericUpDownNumberOfValues, "numericUpDownNumberOfValues");
			this.numericUpDownNumberOfValues.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.numericUpDownNumberOfValues.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownNumberOfValues.Name = "numericUpDownNumberOfValues";
			this.numericUpDownNumberOfValues.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// numericUpDownOccurStep
			// 
			resources.ApplyResources(this.numericUpDownOccurStep, "numericUpDownOccurStep");
			this.numericUpDownOccurStep.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.numericUpDownOccurStep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownOccurStep.Name = "numericUpDownOccurStep";
			this.numericUpDownOccurStep.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// labelOccurStep
			// 
			resources.ApplyResources(this.labelOccurStep, "labelOccurStep");
			this.labelOccurStep.Name = "labelOccurStep";
			// 
			// FFunctionInputCsvDlg
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.groupBoxByValue);
			this.Controls.Add(this.checkBoxSpacesToZero);
			this.Controls.Add(this.labelOccurStep);
			this.Controls.Add(this.groupBoxRecords);
			this.Controls.Add(this.groupBoxMultiResponses);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.numericUpDownOccurStep);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FFunctionInputCsvDlg";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FFunctionInputCsvDlg_Load);
            this.groupBoxMultiResponses.ResumeLayout(false);
			this.groupBoxRecords.ResumeLayout(false);
			this.groupBoxRecords.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownField)).EndInit();
			this.groupBoxByValue.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValuesStep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOccurStep)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region Callbacks
		private void FFunctionInputCsvDlg_Load(object sender, System.EventArgs e)
		{ 
			bool exists=false;
			// Opens the transaction closed by Commit on OK or Rollback on Cancel; any other way
			// of closing the dialog rolls it back in Display.
			m_variable.StartTransaction();
			m_transactionOpen=true;
			// A non-null run is taken to be an SDBFunctionInputCsv; every cast below throws
			// otherwise.
			if (m_variable.run!=null)
			{ // displays existent function
				exists=true;
				numericUpDownField.Value=((SDBFunctionInputCsv)m_variable.run).Field;
			}
			// With dimension 1 the occurrence step stays at its default 1, and OK still stores
			// that value.
			if (m_variable.dimension > 1)
			{
				if (exists) numericUpDownOccurStep.Value=((SDBFunctionInputCsv)m_variable.run).OccurStep;
			}
			else
			{ // if variable not categorical, occurence step not available
				numericUpDownOccurStep.Enabled			=false;
				labelOccurStep.Enabled					=false;
			}

			// Both stored branches load the same values; only rank mode ties the count and step
			// controls to the one-value-per-column box. With no stored function the designer's
			// value mode stays checked.
			if (EVariableType.MULTIPLE==m_variable.type)
			{ // if variable multiple field
				if (exists)
					if (true==((SDBFunctionInputCsv)m_variable.run).ByValue)
					{
						radioButtonValue.Checked			=true;
						numericUpDownNumberOfValues.Value	=((SDBFunctionInputCsv)m_variable.run).NbValues;
						numericUpDownValuesStep.Value		=((SDBFunctionInputCsv)m_variable.run).ValueStep;
						checkBoxOneValuePerColumn.Checked	=((SDBFunctionInputCsv)m_variable.run).OneValuePerColumn;
						checkBoxSpacesToZero.Enabled=false;
					}
					else
					{
						radioButtonRank.Checked				=true;
						numericUpDownNumberOfValues.Value	=((SDBFunctionInputCsv)m_variable.run).NbValues;
						numericUpDownValuesStep.Value		=((SDBFunctionInputCsv)m_variable.run).ValueStep;
						checkBoxOneValuePerColumn.Checked	=((SDBFunctionInputCsv)m_variable.run).OneValuePerColumn;
						numericUpDownNumberOfValues.Enabled =checkBoxOneValuePerColumn.Checked;
						numericUpDownValuesStep.Enabled		=checkBoxOneValuePerColumn.Checked;
						labelValuesStep.Enabled				=checkBoxOneValuePerColumn.Checked;
						checkBoxSpacesToZero.Enabled=false;
					}
			}
			else
			{ // else multiple response disabled
				// The disabled controls keep their defaults and are still saved on OK, so a
				// non-multiple variable is saved with NbValues and size 1.
				groupBoxMultiResponses.Enabled			=false;
				groupBoxByValue.Enabled					=false;
				checkBoxSpacesToZero.Enabled=true;
			}
			
			// With no study record types the box is disabled and stays empty, so OK stores an
			// empty string.
			if ( 0 == m_variable.study.RecordTypes.Count)
			{ // no record types defined for study
				labelRecordTypes.Enabled				=false;
				textBoxRecordTypes.Enabled				=false;
			}
			else
			{ 
				if (exists) textBoxRecordTypes.Text=((SDBFunctionInputCsv)m_variable.run).RecordTypes;
			}
			// Runs after the multiple branch and overrides its enabling of spaces to zero for TEXT
			// and BASE variables.
			if (EVariableType.TEXT == m_variable.type ||EVariableType.BASE == m_variable.type) checkBoxSpacesToZero.Enabled=false;
			else 
			{
				if (exists) checkBoxSpacesToZero.Checked=((SDBFunctionInputCsv)m_variable.run).SpaceToZero;
			}
		}
			
		
		/// <summary>
		/// CheckedChanged fires on unchecking as well as checking, and this handler does not read
		/// Checked.
		/// </summary>
		private void radioButtonValue_CheckedChanged(object sender, System.EventArgs e)
		{ // keep all enabled
			numericUpDownNumberOfValues.Enabled	=true;
			numericUpDownValuesStep.Enabled		=true;
			labelValuesStep.Enabled				=true;
			// The box keeps its Checked state while disabled, and OK saves it in value mode too.
			checkBoxOneValuePerColumn.Enabled	=false;
		}

		private void radioButtonRank_CheckedChanged(object sender, System.EventArgs e)
		{ // if no digit per column, disable numbers of values
			// In rank mode, count and step are editable only with one value per column.
			numericUpDownNumberOfValues.Enabled	=checkBoxOneValuePerColumn.Checked;
			numericUpDownValuesStep.Enabled		=checkBoxOneValuePerColumn.Checked;
			labelValuesStep.Enabled				=checkBoxOneValuePerColumn.Checked;
			checkBoxOneValuePerColumn.Enabled	=true;
		}

		private void textBoxRecordTypes_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Digits, commas and control characters pass; anything else is swallowed, so typing
			// 3;5 gives 35.
			if (!Char.IsDigit(e.KeyChar)&&!Char.IsControl(e.KeyChar))
				if (!e.KeyChar.ToString().Equals(","))
					e.Handled = true;
			// if Escape is depressed, deletes all text in box
			if ((char)Keys.Escape == e.KeyChar) textBoxRecordTypes.Text="";
		}

		/// <summary>
		/// The regex accepts the empty string. It rejects 1,,2 and a trailing comma as in 1,. Since
		/// the comma is optional, 123456 also matches and is then checked as one number.
		/// </summary>
		private void textBoxRecordTypes_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// edit box format checking
			Regex regexRT = new Regex("^(\\d{1,5})?(,?(\\d{1,5}))*$");
			if (!regexRT.IsMatch(textBoxRecordTypes.Text))
			{
				SDBMessages.DisplayError(textBoxRecordTypes.Text,"FunctionInput.Errors.RecordTypesFormat");
				e.Cancel=true;
				return;
			}
			// check if all record types exist
			if (textBoxRecordTypes.Text!="") // record types specified
			{
				string[] parts=Regex.Split(textBoxRecordTypes.Text,",");// split in arrays
				SDBRecordTypesList studyRecordTypes=m_variable.study.RecordTypes;	// get study record types
				// member is ANDed with each part's found flag. Example: input 1,7 with study
				// record numbers 1 and 2 gives true for 1, then false for 7, so the input is
				// rejected.
				bool member=true;									// assume all record types exist
				bool found=false;
				foreach (string part in parts)						// for each string
				{
					try
					{
						int rt=Convert.ToInt32(part);
						foreach (SDBRecordType recordType in studyRecordTypes)	// for each study record type
						{
							if (rt==recordType.recordNumber) found=true;	// if a match, record type exists
						}
						member&=found;
						found=false;
					}
					catch(Exception ex) 
					{ 
						// A long digit run such as 123456789012 passes the regex but overflows
						// Int32; it is logged and counted as not a member.
						Logger.Error(ex.ToString()); member=false; 
					}
				}
				if (!member)
				{
					SDBMessages.DisplayError(textBoxRecordTypes.Text,"FunctionInput.Errors.RecordTypesMember");
					e.Cancel=true;
					return;
				}
				// check if some doubles exist
				int count1,count2;
				// Parts are compared as strings, so 1 and 01 are not reported as doubles though
				// both convert to 1.
				for (count1=0;count1<parts.Length;count1++)
				{
					string elem1=parts[count1];
					for (count2=0;count2<parts.Length;count2++)
					{
						if (count2 != count1)
						{
							string elem2=parts[count2];
							if (elem1==elem2)
							{
								SDBMessages.DisplayError(textBoxRecordTypes.Text,"FunctionInput.Errors.RecordTypesDouble");
								e.Cancel=true;
								return;
							}
						}
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// The flag is cleared first so Display's finally does not roll back a second time.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			m_transactionOpen=false;
			m_variable.Rollback();
			Close();
		}

		/// <summary>
		/// Ok button 
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// run is replaced by a new function even when one already existed. Every field is
			// copied from its control, disabled ones included.
			m_variable.run=SDBFunction.newFunction(EFunctionType.INPUTCSV,m_variable);	
			((SDBFunctionInputCsv)m_variable.run).Field			=(int)numericUpDownField.Value;
			((SDBFunctionInputCsv)m_variable.run).NbValues		=(int)numericUpDownNumberOfValues.Value;
			((SDBFunctionInputCsv)m_variable.run).SpaceToZero	=checkBoxSpacesToZero.Checked;
			((SDBFunctionInputCsv)m_variable.run).OccurStep		=(int)numericUpDownOccurStep.Value;
			((SDBFunctionInputCsv)m_variable.run).ByValue		=radioButtonValue.Checked;
			((SDBFunctionInputCsv)m_variable.run).OneValuePerColumn=checkBoxOneValuePerColumn.Checked;
			((SDBFunctionInputCsv)m_variable.run).RecordTypes	=textBoxRecordTypes.Text;
			((SDBFunctionInputCsv)m_variable.run).ValueStep		=(int)numericUpDownValuesStep.Value;
			// The size is taken from the number-of-values box even when that box is disabled.
			m_variable.size										=(int)numericUpDownNumberOfValues.Value;
			// If Commit throws, the flag stays set and Display's finally rolls the transaction
			// back.
			m_variable.Commit();
			m_transactionOpen=false;
			Close();
		}

		private void groupBoxMultiResponses_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Also fires when Load sets the box from the stored function, so the count and step
		/// enablement follows the stored value.
		/// </summary>
		private void checkBoxOneValuePerColumn_CheckedChanged(object sender, System.EventArgs e)
		{
			numericUpDownNumberOfValues.Enabled	=checkBoxOneValuePerColumn.Checked;
			numericUpDownValuesStep.Enabled		=checkBoxOneValuePerColumn.Checked;
			labelValuesStep.Enabled				=checkBoxOneValuePerColumn.Checked;
		}
		#endregion
	}
}
