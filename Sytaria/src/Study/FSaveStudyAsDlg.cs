/*
 * Dialog that collects a repository folder, study number and title for saving a study, starting
 * from the values of an existing study. The OK handler keeps the dialog open until three
 * conditions hold: the folder exists, the number passes SDBStudy.IsValidStudyNumber, and the user
 * has confirmed overwriting if a study file for that folder and number already exists. While the
 * dialog is open, a warning label appears whenever that file exists. After an OK result the caller
 * reads the chosen values through the repository, number and title properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Sytaria.Misc;

//! Sytaria.Study namespace.
namespace Sytaria.Study
{
	//! Dialog used to get the new study parameters.
	public class FSaveStudyAsDlg : Form
	{
		//! Studies directory browsing button.
		private Button buttonStudyRepositoryOpenFolderDlg;
		//! Study title.
		private TextBox textBoxStudyTitle;
		//! Study number.
		private NumericUpDown numericUpDownStudyNumber;
		//! Studies directory.
		private TextBox textBoxStudyRepository;
		//! Cancel button.
		private Button buttonCancel;
		//! OK button.
		private Button buttonOK;
		//! Study title label.
		private Label labelStudyTitle;
		//! Study number label.
		private Label labelStudyNumber;
		//! Studies directory label.
		private Label labelStudyRepository;
		//! Folder browsing dialog.
		private FolderBrowserDialog folderBrowserDialog;
		//! Button images list.
		private ImageList imageList;
		//! Study number guess button;
		private Button buttonStudyNumberGuess;
		//! Study number warning.
		private Label labelStudyNumberWarning;
		//! Components.
		private IContainer components;

		//! Studies directory.
		public string repository
		{
			get
			{ return this.textBoxStudyRepository.Text; }
		}

		//! Study number.
		public int number
		{
			// The up-down is limited to 0 through 1000 by its default Minimum and the Maximum set
			// in InitializeComponent.
			get
			{ return Convert.ToInt32(this.numericUpDownStudyNumber.Value); }
		}

		//! Study title.
		public string title
		{
			get
			{ return this.textBoxStudyTitle.Text; }
		}

		/*! Constructor
				\param study The study.
		*/
		public FSaveStudyAsDlg(SDBStudy study)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			this.textBoxStudyTitle.Text = study.title;
			this.textBoxStudyRepository.Text = study.repository;
			// The folder is set before the number because this assignment raises ValueChanged,
			// which runs CheckStudyNumber against that folder. A number outside 0 to 1000 throws
			// here.
			this.numericUpDownStudyNumber.Value = study.number;
		}

		//! Release used resources.
		/*! \param disposing <code>True</code> if unmanaged ressources must be released. */
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(FSaveStudyAsDlg));
			this.buttonStudyRepositoryOpenFolderDlg = new System.Windows.Forms.Button();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.textBoxStudyTitle = new System.Windows.Forms.TextBox();
			this.numericUpDownStudyNumber = new System.Windows.Forms.NumericUpDown();
			this.textBoxStudyRepository = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelStudyTitle = new System.Windows.Forms.Label();
			this.labelStudyNumber = new System.Windows.Forms.Label();
			this.labelStudyRepository = new System.Windows.Forms.Label();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.buttonStudyNumberGuess = new System.Windows.Forms.Button();
			this.labelStudyNumberWarning = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStudyNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonStudyRepositoryOpenFolderDlg
			// 
			this.buttonStudyRepositoryOpenFolderDlg.ImageIndex = 0;
			this.buttonStudyRepositoryOpenFolderDlg.ImageList = this.imageList;
			this.buttonStudyRepositoryOpenFolderDlg.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonStudyRepositoryOpenFolderDlg.Location = new System.Drawing.Point(464, 8);
			this.buttonStudyRepositoryOpenFolderDlg.Name = "buttonStudyRepositoryOpenFolderDlg";
			this.buttonStudyRepositoryOpenFolderDlg.Size = new System.Drawing.Size(24, 20);
			this.buttonStudyRepositoryOpenFolderDlg.TabIndex = 2;
			this.buttonStudyRepositoryOpenFolderDlg.Text = "...";
			this.buttonStudyRepositoryOpenFolderDlg.Click += new System.EventHandler(this.buttonStudyRepositoryOpenFolderDlg_Click);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// textBoxStudyTitle
			// 
			this.textBoxStudyTitle.Location = new System.Drawing.Point(96, 56);
			this.textBoxStudyTitle.Name = "textBoxStudyTitle";
			this.textBoxStudyTitle.Size = new System.Drawing.Size(392, 20);
			this.textBoxStudyTitle.TabIndex = 6;
			this.textBoxStudyTitle.Text = "";
			// 
			// numericUpDownStudyNumber
			// 
			this.numericUpDownStudyNumber.Location = new System.Drawing.Point(96, 32);
			this.numericUpDownStudyNumber.Maximum = new System.Decimal(new int[] {
																																							1000,
																																							0,
																																							0,
																																							0});
			this.numericUpDownStudyNumber.Name = "numericUpDownStudyNumber";
			this.numericUpDownStudyNumber.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownStudyNumber.TabIndex = 4;
			this.numericUpDownStudyNumber.ValueChanged += new System.EventHandler(this.numericUpDownStudyNumber_ValueChanged);
			// 
			// textBoxStudyRepository
			// 
			this.textBoxStudyRepository.Location = new System.Drawing.Point(96, 8);
			this.textBoxStudyRepository.Name = "textBoxStudyRepository";
			this.textBoxStudyRepository.Size = new System.Drawing.Size(360, 20);
			this.textBoxStudyRepository.TabIndex = 1;
			this.textBoxStudyRepository.Text = "";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonCancel.Location = new System.Drawing.Point(408, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOK.CausesValidation = false;
			this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonOK.Location = new System.Drawing.Point(320, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelStudyTitle
			// 
			this.labelStudyTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelStudyTitle.Location = new System.Drawing.Point(8, 56);
			this.labelStudyTitle.Name = "labelStudyTitle";
			this.labelStudyTitle.Size = new System.Drawing.Size(88, 23);
			this.labelStudyTitle.TabIndex = 5;
			this.labelStudyTitle.Text = "Title :";
			// 
			// labelStudyNumber
			// 
			this.labelStudyNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelStudyNumber.Location = new System.Drawing.Point(8, 32);
			this.labelStudyNumber.Name = "labelStudyNumber";
			this.labelStudyNumber.Size = new System.Drawing.Size(88, 23);
			this.labelStudyNumber.TabIndex = 3;
			this.labelStudyNumber.Text = "Number :";
			// 
			// labelStudyRepository
			// 
			this.labelStudyRepository.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelStudyRepository.Location = new System.Drawing.Point(8, 8);
			this.labelStudyRepository.Name = "labelStudyRepository";
			this.labelStudyRepository.Size = new System.Drawing.Size(88, 23);
			this.labelStudyRepository.TabIndex = 0;
			this.labelStudyRepository.Text = "Path :";
			// 
			// buttonStudyNumberGuess
			// 
			this.buttonStudyNumberGuess.ImageIndex = 1;
			this.buttonStudyNumberGuess.ImageList = this.imageList;
			this.buttonStudyNumberGuess.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonStudyNumberGuess.Location = new System.Drawing.Point(160, 32);
			this.buttonStudyNumberGuess.Name = "buttonStudyNumberGuess";
			this.buttonStudyNumberGuess.Size = new System.Drawing.Size(24, 20);
			this.buttonStudyNumberGuess.TabIndex = 18;
			this.buttonStudyNumberGuess.Text = "...";
			this.buttonStudyNumberGuess.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buttonStudyNumberGuess.Click += new System.EventHandler(this.buttonStudyNumberGuess_Click);
			// 
			// labelStudyNumberWarning
			// 
			this.labelStudyNumberWarning.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.labelStudyNumberWarning.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelStudyNumberWarning.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelStudyNumberWarning.Location = new System.Drawing.Point(192, 32);
			this.labelStudyNumberWarning.Name = "labelStudyNumberWarning";
			this.labelStudyNumberWarning.Size = new System.Drawing.Size(296, 16);
			this.labelStudyNumberWarning.TabIndex = 17;
			this.labelStudyNumberWarning.Text = "Number is invalid or already in use";
			this.labelStudyNumberWarning.Visible = false;
			// 
			// FSaveStudyAsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(496, 136);
			this.ControlBox = false;
			this.Controls.Add(this.buttonStudyNumberGuess);
			this.Controls.Add(this.labelStudyNumberWarning);
			this.Controls.Add(this.buttonStudyRepositoryOpenFolderDlg);
			this.Controls.Add(this.textBoxStudyTitle);
			this.Controls.Add(this.textBoxStudyRepository);
			this.Controls.Add(this.numericUpDownStudyNumber);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelStudyTitle);
			this.Controls.Add(this.labelStudyNumber);
			this.Controls.Add(this.labelStudyRepository);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "FSaveStudyAsDlg";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Save study as";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStudyNumber)).EndInit();
			this.ResumeLayout(false);

		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Reset first so that each failed check below leaves the modal dialog open, since the
			// OK button has no DialogResult of its own.
			this.DialogResult = DialogResult.None;

			//control existence of the study folder
			if (!Directory.Exists(this.textBoxStudyRepository.Text))
			{
				SDBMessages.DisplayError(this.Text,"Study.Errors.InvalidRepository", null);
				this.textBoxStudyRepository.Focus();
				return;
			}

			//control the study number
			if (!SDBStudy.IsValidStudyNumber((int)this.numericUpDownStudyNumber.Value))
			{
				SDBMessages.DisplayError(this.Text,"Study.Errors.InvalidNumber", null);
				this.numericUpDownStudyNumber.Focus();
				return;
			}
			
			//control overwriting
			string file = SDBStudy.FileName(this.repository, this.number);
			// The overwrite prompt uses the full file path as its caption, and answering No keeps
			// the dialog open.
			if (File.Exists(file))
			{
				string str = FMain.message("Study.Override");
				DialogResult res = MessageBox.Show(this,
					str,
					file,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning);

				if (res == DialogResult.No)
				{
					this.DialogResult = DialogResult.None;
					return;
				}
			}		

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonStudyRepositoryOpenFolderDlg_Click(object sender, EventArgs e)
		{
			if (this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.textBoxStudyRepository.Text = this.folderBrowserDialog.SelectedPath;
				// Re-checks the warning against the new folder. Typing into the path box does not
				// trigger this check.
				this.CheckStudyNumber();
			}
		}

		private void buttonStudyNumberGuess_Click(object sender, EventArgs e)
		{
			int newNum = SDBStudy.GuessStudyNumber(this.textBoxStudyRepository.Text,
				Convert.ToInt32(this.numericUpDownStudyNumber.Value));
			// The assignment raises ValueChanged only when the guessed number differs, which
			// refreshes the warning. A result above 1000 throws.
			this.numericUpDownStudyNumber.Value = newNum;
		}

		private void CheckStudyNumber()
		{
			string file = SDBStudy.FileName(this.textBoxStudyRepository.Text,
				Convert.ToInt32(this.numericUpDownStudyNumber.Value));
			// Only the file's existence is tested here; the IsValidStudyNumber rule is applied
			// only by the OK handler.
			if (File.Exists(file))
			{
				this.labelStudyNumberWarning.Visible = true;
			}
			else
			{
				this.labelStudyNumberWarning.Visible = false;
			}
		}

		private void numericUpDownStudyNumber_ValueChanged(object sender, EventArgs e)
		{
			this.CheckStudyNumber();
		}

	}
}
