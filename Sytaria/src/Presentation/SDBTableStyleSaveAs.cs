/*
 * Offers the existing style names of the chosen list in an editable combo box, prefilled with the
 * table's current style name. On OK the trimmed name is looked up: a match is refreshed from the
 * table, otherwise a new entry is added through AddPage or AddTable. The preferences are then
 * saved and the form closes with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Saves the table settings as a named style of the preferences: mode 0 among the table
	/// styles, mode 1 among the page styles. An existing name is overwritten; the preferences file
	/// is written at once.
	/// </summary>
	public class SDBTableStyleSaveAs : Form
	{
		private int m_mode;
		private SDBTableSettingsData m_table;
		private ComboBox comboBoxName;

		public SDBTableStyleSaveAs(int mode, SDBTableSettingsData table)
		{
			m_mode = mode;
			m_table = table;

			this.Text = "Save style as";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(300, 90);

			Label label = new Label();
			label.Text = "Style name:";
			label.Location = new Point(12, 14);
			label.Size = new Size(80, 20);

			comboBoxName = new ComboBox();
			comboBoxName.DropDownStyle = ComboBoxStyle.DropDown;
			comboBoxName.Location = new Point(95, 12);
			comboBoxName.Size = new Size(193, 21);
			// The names come from Styles, so they belong to the same list the OK handler searches.
			foreach (SDBTableSettingsData style in Styles)
			{
				comboBoxName.Items.Add(style.styleName);
			}
			comboBoxName.Text = table.styleName;

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(132, 56);
			buttonOK.Click += new EventHandler(buttonOK_Click);

			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(213, 56);
			buttonCancel.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { label, comboBoxName, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
		}

		/// <summary>
		/// Read anew on each use; any mode other than the page mode maps to the table styles.
		/// </summary>
		private ArrayList Styles
		{
			get { return m_mode == FTableSettingsDlg.startupPage.page ? SDBPreferences.instance.pages : SDBPreferences.instance.tables; }
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Spaces around the name are dropped; an empty name returns without closing the
			// dialog.
			string name = comboBoxName.Text.Trim();
			if (name.Length == 0)
				return;

			SDBTableSettingsData existing = null;
			// The loop does not stop at the first match, so with duplicate names the last one is
			// updated. The comparison is case-sensitive: "Default" and "default" differ.
			foreach (SDBTableSettingsData style in Styles)
			{
				if (style.styleName == name)
					existing = style;
			}

			// An existing entry is updated in place and keeps its name.
			if (existing != null)
				existing.InitFrom(m_table);
			else if (m_mode == FTableSettingsDlg.startupPage.page)
				SDBPreferences.instance.AddPage(name, m_table);
			else
				SDBPreferences.instance.AddTable(name, m_table);

			// Reached on both the update and the add path, so every accepted OK writes the
			// preferences file.
			SDBPreferences.instance.Save();
			this.DialogResult = DialogResult.OK;
		}
	}
}
