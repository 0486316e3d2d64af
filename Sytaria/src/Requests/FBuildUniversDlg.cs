/*
 * Lets the user edit a request's universe expression as plain text, seeded from the request and
 * written back when the dialog is confirmed. Toolbar buttons carry their operator string in Tag,
 * and the click handler either inserts it at the caret through InsertText or, for the delete
 * button, cuts back to the previous space through DeleteText. Double-clicking a variable in the
 * list inserts its name the same way. OnOK stores the final text in the same request object the
 * constructor read from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Requests
{
	/// <summary>
	/// Summary description for FBuildUniversDlg.
	/// </summary>
	public class FBuildUniversDlg : SDBExcelLikeDlg
    {
		#region Design-time components declarations
		
        private System.Windows.Forms.Panel panelHaut;
        private System.Windows.Forms.ToolBarButton ToolBarButtonUniversAnd;
        private System.Windows.Forms.ToolBarButton ToolBarButtonUniversOR;
        private System.Windows.Forms.ToolBarButton ToolBarButtonUniversNot;
        private System.Windows.Forms.ToolBarButton ToolBarButtonUniversBracketLeft;
        private System.Windows.Forms.ToolBarButton ToolBarButtonUniversBracketRight;
        private System.Windows.Forms.ToolBarButton ToolBarButtonUniversDelete;
        private System.Windows.Forms.ToolBar toolBarUniversOperators;
        private System.Windows.Forms.TextBox textBoxUniversExpression;
        private System.Windows.Forms.ColumnHeader UniversVariableCH1;
        private System.Windows.Forms.ColumnHeader UniversVariableCH2;
        private System.Windows.Forms.ListView listViewUniversVariables;
        /// <summary>
        /// Request whose universe is read in the constructor and overwritten in OnOK.
        /// </summary>
        private SDBRequest m_request;

		#endregion

		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FBuildUniversDlg));
            this.panelHaut = new System.Windows.Forms.Panel();
            this.toolBarUniversOperators = new System.Windows.Forms.ToolBar();
            this.ToolBarButtonUniversAnd = new System.Windows.Forms.ToolBarButton();
            this.ToolBarButtonUniversOR = new System.Windows.Forms.ToolBarButton();
            this.ToolBarButtonUniversNot = new System.Windows.Forms.ToolBarButton();
            this.ToolBarButtonUniversBracketLeft = new System.Windows.Forms.ToolBarButton();
            this.ToolBarButtonUniversBracketRight = new System.Windows.Forms.ToolBarButton();
            this.ToolBarButtonUniversDelete = new System.Windows.Forms.ToolBarButton();
            this.textBoxUniversExpression = new System.Windows.Forms.TextBox();
            this.listViewUniversVariables = new System.Windows.Forms.ListView();
            this.UniversVariableCH1 = new System.Windows.Forms.ColumnHeader();
            this.UniversVariableCH2 = new System.Windows.Forms.ColumnHeader();
            this.panelHaut.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHaut
            // 
            this.panelHaut.AccessibleDescription = ((string)(resources.GetObject("panelHaut.AccessibleDescription")));
            this.panelHaut.AccessibleName = ((string)(resources.GetObject("panelHaut.AccessibleName")));
            this.panelHaut.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelHaut.Anchor")));
            this.panelHaut.AutoScroll = ((bool)(resources.GetObject("panelHaut.AutoScroll")));
            this.panelHaut.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelHaut.AutoScrollMargin")));
            this.panelHaut.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelHaut.AutoScrollMinSize")));
            this.panelHaut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelHaut.BackgroundImage")));
            this.panelHaut.Controls.Add(this.toolBarUniversOperators);
            this.panelHaut.Controls.Add(this.textBoxUniversExpression);
            this.panelHaut.Controls.Add(this.listViewUniversVariables);
            this.panelHaut.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelHaut.Dock")));
            this.panelHaut.Enabled = ((bool)(resources.GetObject("panelHaut.Enabled")));
            this.panelHaut.Font = ((System.Drawing.Font)(resources.GetObject("panelHaut.Font")));
            this.panelHaut.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelHaut.ImeMode")));
            this.panelHaut.Location = ((System.Drawing.Point)(resources.GetObject("panelHaut.Location")));
            this.panelHaut.Name = "panelHaut";
            this.panelHaut.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelHaut.RightToLeft")));
            this.panelHaut.Size = ((System.Drawing.Size)(resources.GetObject("panelHaut.Size")));
            this.panelHaut.TabIndex = ((int)(resources.GetObject("panelHaut.TabIndex")));
            this.panelHaut.Text = resources.GetString("panelHaut.Text");
            this.panelHaut.Visible = ((bool)(resources.GetObject("panelHaut.Visible")));
            // 
            // toolBarUniversOperators
            // 
            this.toolBarUniversOperators.AccessibleDescription = ((string)(resources.GetObject("toolBarUniversOperators.AccessibleDescription")));
            this.toolBarUniversOperators.AccessibleName = ((string)(resources.GetObject("toolBarUniversOperators.AccessibleName")));
            this.toolBarUniversOperators.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("toolBarUniversOperators.Anchor")));
            this.toolBarUniversOperators.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("toolBarUniversOperators.Appearance")));
            this.toolBarUniversOperators.AutoSize = ((bool)(resources.GetObject("toolBarUniversOperators.AutoSize")));
            this.toolBarUniversOperators.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolBarUniversOperators.BackgroundImage")));
            this.toolBarUniversOperators.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.ToolBarButtonUniversAnd,
            this.ToolBarButtonUniversOR,
            this.ToolBarButtonUniversNot,
            this.ToolBarButtonUniversBracketLeft,
            this.ToolBarButtonUniversBracketRight,
            this.ToolBarButtonUniversDelete});
            this.toolBarUniversOperators.ButtonSize = ((System.Drawing.Size)(resources.GetObject("toolBarUniversOperators.ButtonSize")));
            this.toolBarUniversOperators.Divider = false;
            this.toolBarUniversOperators.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("toolBarUniversOperators.Dock")));
            this.toolBarUniversOperators.DropDownArrows = ((bool)(resources.GetObject("toolBarUniversOperators.DropDownArrows")));
            this.toolBarUniversOperators.Enabled = ((bool)(resources.GetObject("toolBarUniversOperators.Enabled")));
            this.toolBarUniversOperators.Font = ((System.Drawing.Font)(resources.GetObject("toolBarUniversOperators.Font")));
            this.toolBarUniversOperators.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolBarUniversOperators.ImeMode")));
            this.toolBarUniversOperators.Location = ((System.Drawing.Point)(resources.GetObject("toolBarUniversOperators.Location")));
            this.toolBarUniversOperators.Name = "toolBarUniversOperators";
            this.toolBarUniversOperators.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolBarUniversOperators.RightToLeft")));
            this.toolBarUniversOperators.ShowToolTips = ((bool)(resources.GetObject("toolBarUniversOperators.ShowToolTips")));
            this.toolBarUniversOperators.Size = ((System.Drawing.Size)(resources.GetObject("toolBarUniversOperators.Size")));
            this.toolBarUniversOperators.TabIndex = ((int)(resources.GetObject("toolBarUniversOperators.TabIndex")));
            this.toolBarUniversOperators.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("toolBarUniversOperators.TextAlign")));
            this.toolBarUniversOperators.Visible = ((bool)(resources.GetObject("toolBarUniversOperators.Visible")));
            this.toolBarUniversOperators.Wrappable = ((bool)(resources.GetObject("toolBarUniversOperators.Wrappable")));
            this.toolBarUniversOperators.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarUniversOperators_ButtonClick);
            // 
            // ToolBarButtonUniversAnd
            // 
            this.ToolBarButtonUniversAnd.Enabled = ((bool)(resources.GetObject("ToolBarButtonUniversAnd.Enabled")));
            this.ToolBarButtonUniversAnd.ImageIndex = ((int)(resources.GetObject("ToolBarButtonUniversAnd.ImageIndex")));
            this.ToolBarButtonUniversAnd.Tag = "&";
            this.ToolBarButtonUniversAnd.Text = resources.GetString("ToolBarButtonUniversAnd.Text");
            this.ToolBarButtonUniversAnd.ToolTipText = resources.GetString("ToolBarButtonUniversAnd.ToolTipText");
            this.ToolBarButtonUniversAnd.Visible = ((bool)(resources.GetObject("ToolBarButtonUniversAnd.Visible")));
            // 
            // ToolBarButtonUniversOR
            // 
            this.ToolBarButtonUniversOR.Enabled = ((bool)(resources.GetObject("ToolBarButtonUniversOR.Enabled")));
            this.ToolBarButtonUniversOR.ImageIndex = ((int)(resources.GetObject("ToolBarButtonUniversOR.ImageIndex")));
            this.ToolBarButtonUniversOR.Tag = "|";
            this.ToolBarButtonUniversOR.Text = resources.GetString("ToolBarButtonUniversOR.Text");
            this.ToolBarButtonUniversOR.ToolTipText = resources.GetString("ToolBarButtonUniversOR.ToolTipText");
            this.ToolBarButtonUniversOR.Visible = ((bool)(resources.GetObject("ToolBarButtonUniversOR.Visible")));
            // 
            // ToolBarButtonUniversNot
            // 
            this.ToolBarButtonUniversNot.Enabled = ((bool)(resources.GetObject("ToolBarButtonUniversNot.Enabled")));
            this.ToolBarButtonUniversNot.ImageIndex = ((int)(resources.GetObject("ToolBarButtonUniversNot.ImageIndex")));
            this.ToolBarButtonUniversNot.Tag = "!";
            this.ToolBarButtonUniversNot.Text = resources.GetString("ToolBarButtonUniversNot.Text");
            this.ToolBarButtonUniversNot.ToolTipText = resources.GetString("ToolBarButtonUniversNot.ToolTipText");
            this.ToolBarButtonUniversNot.Visible = ((bool)(resources.GetObject("ToolBarButtonUniversNot.Visible")));
            // 
            // ToolBarButtonUniversBracketLeft
            // 
            this.ToolBarButtonUniversBracketLeft.Enabled = ((bool)(resources.GetObject("ToolBarButtonUniversBracketLeft.Enabled")));
            this.ToolBarButtonUniversBracketLeft.ImageIndex = ((int)(resources.GetObject("ToolBarButtonUniversBracketLeft.ImageIndex")));
            this.ToolBarButtonUniversBracketLeft.Tag = "(";
            this.ToolBarButtonUniversBracketLeft.Text = resources.GetString("ToolBarButtonUniversBracketLeft.Text");
            this.ToolBarButtonUniversBracketLeft.ToolTipText = resources.GetString("ToolBarButtonUniversBracketLeft.ToolTipText");
            this.ToolBarButtonUniversBracketLeft.Visible = ((bool)(resources.GetObject("ToolBarButtonUniversBracketLeft.Visible")));
            // 
            // ToolBarButtonUniversBracketRight
            // 
            this.ToolBarButtonUniversBracketRight.Enabled = ((bool)(resources.GetObject("ToolBarButtonUniversBracketRight.Enabled")));
            this.ToolBarButtonUniversBracketRight.ImageIndex = ((int)(resources.GetObject("ToolBarButtonUniversBracketRight.ImageIndex")));
            this.ToolBarButtonUniversBracketRight.Tag = ")";
            this.ToolBarButtonUniversBracketRight.Text = resources.GetString("ToolBarButtonUniversBracketRight.Text");
            this.ToolBarButtonUniversBracketRight.ToolTipText = resources.GetString("ToolBarButtonUniversBracketRight.ToolTipText");
            this.ToolBarButtonUniversBracketRight.Visible = ((bool)(resources.GetObject("ToolBarButtonUniversBracketRight.Visible")));
            // 
            // ToolBarButtonUniversDelete
            // 
            this.ToolBarButtonUniversDelete.Enabled = ((bool)(resources.GetObject("ToolBarButtonUniversDelete.Enabled")));
            this.ToolBarButtonUniversDelete.ImageIndex = ((int)(resources.GetObject("ToolBarButtonUniversDelete.ImageIndex")));
            this.ToolBarButtonUniversDelete.Tag = "<";
            this.ToolBarButtonUniversDelete.Text = resources.GetString("ToolBarButtonUniversDelete.Text");
            this.ToolBarButtonUniversDelete.ToolTipText = resources.GetString("ToolBarButtonUniversDelete.ToolTipText");
            this.ToolBarButtonUniversDelete.Visible = ((bool)(resources.GetObject("ToolBarButtonUniversDelete.Visible")));
            // 
            // textBoxUniversExpression
            // 
            this.textBoxUniversExpression.AccessibleDescription = ((string)(resources.GetObject("textBoxUniversExpression.AccessibleDescription")));
            this.textBoxUniversExpression.AccessibleName = ((string)(resources.GetObject("textBoxUniversExpression.AccessibleName")));
            this.textBoxUniversExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxUniversExpression.Anchor")));
            this.textBoxUniversExpression.AutoSize = ((bool)(resources.GetObject("textBoxUniversExpression.AutoSize")));
            this.textBoxUniversExpression.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxUniversExpression.BackgroundImage")));
            this.textBoxUniversExpression.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxUniversExpression.Dock")));
            this.textBoxUniversExpression.Enabled = ((bool)(resources.GetObject("textBoxUniversExpression.Enabled")));
            this.textBoxUniversExpression.Font = ((System.Drawing.Font)(resources.GetObject("textBoxUniversExpression.Font")));
            this.textBoxUniversExpression.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxUniversExpression.ImeMode")));
            this.textBoxUniversExpression.Location = ((System.Drawing.Point)(resources.GetObject("textBoxUniversExpression.Location")));
            this.textBoxUniversExpression.MaxLength = ((int)(resources.GetObject("textBoxUniversExpression.MaxLength")));
            this.textBoxUniversExpression.Multiline = ((bool)(resources.GetObject("textBoxUniversExpression.Multiline")));
            this.textBoxUniversExpression.Name = "textBoxUniversExpression";
            this.textBoxUniversExpression.PasswordChar = ((char)(resources.GetObject("textBoxUniversExpression.PasswordChar")));
            this.textBoxUniversExpression.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxUniversExpression.RightToLeft")));
            this.textBoxUniversExpression.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxUniversExpression.ScrollBars")));
            this.textBoxUniversExpression.Size = ((System.Drawing.Size)(resources.GetObject("textBoxUniversExpression.Size")));
            this.textBoxUniversExpression.TabIndex = ((int)(resources.GetObject("textBoxUniversExpression.TabIndex")));
            this.textBoxUniversExpression.Text = resources.GetString("textBoxUniversExpression.Text");
            this.textBoxUniversExpression.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxUniversExpression.TextAlign")));
            this.textBoxUniversExpression.Visible = ((bool)(resources.GetObject("textBoxUniversExpression.Visible")));
            this.textBoxUniversExpression.WordWrap = ((bool)(resources.GetObject("textBoxUniversExpression.WordWrap")));
            // 
            // listViewUniversVariables
            // 
            this.listViewUniversVariables.AccessibleDescription = resources.GetString("listViewUniversVariables.AccessibleDescription");
            this.listViewUniversVariables.AccessibleName = resources.GetString("listViewUniversVariables.AccessibleName");
            this.listViewUniversVariables.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewUniversVariables.Alignment")));
            this.listViewUniversVariables.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewUniversVariables.Anchor")));
            this.listViewUniversVariables.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewUniversVariables.BackgroundImage")));
            this.listViewUniversVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.UniversVariableCH1,
            this.UniversVariableCH2});
            this.listViewUniversVariables.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewUniversVariables.Dock")));
            this.listViewUniversVariables.Enabled = ((bool)(resources.GetObject("listViewUniversVariables.Enabled")));
            this.listViewUniversVariables.Font = ((System.Drawing.Font)(resources.GetObject("listViewUniversVariables.Font")));
            this.listViewUniversVariables.FullRowSelect = true;
            this.listViewUniversVariables.HideSelection = false;
            this.listViewUniversVariables.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewUniversVariables.ImeMode")));
            this.listViewUniversVariables.LabelWrap = ((bool)(resources.GetObject("listViewUniversVariables.LabelWrap")));
            this.listViewUniversVariables.Location = ((System.Drawing.Point)(resources.GetObject("listViewUniversVariables.Location")));
            this.listViewUniversVariables.MultiSelect = false;
            this.listViewUniversVariables.Name = "listViewUniversVariables";
            this.listViewUniversVariables.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewUniversVariables.RightToLeft")));
            this.listViewUniversVariables.Size = ((System.Drawing.Size)(resources.GetObject("listViewUniversVariables.Size")));
            this.listViewUniversVariables.TabIndex = ((int)(resources.GetObject("listViewUniversVariables.TabIndex")));
            this.listViewUniversVariables.Text = resources.GetString("listViewUniversVariables.Text");
            this.listViewUniversVariables.View = System.Windows.Forms.View.Details;
            this.listViewUniversVariables.Visible = ((bool)(resources.GetObject("listViewUniversVariables.Visible")));
            this.listViewUniversVariables.DoubleClick += new System.EventHandler(this.listViewUniversVariables_DoubleClick);
            // 
            // UniversVariableCH1
            // 
            this.UniversVariableCH1.Text = resources.GetString("UniversVariableCH1.Text");
            this.UniversVariableCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("UniversVariableCH1.TextAlign")));
            this.UniversVariableCH1.Width = ((int)(resources.GetObject("UniversVariableCH1.Width")));
            // 
            // UniversVariableCH2
            // 
            this.UniversVariableCH2.Text = resources.GetString("UniversVariableCH2.Text");
            this.UniversVariableCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("UniversVariableCH2.TextAlign")));
            this.UniversVariableCH2.Width = ((int)(resources.GetObject("UniversVariableCH2.Width")));
            // 
            // FBuildUniversDlg
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.panelHaut);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FBuildUniversDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.panelHaut, 0);
            this.panelHaut.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        public FBuildUniversDlg(SDBRequest request)
        {
            InitializeComponent();
            m_request = request;

            // Only BASE variables are listed, with the name in the first column and the title in
            // the second; other variable types cannot be picked from the list.
            foreach (SDBVariable var in request.study.variables)
            {
                if (var.type == EVariableType.BASE)
                {
                    ListViewItem item = listViewUniversVariables.Items.Add(var.name);
                    item.SubItems.Add(var.title);
                }
            }
            textBoxUniversExpression.Text = request.universe;
        }
        /// <summary>
        /// Insert an operator or a bracket
        /// </summary>
        private void toolBarUniversOperators_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Tags are set in InitializeComponent: "&", "|", "!", "(", ")" are inserted literally
            // and "<" deletes; any other tag falls through every test and does nothing.
            string op = (string)e.Button.Tag;

            if (op.Equals("&"))
            {
                this.InsertText(op);
                return;
            }

            if (op.Equals("|"))
            {
                this.InsertText(op);
                return;
            }

            if (op.Equals("!"))
            {
                this.InsertText(op);
                return;
            }

            if (op.Equals("("))
            {
                this.InsertText(op);
                return;
            }

            if (op.Equals(")"))
            {
                this.InsertText(op);
                return;
            }

            if (op.Equals("<"))
            {
                this.DeleteText();
                return;
            }
        }
        private void InsertText(string text)
        {
            // Inserts a space plus the token at the caret and then moves the caret just past it;
            // for example, on empty text with "&" the text becomes " &" and the caret goes to 2.
            int i = textBoxUniversExpression.SelectionStart;
            textBoxUniversExpression.Text = textBoxUniversExpression.Text.Insert(i, " " + text);
            textBoxUniversExpression.SelectionStart = i + 1 + text.Length;
        }
        private void DeleteText()
        {
            // Walks back from the character before the caret to the nearest space. For " a & b"
            // with the caret at 6, i goes 5 ('b') then 4 (' '), the text becomes " a &" and the
            // caret is set to 4. With the caret at 0, i is -1 and nothing changes.
            int i = textBoxUniversExpression.SelectionStart - 1;
            while (i > 0 && !textBoxUniversExpression.Text.Substring(i, 1).Equals(" ") && i > 0)
            {
                i--;
            }
            if (i >= 0)
            {
                // Keeps only the text before i, so everything from i onward is removed, including
                // any text after the caret.
                textBoxUniversExpression.Text = textBoxUniversExpression.Text.Substring(0, i);
                textBoxUniversExpression.SelectionStart = i;
            }
        }
        /// <summary>
        /// Double clicking on a variable name sends it to the editor.
        /// </summary>
        private void listViewUniversVariables_DoubleClick(object sender, System.EventArgs e)
        {
            if (listViewUniversVariables.SelectedIndices.Count > 0)
            {
                // MultiSelect is off, so the first selected item is the only one. Its Text is the
                // variable name, not the title.
                ListViewItem item = listViewUniversVariables.SelectedItems[0];
                InsertText(item.Text);
            }
        }
        protected override bool OnOK()
        {
            // Copies the edited text back as it is and returns true.
            m_request.universe = textBoxUniversExpression.Text;
            return(true);
        }
    }
}
