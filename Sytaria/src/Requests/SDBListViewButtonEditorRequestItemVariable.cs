/*
 * Edits a request item's variable cell in place with a single-line text box laid over the cell.
 * SetFocus, called directly or through a double-click, records the row, column and item, then
 * shows the box over the cell. ProcessKey ends the edit. Return, Down, Up and Tab write the text
 * back through SetValue. Escape undoes the change. In every case the list view is told which key
 * closed the editor.
 */
using System.Windows.Forms;
using Sytaria.Models;
using SDBListView;
using System.Drawing;
using Sytaria.Misc;

namespace Sytaria.Requests
{
	public class SDBListViewButtonEditorRequestItemVariable : SDBListViewButtonEditor
	{
		/// <summary>
		/// Created once per editor and reused for every cell it edits; it is added to the list
		/// view's controls each time focus is set.
		/// </summary>
		protected SDBTextBox m_textBox;

		public SDBListViewButtonEditorRequestItemVariable( SDBListViewButtonEditorDlg form )
			: base( form )
		{
			m_textBox = new SDBTextBox( this );
		}

		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data )
		{
			return base.Click( colX, colWidth, mx, my, line, column, data );
		}

		public override bool AllowCopy ()
		{
			return true;
		}

		public override bool AllowPaste ()
		{
			return true;
		}

		public override bool AllowReset ()
		{
			return true;
		}

		public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
		{
			SetFocus( colX, colWidth, mx, my, line, column, data );
			return 0;
		}

		public override void SetFocus( int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data )
		{
			if ( data != null )
			{
				m_line = line;
				m_column = column;
				m_data = data;
				Rectangle rc = data.listView.GetItemRect( line );
				rc.X = colX;
				// Leaves a square as wide as the row is high at the right of the cell; a 120-pixel
				// column with 20-pixel rows gives a 100-pixel box.
				rc.Width = colWidth - rc.Height;
				data.listView.Controls.Add( m_textBox );
				m_textBox.Display( rc, GetDisplayText(line, column, data) );
			}
		}

		public override void Accept()
		{
			SetValue ( m_line, m_column, m_data, m_textBox.Text );
			Close();
		}

		public override void Close()
		{
			m_textBox.Hide();
		}

		public override void SetValue ( int line, int column, SDBListViewItemWrapper data, object value)
		{
			if ( data != null )
			{
				data.SetValue( column, value );
			}
		}

		public override bool ProcessKey( Keys keyCode )
		{
			// Each handled key reads m_data, so SetFocus must already have run with a non-null
			// item.
			switch ( keyCode )
			{
				case Keys.Escape:
					m_textBox.Undo();
					Close();
					m_data.listView.EditorClosed( Keys.Escape );
					return true;
				case Keys.Return:
					Accept();
					m_data.listView.EditorClosed( Keys.Return );
					return true;
				case Keys.Down:
					Accept();
					m_data.listView.EditorClosed( Keys.Down );
					return true;
				case Keys.Up:
					Accept();
					m_data.listView.EditorClosed( Keys.Up );
					return true;
				case Keys.Tab :
					Accept();
					m_data.listView.EditorClosed( Keys.Tab );
					return true;
			}
			return false;
		}

		public override void ForwardKey( char key )
		{
			if ( char.IsLetterOrDigit( key ) )
			{
				// A letter or digit replaces the whole text and puts the caret after it, so typing
				// "a" leaves "a" with the caret at 1.
				m_textBox.Text = key.ToString();
				m_textBox.SelectionStart = 1;
			}
		}
	}
}
