/*
 * Shows a fixed dialog with one row per EModelItemOption value, each seeded from the heading saved
 * in SDBPreferences.instance or, when none is saved, from the option's own name. Each row keeps
 * its editable SDBModelItem inside a wrapper stored in the ListViewItem Tag. The OK button copies
 * every row's heading back and saves, while the Cancel button closes the dialog without touching
 * preferences. FPreferences_Load must fill the rows before Apply runs, because Apply casts each
 * Tag to that wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Sytaria.Models;
using Sytaria.Misc;

namespace Sytaria
{
	public class FPreferences : Form
	{
		private Button buttonTemplateOptionsApply;
		private Button buttonCancel;
		private SDBListViewModelItemOptionsPreferences listViewModelItemOptions;
		private ColumnHeader TemplateOptionsCH1;
		private ColumnHeader TemplateOptionsCH2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public FPreferences()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FPreferences));
			this.buttonTemplateOptionsApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.listViewModelItemOptions = new Sytaria.Models.SDBListViewModelItemOptionsPreferences();
			this.TemplateOptionsCH1 = new System.Windows.Forms.ColumnHeader();
			this.TemplateOptionsCH2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// buttonTemplateOptionsApply
			// 
			this.buttonTemplateOptionsApply.AccessibleDescription = resources.GetString("buttonTemplateOptionsApply.AccessibleDescription");
			this.buttonTemplateOptionsApply.AccessibleName = resources.GetString("buttonTemplateOptionsApply.AccessibleName");
			this.buttonTemplateOptionsApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonTemplateOptionsApply.Anchor")));
			this.buttonTemplateOptionsApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonTemplateOptionsApply.BackgroundImage")));
			this.buttonTemplateOptionsApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonTemplateOptionsApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonTemplateOptionsApply.Dock")));
			this.buttonTemplateOptionsApply.Enabled = ((bool)(resources.GetObject("buttonTemplateOptionsApply.Enabled")));
			this.buttonTemplateOptionsApply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonTemplateOptionsApply.FlatStyle")));
			this.buttonTemplateOptionsApply.Font = ((System.Drawing.Font)(resources.GetObject("buttonTemplateOptionsApply.Font")));
			this.buttonTemplateOptionsApply.Image = ((System.Drawing.Image)(resources.GetObject("buttonTemplateOptionsApply.Image")));
			this.buttonTemplateOptionsApply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonTemplateOptionsApply.ImageAlign")));
			this.buttonTemplateOptionsApply.ImageIndex = ((int)(resources.GetObject("buttonTemplateOptionsApply.ImageIndex")));
			this.buttonTemplateOptionsApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonTemplateOptionsApply.ImeMode")));
			this.buttonTemplateOptionsApply.Location = ((System.Drawing.Point)(resources.GetObject("buttonTemplateOptionsApply.Location")));
			this.buttonTemplateOptionsApply.Name = "buttonTemplateOptionsApply";
			this.buttonTemplateOptionsApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonTemplateOptionsApply.RightToLeft")));
			this.buttonTemplateOptionsApply.Size = ((System.Drawing.Size)(resources.GetObject("buttonTemplateOptionsApply.Size")));
			this.buttonTemplateOptionsApply.TabIndex = ((int)(resources.GetObject("buttonTemplateOptionsApply.TabIndex")));
			this.buttonTemplateOptionsApply.Text = resources.GetString("buttonTemplateOptionsApply.Text");
			this.buttonTemplateOptionsApply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonTemplateOptionsApply.TextAlign")));
			this.buttonTemplateOptionsApply.Visible = ((bool)(resources.GetObject("buttonTemplateOptionsApply.Visible")));
			this.buttonTemplateOptionsApply.Click += new System.EventHandler(this.buttonTemplateOptionsApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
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
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// listViewModelItemOptions
			// 
			this.listViewModelItemOptions.AccessibleDescription = resources.GetString("listViewModelItemOptions.AccessibleDescription");
			this.listViewModelItemOptions.AccessibleName = resources.GetString("listViewModelItemOptions.AccessibleName");
			this.listViewModelItemOptions.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewModelItemOptions.Alignment")));
			this.listViewModelItemOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewModelItemOptions.Anchor")));
			this.listViewModelItemOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewModelItemOptions.BackgroundImage")));
			this.listViewModelItemOptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TemplateOptionsCH1,
            this.TemplateOptionsCH2});
			this.listViewModelItemOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewModelItemOptions.Dock")));
			this.listViewModelItemOptions.Enabled = ((bool)(resources.GetObject("listViewModelItemOptions.Enabled")));
			this.listViewModelItemOptions.Font = ((System.Drawing.Font)(resources.GetObject("listViewModelItemOptions.Font")));
			this.listViewModelItemOptions.FullRowSelect = true;
			this.listViewModelItemOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewModelItemOptions.ImeMode")));
			this.listViewModelItemOptions.LabelWrap = ((bool)(resources.GetObject("listViewModelItemOptions.LabelWrap")));
			this.listViewModelItemOptions.Location = ((System.Drawing.Point)(resources.GetObject("listViewModelItemOptions.Location")));
			this.listViewModelItemOptions.Name = "listViewModelItemOptions";
			this.listViewModelItemOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewModelItemOptions.RightToLeft")));
			this.listViewModelItemOptions.selectedColumn = 0;
			this.listViewModelItemOptions.Size = ((System.Drawing.Size)(resources.GetObject("listViewModelItemOptions.Size")));
			this.listViewModelItemOptions.TabIndex = ((int)(resources.GetObject("listViewModelItemOptions.TabIndex")));
			this.listViewModelItemOptions.Text = resources.GetString("listViewModelItemOptions.Text");
			this.listViewModelItemOptions.View = System.Windows.Forms.View.Details;
			this.listViewModelItemOptions.Visible = ((bool)(resources.GetObject("listViewModelItemOptions.Visible")));
			// 
			// TemplateOptionsCH1
			// 
			this.TemplateOptionsCH1.Text = resources.GetString("TemplateOptionsCH1.Text");
			this.TemplateOptionsCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TemplateOptionsCH1.TextAlign")));
			this.TemplateOptionsCH1.Width = ((int)(resources.GetObject("TemplateOptionsCH1.Width")));
			// 
			// TemplateOptionsCH2
			// 
			this.TemplateOptionsCH2.Text = resources.GetString("TemplateOptionsCH2.Text");
			this.TemplateOptionsCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TemplateOptionsCH2.TextAlign")));
			this.TemplateOptionsCH2.Width = ((int)(resources.GetObject("TemplateOptionsCH2.Width")));
			// 
			// FPreferences
			// 
			this.AcceptButton = this.buttonTemplateOptionsApply;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.listViewModelItemOptions);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonTemplateOptionsApply);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FPreferences";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FPreferences_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FPreferences_Load(object sender, EventArgs e)
		{
			SDBPreferences prefs = SDBPreferences.instance;

			System.Array values = Enum.GetValues(typeof(EModelItemOption));

			// The cast unboxes each value to short, so it works only while EModelItemOption's
			// underlying type is short.
			foreach (short val in values)
			{
				// Saved headings are keyed by the member's name, not its number, so renaming an
				// enum member leaves its stored heading unmatched and the row falls back to
				// defaults.
				string name = Enum.GetName(typeof(EModelItemOption), val);
				ListViewItem i = listViewModelItemOptions.Items.Add("");
				SDBModelItem mi = new SDBModelItem(null);
				mi.option = (EModelItemOption)val;
				if (prefs.options.ContainsKey(name))
				{
					mi.heading.InitFrom((SDBModelItemHeading)prefs.options[name]);
				}
				else
				{
					// With no saved entry, both text and tag default to the member name; a member
					// named Foo shows as Foo.
					mi.heading.text = name;
					mi.heading.tag = name;
				}
				// The row's own text stays empty, and Apply later reads the model item back from
				// this wrapper's data.
				i.Tag = new SDBListViewModelItemOptionsPreferencesWrapper(
					listViewModelItemOptions,
					mi,
					SDBListViewModelItemOptionsPreferencesTemplate.Get()
				);
			}
		}

		/// <summary>
		/// Runs on OK and also on Enter, since this button is the AcceptButton. Every row's heading
		/// is pushed into prefs first and Save is called once after the loop.
		/// </summary>
		private void buttonTemplateOptionsApply_Click(object sender, EventArgs e)
		{
			SDBPreferences prefs = SDBPreferences.instance;

			foreach (ListViewItem i in listViewModelItemOptions.Items)
			{
				SDBModelItem mi = (SDBModelItem)((SDBListViewModelItemOptionsPreferencesWrapper)i.Tag).data;
				prefs.SetModelItemOptionHeading(mi.heading);
			}
			prefs.Save();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{

		}
	}
}
