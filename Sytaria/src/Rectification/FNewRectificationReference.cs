/*
 * Shows a fixed dialog where the user picks a variable V1 and, optionally, a second variable V2
 * from a study, plus an occurrence for any variable with dimension above 1. The constructor stores
 * the study and level. Load then fills both variable lists from them. Changing a variable
 * selection refills its occurrence box. Clicking OK reads the four boxes into a new
 * SDBRectificationReference, exposed through reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Rectification
{
	public class FNewRectificationReference : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelV1Occurence;
		private System.Windows.Forms.Label labelV1;
		private System.Windows.Forms.ComboBox comboBoxV1;
		private System.Windows.Forms.Label labelV2;
		private System.Windows.Forms.ComboBox comboBoxV2;
		private System.Windows.Forms.Label labelV2Occurence;
		private System.Windows.Forms.ComboBox comboBoxV1Occurence;
		private System.Windows.Forms.ComboBox comboBoxV2Occurence;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set by the constructor and read only in Load; m_level is the minimum variable level used
		/// when the study has levels.
		/// </summary>
		private SDBStudy m_study;
		private int m_level;
		/// <summary>
		/// Placeholder shown first in the V2 list. Dimension 1 keeps the V2 occurrence box disabled
		/// when it is chosen.
		/// </summary>
		private SDBVariable m_none = new SDBVariable(null);
		
		private SDBRectificationReference m_reference;
		/// <summary>
		/// Null until OK is clicked, because buttonOK_Click is the only place it is assigned.
		/// </summary>
		public SDBRectificationReference reference { get { return m_reference; } }

		
		public FNewRectificationReference(SDBStudy study, int level)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			m_study = study;
			m_level = level;
			// Dimension 1 sends the V2 handler to its disabled branch, and SIMPLE matches the type
			// filter used for real variables.
			m_none.name = "-";
			m_none.dimension = 1;
			m_none.type = EVariableType.SIMPLE;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelV1Occurence = new System.Windows.Forms.Label();
			this.labelV1 = new System.Windows.Forms.Label();
			this.comboBoxV1 = new System.Windows.Forms.ComboBox();
			this.labelV2 = new System.Windows.Forms.Label();
			this.comboBoxV2 = new System.Windows.Forms.ComboBox();
			this.labelV2Occurence = new System.Windows.Forms.Label();
			this.comboBoxV1Occurence = new System.Windows.Forms.ComboBox();
			this.comboBoxV2Occurence = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelV1Occurence
			// 
			this.labelV1Occurence.Location = new System.Drawing.Point(9, 33);
			this.labelV1Occurence.Name = "labelV1Occurence";
			this.labelV1Occurence.Size = new System.Drawing.Size(64, 18);
			this.labelV1Occurence.TabIndex = 4;
			this.labelV1Occurence.Text = "Occurence:";
			// 
			// labelV1
			// 
			this.labelV1.Location = new System.Drawing.Point(9, 9);
			this.labelV1.Name = "labelV1";
			this.labelV1.Size = new System.Drawing.Size(32, 18);
			this.labelV1.TabIndex = 0;
			this.labelV1.Text = "V1:";
			// 
			// comboBoxV1
			// 
			this.comboBoxV1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxV1.ItemHeight = 13;
			this.comboBoxV1.Location = new System.Drawing.Point(75, 8);
			this.comboBoxV1.Name = "comboBoxV1";
			this.comboBoxV1.Size = new System.Drawing.Size(542, 21);
			this.comboBoxV1.TabIndex = 1;
			this.comboBoxV1.SelectedIndexChanged += new System.EventHandler(this.comboBoxV1_SelectedIndexChanged);
			// 
			// labelV2
			// 
			this.labelV2.Location = new System.Drawing.Point(10, 60);
			this.labelV2.Name = "labelV2";
			this.labelV2.Size = new System.Drawing.Size(32, 18);
			this.labelV2.TabIndex = 3;
			this.labelV2.Text = "V2:";
			// 
			// comboBoxV2
			// 
			this.comboBoxV2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxV2.ItemHeight = 13;
			this.comboBoxV2.Location = new System.Drawing.Point(75, 59);
			this.comboBoxV2.Name = "comboBoxV2";
			this.comboBoxV2.Size = new System.Drawing.Size(543, 21);
			this.comboBoxV2.TabIndex = 2;
			this.comboBoxV2.SelectedIndexChanged += new System.EventHandler(this.comboBoxV2_SelectedIndexChanged);
			// 
			// labelV2Occurence
			// 
			this.labelV2Occurence.Location = new System.Drawing.Point(10, 84);
			this.labelV2Occurence.Name = "labelV2Occurence";
			this.labelV2Occurence.Size = new System.Drawing.Size(64, 18);
			this.labelV2Occurence.TabIndex = 5;
			this.labelV2Occurence.Text = "Occurence:";
			// 
			// comboBoxV1Occurence
			// 
			this.comboBoxV1Occurence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxV1Occurence.Enabled = false;
			this.comboBoxV1Occurence.ItemHeight = 13;
			this.comboBoxV1Occurence.Location = new System.Drawing.Point(75, 32);
			this.comboBoxV1Occurence.Name = "comboBoxV1Occurence";
			this.comboBoxV1Occurence.Size = new System.Drawing.Size(542, 21);
			this.comboBoxV1Occurence.TabIndex = 6;
			// 
			// comboBoxV2Occurence
			// 
			this.comboBoxV2Occurence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxV2Occurence.Enabled = false;
			this.comboBoxV2Occurence.ItemHeight = 13;
			this.comboBoxV2Occurence.Location = new System.Drawing.Point(75, 83);
			this.comboBoxV2Occurence.Name = "comboBoxV2Occurence";
			this.comboBoxV2Occurence.Size = new System.Drawing.Size(543, 21);
			this.comboBoxV2Occurence.TabIndex = 7;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(460, 109);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(543, 109);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			// 
			// FNewRectificationReference
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(625, 137);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.comboBoxV2Occurence);
			this.Controls.Add(this.comboBoxV1Occurence);
			this.Controls.Add(this.labelV2Occurence);
			this.Controls.Add(this.labelV1Occurence);
			this.Controls.Add(this.labelV2);
			this.Controls.Add(this.comboBoxV2);
			this.Controls.Add(this.comboBoxV1);
			this.Controls.Add(this.labelV1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FNewRectificationReference";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Reference";
			this.Load += new System.EventHandler(this.FNewRectificationReference_Load);
			this.ResumeLayout(false);

		}
		#endregion


		#region event handling methods
		private void FNewRectificationReference_Load(object sender, System.EventArgs e)
		{
			// Added before the loop so the placeholder sits at index 0 of V2, ahead of every study
			// variable.
			comboBoxV2.Items.Add(m_none);
			foreach(SDBVariable v in m_study.variables)
			{
				// Without levels every variable qualifies; otherwise only those at level m_level
				// or above.
				if(!m_study.hasLevels || v.level >= m_level)
				{
					// Only simple variables with a non-empty labels array are offered, in both
					// lists alike.
					if(v.type == EVariableType.SIMPLE && v.labels != null && v.labels.Length > 0)
					{
						// Stores the resolved labels on the study's own variable object. Variables
						// whose labels resolve to null appear in neither list.
						v.vLabels = m_study.GetLabels(v.labels);
						if(v.vLabels != null)
						{
							comboBoxV1.Items.Add(v);
							comboBoxV2.Items.Add(v);
						}
					}
				}
			}

			// V1 may be empty, leaving it with no selection.
			if(comboBoxV1.Items.Count > 0)
			{
				comboBoxV1.SelectedIndex = 0;
			}
			else
			{
				// With no V1 variable, OK stays disabled, because its click handler reads V1's
				// selected item.
				buttonOK.Enabled = false;
			}
			// V2 always holds the placeholder, so index 0 exists. Setting it raises
			// SelectedIndexChanged, which fills the occurrence box.
			comboBoxV2.SelectedIndex = 0;
		}

		private void comboBoxV1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SDBVariable v = (SDBVariable) comboBoxV1.SelectedItem;

			// Cleared first so occurrences of the previously selected variable never remain in the
			// list.
			comboBoxV1Occurence.Items.Clear();

			if(v.dimension > 1)
			{
				foreach(SDBOccurence o in v.occurences)
				{
					comboBoxV1Occurence.Items.Add(o);
				}

				comboBoxV1Occurence.Enabled = true;
				// Assumes a variable with dimension above 1 has at least one occurrence.
				comboBoxV1Occurence.SelectedIndex = 0;
			}
			else
			{
				comboBoxV1Occurence.Items.Clear();
				comboBoxV1Occurence.Enabled = false;
			}
		}

		private void comboBoxV2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// When the placeholder is chosen, its dimension of 1 leads to the else branch, leaving
			// the occurrence box empty and disabled.
			SDBVariable v = (SDBVariable) comboBoxV2.SelectedItem;

			comboBoxV2Occurence.Items.Clear();

			if(v.dimension > 1)
			{
				foreach(SDBOccurence o in v.occurences)
				{
					comboBoxV2Occurence.Items.Add(o);
				}

				comboBoxV2Occurence.Enabled = true;
				comboBoxV2Occurence.SelectedIndex = 0;
			}
			else
			{
				comboBoxV2Occurence.Items.Clear();
				comboBoxV2Occurence.Enabled = false;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The reference is built only here, so after Cancel it is never created by this form.
			m_reference = new SDBRectificationReference();

			SDBVariable v1 = (SDBVariable) comboBoxV1.SelectedItem;
			m_reference.V1 = v1.name;
			if(v1.dimension > 1)
			{
				// For a variable of dimension 1, occurence1 is not assigned here and keeps
				// whatever value the new object holds.
				m_reference.occurence1 = ((SDBOccurence) comboBoxV1Occurence.SelectedItem).occurence;
			}

			// For example, choosing "-" in V2 selects m_none, so only V1 and possibly occurence1
			// are filled in.
			SDBVariable v2 = (SDBVariable) comboBoxV2.SelectedItem;
			// The placeholder is matched by reference, so only the shared m_none instance counts
			// as "no second variable"; V2 then stays unset.
			if(v2 != m_none)
			{
				m_reference.V2 = v2.name;
				if(v2.dimension > 1)
				{
					m_reference.occurence2 = ((SDBOccurence) comboBoxV2Occurence.SelectedItem).occurence;
				}
			}
		}
		#endregion
	}
}
