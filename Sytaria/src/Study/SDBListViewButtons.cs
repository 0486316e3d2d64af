/*
 * Supplies the cell editors, checkboxes, combo lists and header used by the study list views for
 * variables, labels and occurrences. The list view calls each class's overrides of the SDBListView
 * base hooks, such as Click, SetFocus, GetDisplayText, isEnabled, isVisible, SetValue and Draw,
 * passing the line, the column and a row wrapper whose data field holds the domain object. The
 * inline text editors keep the cell from SetFocus in m_line, m_column and m_data and reuse one
 * SDBTextBox. Their key handling commits or undoes, then reports the closing key through
 * EditorClosed. The dialog editors choose which dialog goes into m_form before calling the base
 * Click, and sometimes chain two dialogs. Each combo editor builds its own list object, whose Load
 * fills the items and whose GetSelectedValue maps the selection back to a value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Functions;
using SDBListView;
using Sytaria.Functions.TmutS;
using Sytaria.SDBGraphics;
using Sytaria.Utils;


namespace Sytaria.Study
{
	/// <summary>
	/// Edits a label's values string in place with one SDBTextBox whose Tag, line and column record
	/// which cell is open. SetFocus binds the box, Accept or Escape in ProcessKey ends the edit,
	/// and Close clears Tag so the cell renders normally again.
	/// </summary>
	public class SDBListViewButtonEditorFormatValue : SDBListView.SDBListViewButtonEditor
	{
        /// <summary>
        /// Created in the constructor and created again in SetFocus if it has been disposed.
        /// </summary>
        protected SDBListView.SDBTextBox m_textBox = null;

		public SDBListViewButtonEditorFormatValue( SDBListView.SDBListViewButtonEditorDlg form ) : base( form )
		{
            m_textBox = new SDBTextBox(this);
		}

        public override void Draw(Graphics g, Font font, Brush brush,
                                  Rectangle itemRect,
                                  int line, int column, SDBListView.SDBListViewItemWrapper data)
        {
            // The cell draws as the live box only while the box is bound to this exact item, line
            // and column; every other cell paints through the base editor.
            if (m_textBox.Tag == data && m_textBox.line == line && m_textBox.column == column)
            {
                // Shifting left by the list view's XOrg keeps the box aligned under horizontal
                // scrolling; Rectangle is a struct passed by value, so the caller's rectangle is
                // not changed.
                itemRect.Offset(-data.listView.XOrg, 0);
                m_textBox.Display(itemRect, m_textBox.Text);
            }
            else
            {
				base.Draw( g, font, brush, itemRect, line, column, data );
            }
        }

		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			return base.Click( colX, colWidth, mx, my, line, column, data );
		}

		public override bool AllowCopy()
		{
			return true;
		}
		public override bool AllowPaste()
		{
			return true;
		}
		public override bool AllowReset()
		{
			return true;
		}

        public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data)
        {
            // A double-click opens the inline box instead of running the base click, and reports
            // 0.
            SetFocus(colX, colWidth, mx, my, line, column, data);
            return 0;
        }

        public override string GetDisplayText( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			SDBLabel label = (SDBLabel)data.data;
            string displayText = base.GetDisplayText(line, column, data);
            // Quotes are skipped while this item is being edited and for labels whose labels type
            // is not TEXT. A null data.data or a null labels falls into the quoting branch.
            if (m_textBox.Tag == data || (data.data != null && label.labels != null && label.labels.type != EVariableType.TEXT))
            {
                return displayText;
            }
            else
            {
                // Example: abc becomes "abc" with quotes, an empty string becomes a pair of
                // quotes, and a value that already starts with a quote is returned as it is.
                if (displayText.Length == 0 || displayText[0] != '"')
                {
                    return "\"" + displayText + "\"";
                }
                else
                {
                    return displayText;
                }
            }
		}

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
        {
            // The cell is stored before the enabled check, so Accept and ProcessKey always use the
            // last focused cell even when no box was shown.
            m_line = line;
            m_column = column;
            m_data = data;
            if (data != null && isEnabled(line, column, data))
            {
                // The same text box is reused on each focus, and Tag marks which item is being
                // edited. Draw and GetDisplayText compare against that Tag.
                if (m_textBox == null || m_textBox.IsDisposed)
                    m_textBox = new SDBTextBox(this);
                // Parent and the later Controls.Add place the box on the row's list view; line and
                // column are the values Draw compares against.
                m_textBox.Parent = data.listView;
                m_textBox.line = line;
                m_textBox.column = column;
                // Starts from the row rectangle and narrows it to the clicked column's x position
                // and width.
                Rectangle rect = data.listView.GetItemRect(line);
                rect.X = colX;
                rect.Width = colWidth;
                // Tag must be set before GetDisplayText is called below, so the box receives the
                // raw text without the added quotes.
                m_textBox.Tag = data;
                m_textBox.Visible = true;
                data.listView.Controls.Add(m_textBox);
                data.listView.EditorOpened(this);
                m_textBox.Display(rect, this.GetDisplayText(line, column, data));
            }
        }

        public override void Accept()
        {
            // Commits through SetValue using the cell saved by SetFocus, then hides the box.
            SetValue( m_line, m_column, m_data, m_textBox.Text );
            Close();
        }

		public override void Close()
		{
			m_textBox.Hide();
            // Clearing Tag ends the bound state that Draw and GetDisplayText test.
            m_textBox.Tag = null;
		}

        public override void SetValue( int line, int column, SDBListView.SDBListViewItemWrapper data, object value )
        {
            if( data != null )
            {
				SDBLabel label = (SDBLabel)data.data;
				try
				{
					// Parses the typed text against the label's type and stores the list's
					// ToString form rather than the raw input. label.values is assigned only after
					// both steps succeed, and every exception is swallowed, so input that fails to
					// parse leaves the old value.
					SDBFormatValuesList fvl = new SDBFormatValuesList(label.labels.type, (string)value);
					label.values = fvl.ToString();
				}
				catch( System.Exception )
				{
				}
            }
        }

		public override bool ProcessKey(Keys keyCode)
		{
			// Escape undoes the box's last change and closes without SetValue, while Enter, Down,
			// Up and Tab commit first. Each handled key is then given to EditorClosed so the list
			// view knows how the edit ended. Any other key returns false.
			switch (keyCode)
			{
				case Keys.Escape:
					m_textBox.Undo();
					Close();
					m_data.listView.EditorClosed(Keys.Escape);
					return true;
				case Keys.Enter:
					Accept();
					m_data.listView.EditorClosed(Keys.Enter);
					return true;
				case Keys.Down:
					Accept();
					m_data.listView.EditorClosed(Keys.Down);
					return true;
				case Keys.Up:
					Accept();
					m_data.listView.EditorClosed(Keys.Up);
					return true;
				case Keys.Tab:
					Accept();
					m_data.listView.EditorClosed(Keys.Tab);
					return true;
				default:
					return false;
			}
		}

        public override void ForwardKey(char key)
        {
            // A letter or digit typed on the cell replaces the whole text with that one character
            // and puts the caret after it; other characters are ignored.
            if (Char.IsLetterOrDigit(key))
            {
                m_textBox.Text = key.ToString();
                m_textBox.SelectionStart = 1;
            }
        }
    }

	/// <summary>
	/// The dimension cell shows and edits a value only for variables whose dimension is above 1.
	/// </summary>
	public class SDBListViewButtonEditorVariableDimension : SDBListView.SDBListViewButtonEditor
	{
		public SDBListViewButtonEditorVariableDimension( SDBListView.SDBListViewButtonEditorDlg form ) : base( form )
		{
			// Centres the number in the cell.
			m_alignment = StringAlignment.Center;
		}

		public override bool isVisible( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			// Any failure here, such as a null wrapper or a row that does not hold an SDBVariable,
			// hides the cell instead of throwing.
			try
			{
				SDBVariable variable = (SDBVariable)data.data;
				return ( variable.dimension > 1 );
			}
			catch( System.Exception )
			{
			}
			return false;
		}

		public override bool isEnabled( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			if( data != null )
			{
				SDBVariable variable = (SDBVariable)data.data;
				if( variable.dimension == 1 )
				{
					return false;
				}
				return true;
			}
			return false;
		}

		public override string GetDisplayText( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			SDBVariable variable = (SDBVariable)data.data;
			if( variable != null )
			{
				// A dimension of 1 shows as an empty cell; a dimension of 3 shows as 3.
				if( variable.dimension == 1 )
				{
					return "";
				}
				return System.Convert.ToString( variable.dimension );
			}
			return "";
		}
	}

	/// <summary>
	/// Chooses or edits the label set named in variable.labels by means of two dialogs.
	/// FChooseVariableFormat handles a variable with no label set, and the dialog given to the
	/// constructor handles an existing set.
	/// </summary>
	public class SDBListViewButtonEditorVariableFormat : SDBListView.SDBListViewButtonEditor
	{
		protected FChooseVariableFormat m_newFormat;
		protected SDBListView.SDBListViewButtonEditorDlg m_existingFormat;

		public SDBListViewButtonEditorVariableFormat( SDBListView.SDBListViewButtonEditorDlg form ) : base( form )
		{
			m_newFormat = new FChooseVariableFormat();
			// The constructor's dialog is kept here because Click swaps m_form between the two
			// dialogs.
			m_existingFormat = m_form;
		}

		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			m_line = line;
			m_column = column;
			m_data = data;
			if( m_data != null )
			{
				SDBVariable variable = (SDBVariable)data.data;
				// A variable that already names a label set goes straight to the existing-set
				// dialog.
				if( variable.labels != null && variable.labels.Length > 0 )
				{
					m_form = m_existingFormat;
					return base.Click( colX, colWidth, mx, my, line, column, data );
				}
				m_form = m_newFormat;
				// Otherwise the chooser runs first, and any result other than OK ends the click
				// with Cancel.
				DialogResult result1 = base.Click( colX, colWidth, mx,  my, line, column, data );
				if( result1 == DialogResult.OK )
				{
					// The operation and the label-set name are read after the chooser returns and
					// before the second dialog, so a cancel can remove exactly that set.
					int operation = m_newFormat.operation;
					m_form = m_existingFormat;
					string name1 = variable.labels;
					DialogResult result2 = base.Click( colX, colWidth, mx,  my, line, column, data );
					if( result2 == DialogResult.Cancel )
					{
						// If the edit of a newly made label set is cancelled, operations 1 and 2
						// remove that set, and the variable no longer names it.
						if( operation == 1 || operation == 2 )
						{
							variable.study.RemoveLabels( name1 );
							variable.labels = "";
						}
					}
					// The second dialog's result is returned whatever it is, and m_form is left on
					// the existing-set dialog.
					return result2;
				}
			}
			return DialogResult.Cancel;
		}

		public override bool AllowCopy()
		{
			return true;
		}
		public override bool AllowPaste()
		{
			return true;
		}
		public override bool AllowReset()
		{
			return true;
		}

		public override string GetDisplayText( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			if( data != null )
			{
				SDBVariable variable = (SDBVariable)data.data;
				// Example: a variable naming a set of 3 labels shows the set name followed by (3).
				// A name with no matching set shows the name alone, and an empty name shows
				// nothing.
				if( variable.labels.Equals( "" ) )
				{
					return "";
				}
				
				if (variable.study.GetLabels(variable.labels) == null)
				{
					return variable.labels;
				}

				return variable.labels + "(" +
					System.Convert.ToString(variable.study.GetLabels(variable.labels).Count) + ")";
			}
			return "";
		}

		public override bool isVisible( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			try
			{
				SDBVariable variable = (SDBVariable)data.data;
				// The cast is only a test: a null wrapper or a failed cast gives false, and any
				// other row gives true.
				return true;
			}
			catch( System.Exception )
			{
			}
			return false;
		}

		public override bool isEnabled( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			SDBVariable variable = (SDBVariable)data.data;
			if( variable != null )
			{
				// Numeric and base variables cannot take a label set from this column.
				if( variable.type == EVariableType.NUMERIC || variable.type == EVariableType.BASE )
				{
					return false;
				}
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Opens the dialog that matches the variable's computing function, held in variable.run. When
	/// the variable has no function yet, it first lets the user pick one.
	/// </summary>
	public class SDBListViewButtonEditorVariableFunction : SDBListView.SDBListViewButtonEditor
	{
		protected SDBListView.SDBListViewButtonEditorDlg m_newFunction;
		protected SDBListView.SDBListViewButtonEditorDlg m_existingFunction;

		public SDBListViewButtonEditorVariableFunction( SDBListView.SDBListViewButtonEditorDlg form ) : base( form )
		{
			m_newFunction = new FChooseVariableFunction();
			// Replaced on every call to Function, so after the first edit it holds the dialog
			// built last rather than the constructor's dialog.
			m_existingFunction = m_form;
		}

		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			m_line = line;
			m_column = column;
			m_data = data;
			if( m_data != null )
			{
				SDBVariable variable = (SDBVariable)data.data;
				// A variable that already has a function goes directly to that function's dialog.
				SDBFunction function = variable.run;
				if ( function != null )
				{
					return Function( function, colX, colWidth, mx, my, line, column, data );
				}

				m_form = m_newFunction;
				// After the chooser returns OK, variable.run is read again. If it is still null,
				// the click ends with Cancel.
				if( base.Click( colX, colWidth, mx,  my, line, column, data ) == DialogResult.OK )
				{
					function = variable.run;
					if ( function != null )
					{
						return Function( function, colX, colWidth, mx, my, line, column, data );
					}
				}
			}
			return DialogResult.Cancel;
		}

        public override string GetDisplayText( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			if( data != null )
			{
				SDBVariable variable = (SDBVariable)data.data;
				if( variable != null )
				{
                    // The text comes from variable.function, not from the run object.
                    return variable.function;
                }
			}
			return "";
		}

		public override bool AllowCopy()
		{
			return true;
		}
		public override bool isText()
		{
			return false;
		}
		public override bool AllowPaste()
		{
			return true;
		}
		public override bool AllowReset()
		{
			return true;
		}

		public override bool isEnabled( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			SDBVariable variable = (SDBVariable)data.data;
			// Read-only variables cannot have their function edited.
			if( variable != null && !variable.IsReadOnly)
			{
				return true;
			}
			return false;
		}

		public override bool isVisible( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			try
			{
				SDBVariable variable = (SDBVariable)data.data;
				return true;
			}
			catch( System.Exception )
			{
			}
			return false;
		}

		/// <summary>
		/// Builds a new dialog on every call, chosen by function type, and most dialogs receive the
		/// row wrapper. The dialog is stored in both m_existingFunction and m_form before the base
		/// Click runs, and that Click's result is returned.
		/// </summary>
		DialogResult Function( SDBFunction function, int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			DialogResult result = DialogResult.Cancel;
			SDBVariable variable = (SDBVariable)data.data;
			switch( function.type )
			{
				case EFunctionType.INPUT:
					m_existingFunction = new FFunctionInputDlg();
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.INPUTCSV:
					m_existingFunction = new FFunctionInputCsvDlg();
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.IMPORT:
					m_existingFunction = new FFunctionImportDlg();
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.RECOD:
					m_existingFunction = new FFunctionRecodDlg( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.ARITHM:
					m_existingFunction = new FFunctionArithmDlg( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.LOGIC:
					m_existingFunction = new FFunctionLogicDlg( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.NBRESP:
					m_existingFunction = new FFunctionNbResp( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.NBVAL:
					m_existingFunction = new FFunctionNbVal( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.SUMVAL:
					m_existingFunction = new FFunctionSumVal( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.DICHO1:
					m_existingFunction = new FFunctionDicho1( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.DICHO2:
					m_existingFunction = new FFunctionDicho2( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.NBLEV:
					m_existingFunction = new FFunctionNbLev( data);
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.SUMLEV:
					m_existingFunction = new FFunctionSumLev( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;

				case EFunctionType.CONST:
					m_existingFunction = new FFunctionConstDlg( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;

				case EFunctionType.TABLE:
					m_existingFunction = new FFunctionTable( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.CONCAT:
					m_existingFunction = new FFunctionConcatDlg( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.MIN:
					m_existingFunction = new FFunctionMin( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.MAX:
					m_existingFunction = new FFunctionMax( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.CONV:
					m_existingFunction = new FFunctionConv( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				// The six date-part types share one FFunctionDate dialog.
				case EFunctionType.YEAR:
				case EFunctionType.MONTH:
				case EFunctionType.QUARTER:
				case EFunctionType.DAYWEEK:
				case EFunctionType.DAYYEAR:
				case EFunctionType.WEEK:
					m_existingFunction = new FFunctionDate( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.DIFFTIME:
					m_existingFunction = new FFunctionDiffTime( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.ADDTIME:
					m_existingFunction = new FFunctionAddTime( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.CHAIN:
					m_existingFunction = new FFunctionChainDlg( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;
				case EFunctionType.SUBSTR:
					m_existingFunction = new FFunctionSubStr( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;

				case EFunctionType.POSSTR:
					m_existingFunction = new FFunctionPosStr( data );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;

				case EFunctionType.IMPORTCSV:
					m_existingFunction = new FFunctionImportCsvDlg( );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;

				case EFunctionType.PROCEDURE:
					// The script dialog receives variable.run cast with as, so a run that is not
					// an SDBScript is passed as null.
					m_existingFunction = new FScript( variable.run as SDBScript );
					m_form = m_existingFunction;
					result = base.Click( colX, colWidth, mx, my, line, column, data );
					break;

				case EFunctionType.TMUTS:
				    m_existingFunction = new FFunctionTmutS( data ); 
				    m_form = m_existingFunction;
				    result = base.Click( colX, colWidth, mx, my, line, column, data ); 
				    break;
				// A function type without a case opens nothing and reports OK.
				default:
					result = DialogResult.OK;
					break;
			}
			return result;
		}
	}

	/// <summary>
	/// Edits the name cell inline with an SDBTextBox, the same way as the format-value editor but
	/// with no Tag binding, no Parent assignment and no isEnabled check. The committed text is
	/// written through the row wrapper's SetValue.
	/// </summary>
	public class SDBListViewButtonEditorVariableName : SDBListView.SDBListViewButtonEditor
	{
        protected SDBListView.SDBTextBox m_textBox = null;

		public SDBListViewButtonEditorVariableName( SDBListView.SDBListViewButtonEditorDlg form ) : base( form )
		{
            m_textBox = new SDBTextBox(this);
		}

		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			return base.Click( colX, colWidth, mx, my, line, column, data );
		}

		public override bool AllowCopy()
		{
			return true;
		}
		public override bool AllowPaste()
		{
			return true;
		}
		public override bool AllowReset()
		{
			return true;
		}

        public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data)
        {
            // A double-click opens the inline box and reports 0.
            SetFocus(colX, colWidth, mx, my, line, column, data);
            return 0;
        }

        public override void SetFocus( int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
        {
            // Unlike the format-value editor, this one stores the cell only when data is non-null.
            if( data != null )
            {
                m_line = line;
                m_column = column;
                m_data = data;
                // Example: a 120-pixel column in an 18-pixel row gives a box 102 pixels wide.
                Rectangle rect = data.listView.GetItemRect(line);
                rect.X = colX;
	            // colWidth - rect.Height leaves space for button
                rect.Width = colWidth - rect.Height;
                data.listView.Controls.Add(m_textBox);
                m_textBox.Display(rect, this.GetDisplayText(line, column, data));
            }
        }

        public override void Accept()
        {
            // Commits the text to the cell saved by SetFocus, then hides the box.
            SetValue( m_line, m_column, m_data, m_textBox.Text );
            Close();
        }

        public override void Close()
        {
            // Only hides the box; the last cell stays in m_line, m_column and m_data.
            m_textBox.Hide();
        }

        public override void SetValue( int line, int column, SDBListView.SDBListViewItemWrapper data, object value )
        {
            if( data != null )
            {
                // The row wrapper stores the value for this column.
                data.SetValue( column, value );
            }
        }

		public override bool ProcessKey(Keys keyCode)
		{
			// Escape undoes and closes without storing, while Enter, Down, Up and Tab commit
			// first. Each handled key is reported to the list view through EditorClosed.
			switch (keyCode)
			{
				case Keys.Escape:
					m_textBox.Undo();
					Close();
					m_data.listView.EditorClosed(Keys.Escape);
					return true;
				case Keys.Enter:
					Accept();
					m_data.listView.EditorClosed(Keys.Enter);
					return true;
				case Keys.Down:
					Accept();
					m_data.listView.EditorClosed(Keys.Down);
					return true;
				case Keys.Up:
					Accept();
					m_data.listView.EditorClosed(Keys.Up);
					return true;
				case Keys.Tab:
					Accept();
					m_data.listView.EditorClosed(Keys.Tab);
					return true;
				default:
					return false;
			}
		}

        public override void ForwardKey(char key)
        {
            // A letter or digit replaces the whole text and puts the caret after it; other
            // characters are ignored.
            if (Char.IsLetterOrDigit(key))
            {
                m_textBox.Text = key.ToString();
                m_textBox.SelectionStart = 1;
            }
        }
    }

	/// <summary>
	/// Shows the title of the row's variable or, when the row is not a variable, of its occurrence.
	/// </summary>
	public class SDBListViewButtonEditorVariableTitle : SDBListView.SDBListViewButtonEditor
	{
		public SDBListViewButtonEditorVariableTitle( SDBListView.SDBListViewButtonEditorDlg form ) : base( form )
		{
		}

		public override string GetDisplayText( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			try
			{
				SDBVariable variable = (SDBVariable)data.data;
				return variable.title;
			}
			catch( System.Exception )
			{
				// If the row does not hold an SDBVariable, the cast throws and the title is read
				// from an SDBOccurence instead.
				SDBOccurence occurence = (SDBOccurence)data.data;
				return occurence.title;
			}
		}

		/// <summary>
		/// The title dialog sets the title itself; find and replace sets it here.
		/// </summary>
		public override void SetValue( int line, int column, SDBListView.SDBListViewItemWrapper data, object value )
		{
			// Hands the value to the row wrapper for this column.
			data.SetValue( column, value );
		}

		public override bool AllowCopy()
		{
			return true;
		}
		public override bool AllowPaste()
		{
			return true;
		}
		public override bool AllowReset()
		{
			return true;
		}

		public override bool isEnabled( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			if( data != null )
			{
				SDBVariable variable = (SDBVariable)data.data;
				// Enabled for any non-null row whose variable is not read-only; the cast expects a
				// variable row.
				return ( variable.IsReadOnly == false );
			}
			return false;
		}
	}

	/// <summary>
	/// Summary description for SDBListViewCheckboxFormatEdition.
	/// </summary>
	public class SDBListViewCheckboxFormatEdition : SDBListView.SDBListViewCheckbox
	{
		public SDBListViewCheckboxFormatEdition()
		{}

		/// <summary>
		/// Each click flips the label's edition flag.
		/// </summary>
		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			if( data != null )
			{
				SDBLabel label = (SDBLabel)data.data;
				label.edition = !label.edition;
				// Invalidate marks the rectangle of the row in m_line, and Update repaints it at
				// once so the new checkbox state shows without delay.
				data.listView.Invalidate(data.listView.GetItemRect(m_line));
				data.listView.Update();
			}
			// OK is returned even when data is null and nothing changed.
			return DialogResult.OK;
		}
	}

	/// <summary>
	/// Summary description for SDBListViewCheckboxFormatSort.
	/// </summary>
	public class SDBListViewCheckboxFormatSort : SDBListView.SDBListViewCheckbox
	{
		public SDBListViewCheckboxFormatSort()
		{}

		/// <summary>
		/// Each click flips the label's nosort flag and repaints the row the same way as the
		/// edition checkbox.
		/// </summary>
		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			if( data != null )
			{
				SDBLabel label = (SDBLabel)data.data;
				label.nosort = !label.nosort;
				data.listView.Invalidate(data.listView.GetItemRect(m_line));
				data.listView.Update();
			}
			return DialogResult.OK;
		}
	}

	//---------------------------
	// SDBListViewComboBoxList
	//---------------------------

	/// <summary>
	/// Summary description for SDBListViewComboBoxListVariableBase.
	/// </summary>
	public class SDBListViewComboBoxListVariableBase : SDBListView.SDBListViewComboBoxList
	{
		public SDBListViewComboBoxListVariableBase()
		{}

		public override void Load( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			// The items are rebuilt on every Load.
			Items.Clear();
			SDBVariable variable = (SDBVariable)data.data;
			if( variable != null )
			{
				foreach( SDBVariable v in variable.study.variables)
				{
					// The scan stops at the first variable whose number is not below the edited
					// variable's number. Only the variables met before it in the study's list are
					// therefore candidates.
					if( v.number >= variable.number )
					{
						break;
					}
					// Only base-type variables that the edited variable's CheckBase accepts are
					// offered.
					if( v.type == EVariableType.BASE )
					{
						if( variable.CheckBase(v) )
						{
							Items.Add( v.name );
							// The entry whose name equals the edited variable's name becomes the
							// selection.
							if( v.name.Equals( variable.name ) == true )
							{
								SelectedIndex = Items.Count-1;
							}
						}
					}
				}
			}
		}
	}

	public class SDBListViewComboBoxListVariableTypes : SDBListView.SDBListViewComboBoxList
	{
		/// <summary>
		/// Kept parallel to Items: index i holds the type displayed at index i, and
		/// GetSelectedValue relies on that match.
		/// </summary>
		protected System.Collections.ArrayList m_types = new System.Collections.ArrayList();

		public SDBListViewComboBoxListVariableTypes()
		{}

		public override void Load( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			SDBVariable variable = (SDBVariable)data.data;
			EVariableType type = variable.type;
			// A variable that names a label set is limited to the simple and multiple types.
			bool restricted = ( variable.labels != null && variable.labels.Length > 0 );
			Load( type, restricted );
		}

		void Load( EVariableType type, bool restricted )
		{
			Items.Clear();
			// Both lists are cleared together so they stay the same length.
			m_types.Clear();

			if( restricted == false )
			{
				Items.Add( SDBVariable.TypeToString( EVariableType.SIMPLE ) );
				Items.Add( SDBVariable.TypeToString( EVariableType.NUMERIC ) );
				Items.Add( SDBVariable.TypeToString( EVariableType.MULTIPLE ) );
				Items.Add( SDBVariable.TypeToString( EVariableType.TEXT ) );
				m_types.Add( EVariableType.SIMPLE );
				m_types.Add( EVariableType.NUMERIC );
				m_types.Add( EVariableType.MULTIPLE );
				m_types.Add( EVariableType.TEXT );
				// Base is offered only to a variable that is simple or already base, and it is
				// added at index 4.
				if( type == EVariableType.SIMPLE || type == EVariableType.BASE )
				{
					Items.Add( SDBVariable.TypeToString( EVariableType.BASE ) );
					m_types.Add( EVariableType.BASE );
				}
				// Example: a NUMERIC variable gets four entries with index 1 selected, and a BASE
				// variable gets five entries with index 4 selected.
				switch( type )
				{
					case EVariableType.SIMPLE :
						SelectedIndex = 0;
						break;
					case EVariableType.NUMERIC :
						SelectedIndex = 1;
						break;
					case EVariableType.MULTIPLE :
						SelectedIndex = 2;
						break;
					case EVariableType.TEXT :
						SelectedIndex = 3;
						break;
					case EVariableType.BASE :
						SelectedIndex = 4;
						break;
				}
			}
			else
			{
				Items.Add( SDBVariable.TypeToString( EVariableType.SIMPLE ) );
				Items.Add( SDBVariable.TypeToString( EVariableType.MULTIPLE ) );
				m_types.Add( EVariableType.SIMPLE );
				m_types.Add( EVariableType.MULTIPLE );
				// Example: a restricted MULTIPLE variable gets index 1; a restricted variable of
				// any type other than simple or multiple gets no index from this switch.
				switch( type )
				{
					case EVariableType.SIMPLE :
						SelectedIndex = 0;
						break;
					case EVariableType.MULTIPLE :
						SelectedIndex = 1;
						break;
				}
			}
		}

		public override object GetSelectedValue()
		{
			// Maps the selection back through m_types; a negative index gives EVariableType.NONE.
			if( SelectedIndex >= 0 )
			{
				return m_types[SelectedIndex];
			}
			return EVariableType.NONE;
		}
	}

	//--------------------------
	// SDBListViewComboBox
	//--------------------------

	/// <summary>
	/// Summary description for SDBListViewComboBoxVariableBase.
	/// </summary>
	public class SDBListViewComboBoxVariableBase : SDBListView.SDBListViewComboBox
	{
		public SDBListViewComboBoxVariableBase()
		{
			// Links the editor and its list both ways: this editor owns m_list, and SetEditor
			// gives the list its editor.
			m_list = new SDBListViewComboBoxListVariableBase();
			m_list.SetEditor( this );
		}

		public override void SetValue( int line, int column, SDBListView.SDBListViewItemWrapper data, object value )
		{
            // Writes the value through the row object's indexer at this column.
            data.data[column] = value;
		}

		public override bool isEnabled( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			// Reads the row stored in m_data rather than the data argument; with no stored row the
			// cell is disabled.
			if( m_data != null )
			{
				return ( ((SDBVariable)m_data.data).IsReadOnly == false );
			}
			return false;
		}
	}

	/// <summary>
	/// Summary description for SDBListViewComboBoxVariableTypes.
	/// </summary>
	public class SDBListViewComboBoxVariableTypes : SDBListView.SDBListViewComboBox
	{
		public SDBListViewComboBoxVariableTypes()
		{
			// Links the type list to this editor in the same two-way manner as the base combo.
			m_list = new SDBListViewComboBoxListVariableTypes();
			m_list.SetEditor( this );
		}

		public override string GetDisplayText( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			// The cell text comes from the variable's typeAsString.
			return ((SDBVariable)data.data).typeAsString;
		}

		public override bool isVisible( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			return true;
		}

		public override bool isEnabled( int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			// Read-only variables are never editable. A variable without a label set can take any
			// type, and one with a set is editable only while it is simple or multiple.
			SDBVariable variable = (SDBVariable)data.data;
			if( variable.IsReadOnly )
			{
				return false;
			}
			bool enabled = false;
			if( variable.labels == null || variable.labels.Length == 0 )
			{
				enabled = true;
			}
			else
			{
				EVariableType type = variable.type;
				switch( type )
				{
					case EVariableType.SIMPLE :
					case EVariableType.MULTIPLE :
						enabled = true;
						break;
				}
			}
			return enabled;
		}
		public override void Draw( Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListView.SDBListViewItemWrapper data )
		{
			if( isVisible( line, column, data ) == true )
			{
				SDBVariable variable = (SDBVariable)data.data;
				bool enabled = isEnabled( line, column, data );
				// Example: an enabled cell 100 wide and 18 high draws its text in the first 82
				// pixels and an 18-pixel square combo button starting at X plus 82. A disabled
				// cell uses the full width for text and draws no button.
				int width1 = ( enabled == true ? itemRect.Width-itemRect.Height : itemRect.Width );
				int left = itemRect.X + width1;
				itemRect.Width = width1;
				StringFormat format = new StringFormat();
				format.FormatFlags = StringFormatFlags.NoWrap;
				// Keeps the text on one line and ends it with an ellipsis when it is too long.
				format.Trimming = StringTrimming.EllipsisCharacter;
				g.DrawString( GetDisplayText( line, column, data ), font, brush, itemRect, format );
				if( enabled == true )
				{
					itemRect.X = left;
					itemRect.Width = itemRect.Height;
					ControlPaint.DrawComboButton( g, itemRect, ButtonState.Normal );
				}
			}
		}

		public override void SetValue( int line, int column, SDBListView.SDBListViewItemWrapper data, object value )
		{
			// Sets the type on the stored row, then calls EndPreview on the active MDI child. This
			// requires the list view's top-level control to be an FMain whose active child is an
			// FStudyWorkbook, or the casts throw.
			if( m_data != null )
			{
				((SDBVariable)m_data.data).type = (EVariableType)value;
				((FStudyWorkbook)((FMain)data.listView.TopLevelControl).ActiveMdiChild).EndPreview();
			}
		}
	}

	/// <summary>
	/// Summary description for SDBListViewEmptyHeaderOccurence.
	/// </summary>
	public class SDBListViewEmptyHeaderOccurence : SDBListView.SDBListViewEmptyHeader
	{
        /// <summary>
        /// Occurrence lists that use this header refuse insert, delete and duplicate through the
        /// three overrides below.
        /// </summary>
        public SDBListViewEmptyHeaderOccurence() : base()
		{ }

        public override bool AllowInsert()
		{
			return false;
		}
        public override bool AllowDelete()
		{
			return false;
		}
        public override bool AllowDuplicate()
		{
			return false;
		}
	}
}
