using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Presentation.Data;
using Sytaria.Presentation.TableCells;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Back colours of the count cells by Chi2 result: results -3 to -1 use colours 1 to 3 and
	/// results 1 to 3 use colours 4 to 6 (see GetBackColorFromChi2). Colours are picked on the
	/// buttons and written to the configuration only on OK.
	/// </summary>
	public class FChi2BackColorsChooser : Form
	{
		private SDBCellContentCfgData m_cfg;
		private Button[] m_buttons = new Button[7];

		public FChi2BackColorsChooser(SDBCellContentCfgData cfg)
		{
			m_cfg = cfg;

			this.Text = "Chi2 back colours";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(250, 230);

			int y = 12;
			for (int i = 1; i < 7; i++)
			{
				// Colour i holds the result i - 4 for i up to 3 and i - 3 above.
				int result = i <= 3 ? i - 4 : i - 3;

				Label label = new Label();
				label.Text = "Chi2 " + SDBTableTestLabelCellData.chi2Labels[3 + result];
				label.Location = new Point(12, y + 4);
				label.Size = new Size(100, 20);

				Button button = new Button();
				button.Location = new Point(120, y);
				button.Size = new Size(110, 24);
				button.BackColor = cfg.backColorData[i].color;
				button.Tag = i;
				button.Click += new EventHandler(buttonColor_Click);
				m_buttons[i] = button;

				this.Controls.Add(label);
				this.Controls.Add(button);
				y += 30;
			}

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(82, y + 8);
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Click += new EventHandler(buttonOK_Click);

			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(164, y + 8);
			buttonCancel.DialogResult = DialogResult.Cancel;

			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
		}

		private void buttonColor_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = button.BackColor;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					button.BackColor = dlg.Color;
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			for (int i = 1; i < 7; i++)
			{
				m_cfg.backColorData[i].SetColor(m_buttons[i].BackColor);
			}
		}
	}
}
