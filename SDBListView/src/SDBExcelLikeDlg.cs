using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView
{
    /// <summary>
    /// Base of the small edit dialogs: an OK and a Cancel button docked at the bottom, Enter and
    /// Escape working as in a sheet. OK closes the dialog only when OnOK accepts.
    /// </summary>
    public class SDBExcelLikeDlg : System.Windows.Forms.Form
    {
        protected System.Windows.Forms.Panel panelButtons;
        protected System.Windows.Forms.Button buttonOK;
        protected System.Windows.Forms.Button buttonCancel;

        public SDBExcelLikeDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.Location = new Point(120, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(201, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(284, 35);
            this.panelButtons.TabIndex = 100;
            // 
            // SDBExcelLikeDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(284, 200);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SDBExcelLikeDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the dialog modally and gives how it was closed.
        /// </summary>
        public virtual DialogResult Display()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Applies the dialog's input; false keeps the dialog open.
        /// </summary>
        protected virtual bool OnOK()
        {
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Set only once OnOK accepted: under Mono a modal form closes as soon as it is set.
            if (OnOK())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
