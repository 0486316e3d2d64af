/*
 * A user control that hosts a four-column SDBListViewRecod (code, label, variable, recod) and
 * exposes the list and its headers read-only. SetVariable passes the variable to both the control
 * and the list, while the Variable setter sets only the control's field. Selecting a row copies
 * that row's third value into the text of an optional button passed to the constructor. Releasing
 * Insert in the list raises listViewRecodKeyUp.
 */
using Sytaria.Misc;
using Sytaria.Study;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Sytaria.Functions
{
    /// <summary>
    /// Provides the functionality for the creation of input editors for the recodification tab.
    /// </summary>
    public class SDBRecodEditor : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private SDBListViewRecod listViewRecod;
		private System.Windows.Forms.ColumnHeader columnHeaderCode;
		private System.Windows.Forms.ColumnHeader columnHeaderLabel;
		private System.Windows.Forms.ColumnHeader columnHeaderVariable;
		private System.Windows.Forms.ColumnHeader columnHeaderRecod;
		
		public Sytaria.Study.SDBVariable Variable
		{
			get
			{
				return m_variable;
			}
			set
			{
				m_variable=value;
			}
		}
		Sytaria.Study.SDBVariable m_variable;

		/// <summary>
		/// Null when the parameterless constructor is used; selection changes then update no
		/// button.
		/// </summary>
		private System.Windows.Forms.Button m_varToRecodButton = null; //U42404
		public SDBRecodEditor()
		{
			InitializeComponent();
		}
		//U42404
		public SDBRecodEditor(System.Windows.Forms.Button varToRecodButton)
		{
			InitializeComponent();
			m_varToRecodButton = varToRecodButton;
		}
		public SDBListViewRecod RecodList
		{ 
			get 
			{				
				return listViewRecod; 
			}
		}
		public System.Windows.Forms.ColumnHeader ColumnHeaderCode
		{
			get
			{
				return columnHeaderCode;
			}
		}
		public System.Windows.Forms.ColumnHeader ColumnHeaderLabel
		{
			get
			{
				return columnHeaderLabel;
			}
		}
		public System.Windows.Forms.ColumnHeader ColumnHeaderVariable
		{
			get
			{
				return columnHeaderVariable;
			}
		}
		public System.Windows.Forms.ColumnHeader ColumnHeaderRecod
		{
			get
			{
				return columnHeaderRecod;
			}
		}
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

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SDBRecodEditor));
			this.listViewRecod = new SDBListViewRecod();
			this.columnHeaderCode = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderLabel = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderVariable = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderRecod = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// columnHeaderCode
			// 
			this.columnHeaderCode.Text = ((string)(resources.GetObject("columnHeaderCode.Text")));
			this.columnHeaderCode.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderCode.TextAlign")));
			this.columnHeaderCode.Width = ((int)(resources.GetObject("columnHeaderCode.Width")));
			// 
			// columnHeaderLabel
			// 
			this.columnHeaderLabel.Text = ((string)(resources.GetObject("columnHeaderLabel.Text")));
			this.columnHeaderLabel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderLabel.TextAlign")));
			this.columnHeaderLabel.Width = ((int)(resources.GetObject("columnHeaderLabel.Width")));
			// 
			// columnHeaderVariable
			// 
			this.columnHeaderVariable.Text = ((string)(resources.GetObject("columnHeaderVariable.Text")));
			this.columnHeaderVariable.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderVariable.TextAlign")));
			this.columnHeaderVariable.Width = ((int)(resources.GetObject("columnHeaderVariable.Width")));
			// 
			// columnHeaderRecod
			// 
			this.columnHeaderRecod.Text = ((string)(resources.GetObject("columnHeaderRecod.Text")));
			this.columnHeaderRecod.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderRecod.TextAlign")));
			this.columnHeaderRecod.Width = ((int)(resources.GetObject("columnHeaderRecod.Width")));
			// 
			// listViewRecod
			// 
			this.listViewRecod.AccessibleDescription = ((string)(resources.GetObject("listViewRecod.AccessibleDescription")));
			this.listViewRecod.AccessibleName = ((string)(resources.GetObject("listViewRecod.AccessibleName")));
			this.listViewRecod.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewRecod.Alignment")));
			this.listViewRecod.AllowReplace = true;
			this.listViewRecod.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewRecod.Anchor")));
			this.listViewRecod.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewRecod.BackgroundImage")));
			this.listViewRecod.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeaderCode,
																							 this.columnHeaderLabel,
																							 this.columnHeaderVariable,
																							 this.columnHeaderRecod});
			this.listViewRecod.DeleteTagEvent = null;
			this.listViewRecod.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewRecod.Dock")));
			this.listViewRecod.Enabled = ((bool)(resources.GetObject("listViewRecod.Enabled")));
			this.listViewRecod.Find = null;
			this.listViewRecod.Font = ((System.Drawing.Font)(resources.GetObject("listViewRecod.Font")));
			this.listViewRecod.FullRowSelect = true;
			this.listViewRecod.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewRecod.ImeMode")));
			this.listViewRecod.LabelWrap = ((bool)(resources.GetObject("listViewRecod.LabelWrap")));
			this.listViewRecod.Location = ((System.Drawing.Point)(resources.GetObject("listViewRecod.Location")));
			this.listViewRecod.MeasureItem = null;
			this.listViewRecod.Name = "listViewRecod";
			this.listViewRecod.NewTagEvent = null;
			this.listViewRecod.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewRecod.RightToLeft")));
			this.listViewRecod.selectedColumn = 0;
			this.listViewRecod.Size = ((System.Drawing.Size)(resources.GetObject("listViewRecod.Size")));
			this.listViewRecod.TabIndex = ((int)(resources.GetObject("listViewRecod.TabIndex")));
			this.listViewRecod.Text = resources.GetString("listViewRecod.Text");
			this.listViewRecod.Variable = null;
			this.listViewRecod.View = System.Windows.Forms.View.Details;
			this.listViewRecod.Visible = ((bool)(resources.GetObject("listViewRecod.Visible")));
			this.listViewRecod.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewRecod_KeyUp);
			this.listViewRecod.SelectedIndexChanged += new System.EventHandler(this.listViewRecod_SelectedIndexChanged);
			// 
			// SDBRecodEditor
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.listViewRecod);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SDBRecodEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		//--------------------------------------------
		//--------------------------------------------
		public void SetVariable(SDBVariable value)
		{
			m_variable = value;
			listViewRecod.Variable = value;
		}
		//--------------------------------------------
		//U42404
		private void listViewRecod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listViewRecod.SelectedItems.Count>0) // U48322
			{
				// The first selected item's tag must be a wrapper whose data is an SDBRecodLine,
				// and GetValues must return an ArrayList with at least three entries; entry 2 is
				// cast to string for the button text.
				ArrayList values = (ArrayList)((SDBRecodLine)((SDBListView.SDBListViewItemWrapper)listViewRecod.SelectedItems[0].Tag).data).GetValues();
				// U48322
				if(m_varToRecodButton!=null)
					m_varToRecodButton.Text = (string)values[2];
			}
		}

		// Définition des évènements utiles
		//***********************************
		[Category("Configuration"),Browsable(true),Description("Evènement associé au bouton d'insertion")]
		public event listViewRecodKeyUpHandler listViewRecodKeyUp;

		//***********************************
		// On gère nous même les évènements en les retransmettant à l'aide des autres
		protected virtual void OnlistViewRecodKeyUp(EventArgs e)
		{
			// The sender is this control, not the list, and the KeyEventArgs is passed on typed as
			// EventArgs; with no subscribers nothing is raised.
			if (listViewRecodKeyUp != null)
				listViewRecodKeyUp(this, e);
		}
		//***********************************
		private void listViewRecod_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Insert is forwarded; other released keys raise nothing.
			if(Keys.Insert == e.KeyCode)
				OnlistViewRecodKeyUp(e);
		}

		public delegate void listViewRecodKeyUpHandler(object sender, System.EventArgs e);
	}
}
