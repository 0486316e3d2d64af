/*
 * Maps a text variable's value to its 1-based position among that variable's simple labels, and
 * provides a dialog to choose the text variable. The dialog offers TEXT variables of the same
 * dimension that precede the edited variable, and on OK writes the choice into the variable's
 * function. The function stores only the chosen name. PrivateBuild resolves that name, validates
 * the variable and builds the text-to-position table that the single-value and per-occurrence _Run
 * overrides read, so it has to succeed before either of them runs. The name is persisted as the
 * textVarName XML attribute.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Study;
using SDBListView;
using System;
using Sytaria.Utils;

namespace Sytaria.Functions.TmutS {
	/// <summary>
	/// Interface for <c>Tmut with Standardized text</c> function
	/// </summary>
	public class FFunctionTmutS : SDBListViewButtonEditorDlg {

		private SDBStudy m_study;
		private SDBVariable m_variable;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxTextVariable;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.TextBox textBox1;

		public FFunctionTmutS(object v) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			var wrapper = (SDBVariableDisplayWrapper)v;
			m_variable = (SDBVariable)wrapper.data;
			m_study = m_variable.study;
		}

		/// <summary>
		/// Scans study variables in order and stops at the edited variable, so only earlier TEXT
		/// variables with a matching dimension are listed.
		/// </summary>
		private void FFunctionTmutS_Load(object sender, EventArgs e) {
			// Populate list with valid variables
			foreach (SDBVariable sv in m_study.variables) {
				// We do not reference variables defined after us
				if (sv.name == m_variable.name)
					break;

				// Text, dimension
				if (sv.type == EVariableType.TEXT && sv.dimension == m_variable.dimension) {
					comboBoxTextVariable.Items.Add(sv.name);
				}
			}

			// Expand with current
			var f = m_variable.run as SDBFunctionTmutS;
			if (f != null) {
				// Select the current text variable so an OK click without a new choice keeps it.
				comboBoxTextVariable.SelectedItem = f.TextVariable;
			}
		}

		/// <summary>
		/// With nothing selected SelectedItem is null, so OK clears the stored text variable name.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e) {
			var f = m_variable.run as SDBFunctionTmutS;
			if (f != null) {
				f.TextVariable = comboBoxTextVariable.SelectedItem as string;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFunctionTmutS));
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxTextVariable = new System.Windows.Forms.ComboBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// comboBoxTextVariable
			// 
			resources.ApplyResources(this.comboBoxTextVariable, "comboBoxTextVariable");
			this.comboBoxTextVariable.FormattingEnabled = true;
			this.comboBoxTextVariable.Name = "comboBoxTextVariable";
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// FFunctionTmutS
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.comboBoxTextVariable);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FFunctionTmutS";
			this.Load += new System.EventHandler(this.FFunctionTmutS_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}

	/// <summary>
	/// Return invalid if no match or text is ""
	/// </summary>
	public class SDBFunctionTmutS : SDBFunction {

		protected string m_textVarName;

		protected SDBVariable m_textVariable;

		/// <summary>
		/// Maps label text to its 1-based position among the simple labels; it is filled by
		/// PrivateBuild and read by _Run.
		/// </summary>
		protected IDictionary<string, int> m_textToIndex;

		public string TextVariable {
			get { return m_textVarName; }
			set { m_textVarName = value; }
		}

		public SDBFunctionTmutS(SDBVariable variable) : base(variable) {

			// Base stuff is set in subclasses (so you know what you get)

			m_type = EFunctionType.TMUTS;
			m_name = "TmutS";
		}

		/// <summary>
		/// Records the referenced text variable once in used, keyed by its name, or reports the
		/// stored name through AddNotFound when the study has no such variable.
		/// </summary>
		override public void Parameters(Hashtable used, Hashtable notFound) {
			var textVariable = m_variable.study.GetVariable(m_textVarName);
			if (textVariable != null) {
				if (!used.Contains(textVariable.name)) {
					used.Add(textVariable.name, textVariable);
				}
			} else {
				AddNotFound(notFound, m_textVarName);
			}
		}

		protected override bool PrivateBuild() {
			// Build fails unless the named variable exists, is TEXT, has a format and has the same
			// dimension as the result.
			m_textVariable = m_variable.study.GetVariable(m_textVarName);
			// Validate
			if (m_textVariable == null || m_textVariable.type != EVariableType.TEXT || !m_textVariable.HasFormat() || m_textVariable.dimension != m_variable.dimension) {
				return false;
			}

			// Reverse of format, skip NA
			m_textToIndex = new Dictionary<string, int>();
			// Positions count only simple labels, starting at 1; e.g. simple labels Red and "Blue"
			// map Red to 1 and Blue to 2, after the quotes around Blue are stripped.
			int k = 1;
			foreach (SDBLabel l in m_textVariable.vLabels) {
				if (l.IsSimpleLabel()) {
					var v = l.values.Trim();
					// There should only be starting text delimiter
					if (v[0] == '"') {
						v = v.Substring(1, v.Length - 2);
					}
					// Dictionary.Add throws ArgumentException when two simple labels yield the
					// same text.
					m_textToIndex.Add(v, k++);
				}
			}
			return true;
		}

		public override string ToString() {
			return m_name + "(" + m_textVarName + ")";
		}

		public override void InitFrom(SDBFunction from) {
			// Only the name is copied; m_textVariable and the lookup table come from the next
			// PrivateBuild.
			var f = (SDBFunctionTmutS)from;
			base.InitFrom(from);
			m_textVarName = f.m_textVarName;
		}

		/// <summary>
		/// Reads only the name; type and code come from the subclass constructor.
		/// </summary>
		public override void Load(XmlNode xmlFunction) {
			// Text variable name
			m_textVarName = SDBXmlReader.GetString(xmlFunction, "textVarName");
		}

		public override void ToXML(System.Xml.XmlWriter xmlWriter) {
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			// Add Text variable name
			xmlWriter.WriteAttributeString("textVarName", m_textVarName);
			xmlWriter.WriteEndElement();
		}
	}

	/// <summary>
	/// Subclass == Simple
	/// </summary>
	public class SDBFunctionTmutSSimple : SDBFunctionTmutS {

		public SDBFunctionTmutSSimple(SDBVariable variable) : base(variable) {
			m_code = EFunctionCode.SIMPLE;
		}

		override protected void _Run() {
			if (m_textVariable.NA) {
				m_variable.NA = true;
				return;
			}
			int index;
			// A text value with no entry in the table yields NA rather than a position.
			if (m_textToIndex.TryGetValue(m_textVariable.currentValue[0] as string, out index)) {
				m_variable.NA = false;
				m_variable.currentValue[0] = index;
			} else {
				// term not found program sets to NA
				m_variable.NA = true;
			}
		}
	}

	/// <summary>
	/// Subclass == SimpleDim 
	/// </summary>
	public class SDBFunctionTmutSSimpleDim : SDBFunctionTmutS {

		public SDBFunctionTmutSSimpleDim(SDBVariable variable) : base(variable) {
			m_code = EFunctionCode.SIMPLEDIM;
		}

		override protected void _Run(int index) {
			// Each occurrence of the text variable feeds the same occurrence of the result, which
			// the equal-dimension check in PrivateBuild keeps in step.
			SDBOccurence currentOcc = (SDBOccurence)m_variable.occurences[index];
			SDBOccurence textOcc = (SDBOccurence)m_textVariable.occurences[index];
			if (textOcc.NA) {
				currentOcc.NA = true;
				return;
			}
			int ix;
			if (m_textToIndex.TryGetValue(textOcc.currentValue[0] as string, out ix)) {
				currentOcc.NA = false;
				currentOcc.currentValue[0] = ix;
			} else {
				// No match or NA
				currentOcc.NA = true;
			}
		}
	}
}
