/*
 * A modal dialog that lists the study's BASE variables, each followed by its occurrences when its
 * dimension is over 1. Double-clicking an entry appends it to the request's universe, separated by
 * a space, and copies the result into the caller's text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Study;

namespace Sytaria.Requests
{
	/// <summary>
	/// Description of FRequestUniversDlg.
	/// </summary>
	public class FRequestUniversDlg : System.Windows.Forms.Form
	{
		private SDBListViewUniversVariables listViewVariables;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button buttonClose;
		private SDBRequest m_request;
		private TextBox m_textBoxUnivers;
		
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Every occurrence row follows its variable's row, and the last occurrence row of each
		/// multi-dimension variable has last set to true.
		/// </summary>
		public FRequestUniversDlg(SDBRequest request, TextBox textBoxUnivers)
		{
			InitializeComponent();

			ListViewItem item;
			
			foreach (SDBVariable variable in request.study.variables)
			{
				if (variable.type == EVariableType.BASE)
				{
					item = listViewVariables.Items.Add("");
					item.Tag = new SDBUniversVariableWrapper(listViewVariables, variable, SDBUniversVariableTemplate.Get());
					
					if (variable.dimension > 1)
					{
						foreach (SDBOccurence occurence in variable.occurences)
						{
							item = listViewVariables.Items.Add("");
							item.Tag = new SDBUniversVariableOccurenceWrapper(listViewVariables, occurence, SDBUniversVariableOccurenceTemplate.Get());
						}
						
						((SDBUniversVariableOccurenceWrapper) item.Tag).last = true;
					}
				}
			}
			
			listViewVariables.Focus();
			
			// The double-click handler writes to both of these stored references.
			m_request = request;
			m_textBoxUnivers = textBoxUnivers;
		}

		/// <summary>
		/// ShowDialog blocks until the form closes; buttonClose returns Cancel, and as the
		/// CancelButton it also answers Escape.
		/// </summary>
		public DialogResult Display()
		{
			return ShowDialog();
		}
		
		/// <summary>
		/// An occurrence gives name&lt;key&gt;, and a variable gives its column 1 value. With
		/// universe "A", picking Q&lt;2&gt; gives "A Q&lt;2&gt;"; a null or empty universe becomes
		/// just "Q&lt;2&gt;".
		/// </summary>
		void listViewVariables_DoubleClick(object sender, EventArgs e)
		{
			if (listViewVariables.SelectedItems.Count > 0)
			{
				string univers = "";
				SDBListView.SDBListViewItemWrapper w = (SDBListView.SDBListViewItemWrapper) listViewVariables.SelectedItems[0].Tag;
				if (w is SDBUniversVariableOccurenceWrapper)
				{
					SDBOccurence occurence = (SDBOccurence) ((SDBUniversVariableOccurenceWrapper) w).data;
					univers = occurence.variable.name + "<" + occurence.key + ">";

				}
				else
				{
					univers = ((SDBUniversVariableWrapper) w).GetValue(1).ToString();
				}
				
				if (m_request.universe != null && m_request.universe != "")
					m_request.universe += " " + univers;
				else
					m_request.universe = univers;
				
				m_textBoxUnivers.Text = m_request.universe;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRequestUniversDlg));
			this.listViewVariables = new Sytaria.Requests.SDBListViewUniversVariables();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewVariables
			// 
			this.listViewVariables.AllowReplace = true;
			resources.ApplyResources(this.listViewVariables, "listViewVariables");
			this.listViewVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3});
			this.listViewVariables.DeleteTagEvent = null;
			this.listViewVariables.Find = null;
			this.listViewVariables.FullRowSelect = true;
			this.listViewVariables.MeasureItem = null;
			this.listViewVariables.Name = "listViewVariables";
			this.listViewVariables.NewTagEvent = null;
			this.listViewVariables.selectedColumn = 0;
			this.listViewVariables.UseCompatibleStateImageBehavior = false;
			this.listViewVariables.View = System.Windows.Forms.View.Details;
			this.listViewVariables.DoubleClick += new System.EventHandler(this.listViewVariables_DoubleClick);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// FRequestUniversDlg
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ControlBox = false;
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.listViewVariables);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FRequestUniversDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
