/*
 * Hosts an SDBRichTextBox above a status bar that shows the caret's line, column and position
 * while the box has focus. Text reads the box directly and writes through SetText; other methods
 * switch read-only mode and font size. Parse and Escape turn script source into RTF text: the CPL
 * tokenizer splits it into tokens, and each token is wrapped in a group that picks font and colour
 * table entries by token kind.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CPLLib;

namespace Sytaria.Editor
{
    public class SDBUCScriptEditor : UserControl
    {
        private SDBRichTextBox RTScript;
        private Label labelInfoBar;
        private Panel panelEditor;

        public override string Text
        {
            get { return RTScript.Text; }
            set { SetText(value); }
        }

        public SDBUCScriptEditor()
            : base()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.RTScript = new Sytaria.Editor.SDBRichTextBox();
            this.labelInfoBar = new System.Windows.Forms.Label();
            this.panelEditor = new System.Windows.Forms.Panel();
            this.panelEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // RTScript
            // 
            this.RTScript.AcceptsTab = true;
            this.RTScript.AutoWordSelection = true;
            this.RTScript.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RTScript.DetectUrls = false;
            this.RTScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTScript.HideSelection = false;
            this.RTScript.Location = new System.Drawing.Point(0, 0);
            this.RTScript.Name = "RTScript";
            this.RTScript.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RTScript.Size = new System.Drawing.Size(741, 261);
            this.RTScript.TabIndex = 1;
            this.RTScript.Text = "";
            this.RTScript.WordWrap = false;
            this.RTScript.VScroll += new System.EventHandler(this.RTScript_VScroll);
            this.RTScript.CursorPositionChanged += new System.EventHandler(this.RTScript_CursorPositionChanged);
            // 
            // labelInfoBar
            // 
            this.labelInfoBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelInfoBar.Location = new System.Drawing.Point(0, 261);
            this.labelInfoBar.Name = "labelInfoBar";
            this.labelInfoBar.Size = new System.Drawing.Size(741, 19);
            this.labelInfoBar.TabIndex = 2;
            this.labelInfoBar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelEditor
            // 
            this.panelEditor.Controls.Add(this.RTScript);
            this.panelEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEditor.Location = new System.Drawing.Point(0, 0);
            this.panelEditor.Name = "panelEditor";
            this.panelEditor.Size = new System.Drawing.Size(741, 261);
            this.panelEditor.TabIndex = 3;
            // 
            // UCScriptEditor
            // 
            this.Controls.Add(this.panelEditor);
            this.Controls.Add(this.labelInfoBar);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SDBUCScriptEditor";
            this.Size = new System.Drawing.Size(741, 280);
            this.panelEditor.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void RTScript_VScroll (object sender, EventArgs e)
        {
        }

        public void SetReadOnly(bool r)
        {
            RTScript.ReadOnly = r;
        }
        private void RTScript_CursorPositionChanged(object sender, EventArgs e)
        {
            string s = "";
            // When the box lacks focus the bar is cleared instead of showing a position.
            if (RTScript.Focused)
            {
                int l = RTScript.CurrentLine;
                int c = RTScript.CurrentColumn;
                int p = RTScript.CurrentPosition;
                s = string.Format("Ln {0}, Col. {1}, Pos. {2}  ", l, c, p);
            }
            labelInfoBar.Text = s;
        }

        private string Escape(string value)
        {
            // Newlines become RTF paragraph marks and braces are escaped, so token text cannot
            // open or close RTF groups.
            return value.Replace("\n", "\\par").Replace("{", "\\{").Replace("}", "\\}").Replace("\"", "\\cvmme");
        }

        private string Parse(string value)
        {
            string s = "";
            CPLTokenizer tokenizer = new CPLTokenizer(new CPLStreamReader(new System.IO.StringReader(value)));
            CPLToken t;
            while ((t = tokenizer.Next()) != null)
            {
                // Text the tokenizer passed over before this token comes first, with its newlines
                // turned into paragraph marks.
                s += tokenizer.Escaped.Replace("\n", "\\par");
                switch (t.type)
                {
                    case ECPLTokenType.LBLOCK:
                        s += "{\\f1\\cb1\\cf1 \\{";
                        break;
                    case ECPLTokenType.RBLOCK:
                        s += "{\\f1\\cb1\\cf1 \\}";
                        break;
                    case ECPLTokenType.KEYWORD:
                        // Keyword tokens that CPLKeywords does not recognise get the default style
                        // 1 instead of style 2.
                        if (CPLKeywords.IsKeyword(t.value))
                        {
                            s += "{\\f2\\cb2\\cf2 " + Escape(t.value) + "}";
                        }
                        else
                        {
                            s += "{\\f1\\cb1\\cf1 " + Escape(t.value) + "}";
                        }
                        break;
                    case ECPLTokenType.SIMPLECONSTANT:
                        s += "{\\f3\\cb3\\cf3 " + Escape(t.value) + "}";
                        break;
                    // Quantity constants get the same style 3 as simple constants.
                    case ECPLTokenType.QUANTITYCONSTANT:
                        s += "{\\f3\\cb3\\cf3 " + Escape(t.value) + "}";
                        break;
                    default:
                        s += "{\\f1\\cb1\\cf1 " + Escape(t.value) + "}";
                        break;
                }
            }
            return s;
        }

        public void SetText(string value)
        {
            RTScript.Text = value;
        }

        public void SetFontSize(int size)
        {
            // The font is built from the family and size only, so any bold or italic style on the
            // old font is dropped.
            Font f = new Font(RTScript.Font.FontFamily, size);
            RTScript.Font = f;
       }
    }
}
