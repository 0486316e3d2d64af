/*
 * Text box with type-ahead: printable keys extend the prefix in m_store, Find completes it, and
 * the untyped rest is inserted selected so the next key replaces it; control keys reset the prefix
 * and pass through.
 */
using System;
using System.Windows.Forms;

namespace SDBListView
{
	/// <summary>
	/// Summary description for SDBExpressionEditor.
	/// </summary>
	public class SDBExpressionEditor : TextBox
	{
		protected string m_store = "";
		public SDBExpressionEditor()
		{
			InitializeComponent();
		}

		protected override bool ProcessKeyMessage(ref Message m) 
		{
			return base.ProcessKeyMessage(ref m);
		}

		private void InitializeComponent() 
		{
			this.KeyPress +=new KeyPressEventHandler(SDBExpressionEditor_KeyPress);
		}

		private void SDBExpressionEditor_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(char.IsControl(e.KeyChar))
			{
				m_store = "";
				return;
			}
			int start = this.SelectionStart;
			int length = this.SelectionLength;
			if(length > 0)
				this.Text = this.Text.Remove(start, length);
			char key = e.KeyChar;
			String find = "";
			if(key == ' ')
			{
				m_store = " ";
				find = " ";
			}
			else
			{
				m_store += key.ToString();
				find = Find(m_store);
			}
			// Take a Find that returns "select" for "s". Typing s at 0 inserts "select" and
			// selects "elect". Typing e then removes that selection, inserts "elect" at 1 and
			// selects "lect". Find must return a string that starts with the prefix; the base
			// version inserts only the key.
			this.Text = this.Text.Insert(start, find.Substring(m_store.Length - 1));
			this.SelectionStart = start + 1;
			this.SelectionLength = find.Length - m_store.Length;
			this.SelectionStart = start + 1;
			e.Handled = true;
		}

		protected virtual String Find(String store) 
		{
			return store;
		}
	}
}
