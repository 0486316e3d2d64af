using System;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Study;

namespace Sytaria.Export
{
	/// <summary>
	/// Chooses the universe of an export request level by level: for each level, a BASE variable
	/// (of that level or a higher one) whose NA records are left out, or none. OK writes the
	/// choices into the request's universe list, one entry per level.
	/// </summary>
	public class SDBUniversePerLevel : Form
	{
		private SDBExportRequest m_request;
		private ComboBox[] m_comboBoxes;
		private Button buttonOK;
		private Button buttonCancel;

		public SDBUniversePerLevel(SDBExportRequest request)
		{
			m_request = request;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			SDBStudy study = m_request.study;
			// A study without levels still has one level of records.
			int levels = Math.Max(study.levels, 1);
			m_comboBoxes = new ComboBox[levels];
			this.SuspendLayout();
			for (int i = 0; i < levels; i++)
			{
				Label label = new Label();
				label.Location = new Point(12, 15 + 28 * i);
				label.Size = new Size(80, 20);
				label.Text = "Level " + (i + 1);
				ComboBox comboBox = new ComboBox();
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				comboBox.Location = new Point(96, 12 + 28 * i);
				comboBox.Size = new Size(220, 21);
				comboBox.Items.Add("");
				foreach (SDBVariable v in study.variables)
				{
					if (v.type == EVariableType.BASE && v.dimension == 1 && v.level <= i + 1)
					{
						comboBox.Items.Add(v.name);
					}
				}
				string current = (i < m_request.universe.Count) ? (string)m_request.universe[i] : "";
				comboBox.SelectedIndex = Math.Max(comboBox.Items.IndexOf(current), 0);
				m_comboBoxes[i] = comboBox;
				this.Controls.Add(label);
				this.Controls.Add(comboBox);
			}
			int y = 20 + 28 * levels;
			this.buttonOK = new Button();
			this.buttonOK.Location = new Point(160, y);
			this.buttonOK.Size = new Size(75, 24);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel = new Button();
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(241, y);
			this.buttonCancel.Size = new Size(75, 24);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(328, y + 34);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SDBUniversePerLevel";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Universe";
			this.ResumeLayout(false);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			m_request.universe.Clear();
			foreach (ComboBox comboBox in m_comboBoxes)
			{
				m_request.universe.Add((string)comboBox.SelectedItem);
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
