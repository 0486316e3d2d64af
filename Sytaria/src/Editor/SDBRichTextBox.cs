using System;
using System.Windows.Forms;

namespace Sytaria.Editor
{
	/// <summary>
	/// Rich text box of the script editor that tells where its caret stands: line and column
	/// (from 1, as SDBCursorPositionManager counts them) and position in the text (from 1), and
	/// raises CursorPositionChanged whenever the caret or selection moves.
	/// </summary>
	public class SDBRichTextBox : RichTextBox
	{
		public event EventHandler CursorPositionChanged;

		public int CurrentLine
		{
			get { return SDBCursorPositionManager.Line(this, SelectionStart); }
		}

		public int CurrentColumn
		{
			get { return SDBCursorPositionManager.Column(this, SelectionStart); }
		}

		public int CurrentPosition
		{
			get { return SelectionStart + 1; }
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			if (CursorPositionChanged != null)
				CursorPositionChanged(this, e);
		}
	}
}
