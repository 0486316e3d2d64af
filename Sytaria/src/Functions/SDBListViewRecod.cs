using System.Windows.Forms;
using Sytaria.Misc;
using SDBListView;
using Sytaria.Study;
namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBListViewRecod.
	/// </summary>
	public class SDBListViewRecod:SDBListView.SDBListView
	{
		//-------------------------
		SDBVariable m_variable = null;
		/// <summary>
		/// Not called from the constructor shown, so FullRowSelect keeps whatever the designer or
		/// base sets; the hosting editor sets it to true.
		/// </summary>
		private void InitializeComponent()
		{
			this.FullRowSelect = false;
		}

		//-------------------------------------------
		public SDBVariable Variable
		{
			set
			{
				m_variable = value;
			}
			get
			{
				return m_variable;
			}
		}
		public SDBListViewRecod() : base()
		{
			selectedColumn = 0;
		}
		private SDBRecodDisplayTemplate m_recodLineTemplate =  new SDBRecodDisplayTemplate();
		/// <summary>
		/// Every new row starts as an empty recode line bound to the current variable, so Variable
		/// must be set before rows are added.
		/// </summary>
		protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from) 
		{
			SDBRecodLine recodLine = null;
			recodLine = new SDBRecodLine("", "", "", "", null, m_variable);
			return new SDBRecodDisplayWrapper(this, recodLine, m_recodLineTemplate);
		}

		/// <summary>
		/// Resetting a cell writes an empty string through SetValue rather than clearing the
		/// underlying line object.
		/// </summary>
		protected override void ResetItem(int line, int column, object tag) 
		{
			SetValue(line, column, "");
		}
		//-------------------------------------------

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Returning true marks the key as handled so the base list view does not process it
			// again; unlisted keys return false and keep default handling.
			switch (keyData)
			{
			// #BM63816 - implemente "CTRL + C" like a Copy function 
			case Keys.C | Keys.Control:
				Copy();
				break;
				// #BM63816 - implemente "CTRL + V" like a Paste function
			case Keys.V | Keys.Control:
				Paste();
				break;
				// #BM63816 - implemente "F3" and "CTRL + F" like a Find function
			case Keys.F3:
			case Keys.F | Keys.Control:
				FindMatches(true,"",0,"",0);
				break;
				// #BM63816 - implemente "CTRL + N" like a "Find next" function
			case Keys.N | Keys.Control:
				FindNext();
				break;
				// #BM63816 - implemente "CTRL + P" like a "Find previous" function
			case Keys.P | Keys.Control:
				FindPrev();
				break;
				// #BM63816 - implemente "Ctrl + Up_arrow" to move up
			case Keys.Space | Keys.Control | Keys.MButton | Keys.RButton:
				MoveUp();
				break;
				// #BM63816 - implemente "Ctrl + Down_arrow" to move down
			case Keys.Back | Keys.Control | Keys.Space :
				MoveDown();
				break;
				// #BM63816 - implemente "Ctrl + Right_arrow" to move right
			case Keys.Space | Keys.Control | Keys.MButton | Keys.RButton | Keys.LButton:
				MoveRight();
				break;
				// #BM63816 - implemente "Ctrl + Left_arrow" to move left
			case Keys.Space | Keys.Control | Keys.MButton | Keys.LButton:
				MoveLeft();
				break;
				//#BM80379 implements the Delete keyboard command to empty the current cell
			case Keys.Delete:
				Delete();
				break;
				// #BM63816 - implemente "Left_arrow" to go left
			case Keys.Left:
				GoLeft();
				break;
				// #BM63816 - implemente "Right_arrow" to go right
			case Keys.Right:
				GoRight();
				break;
				// #BM63816 - implemente "Tab" to go right
			case Keys.Tab:
				GoRight();
				break;
				// #BM63816 - implemente "Enter" to accept the current edit
			case Keys.Enter:
				// Enter commits an open editor; with no editor, it only closes editing state.
				if (m_currentEditor!=null)
					m_currentEditor.Accept();
				else
					CloseEditor();
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
