/*
 * Builds the list views through which a study's variables are shown, edited and chosen, and the
 * occurrence type that stands for one element of an array variable. Each list row keeps a wrapper
 * in its Tag. The wrapper reads column values from a variable or occurrence, and a template
 * supplies one editor per column to draw and edit that value. Array variables (dimension above 1)
 * expand into child rows, one per occurrence. When a study has no levels, the level column is
 * removed from both the ListView columns and the templates' editor lists. The wrappers then shift
 * column indexes 2 and above by one so the remaining columns still read the right field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Sytaria.SDBGraphics;
using Sytaria.Topics;
using Sytaria.Utils;
using Sytaria.Misc;

namespace Sytaria.Study
{
#region ListView For Fonction Variables Chooser
	// ******************************************************************
	// SDBListViewVariableChooser
	//    
	// ******************************************************************
	public class SDBListViewVariableChooser : SDBListView.SDBListView
	{
		// ******************************************************************
		// SDBListViewVariableChooserTemplate
		//    
		// ******************************************************************
		protected class SDBListViewVariableChooserTemplate : SDBListView.SDBListViewItemTemplate
		{

			/// <summary>
			/// Five editors, one per column in order: header, name with expand glyph, level, type
			/// and label. Index 2 is the level editor that HideLevels and ShowLevels take out and
			/// put back.
			/// </summary>
			public SDBListViewVariableChooserTemplate()
			{
				m_editors.Add(new SDBListView.SDBListViewHeader());
				m_editors.Add(new SDBListViewLabelVariableChooserName());

				// Variable Level
				m_editors.Add(new SDBListView.SDBListViewEditor());

				// Variable Type
				m_editors.Add(new SDBListView.SDBListViewEditor());

				// Variable Label
				m_editors.Add(new SDBListView.SDBListViewEditor());
			}

			/// <summary>
			/// Takes the level editor out of position 2 and keeps it in _levelsEditor. The null
			/// check makes a repeated call do nothing, so the other editors stay in place.
			/// </summary>
			public void HideLevels()
			{
				if (_levelsEditor == null)
				{
					_levelsEditor =  (SDBListView.SDBListViewEditor)m_editors[2];
 
					m_editors.RemoveAt(2); 
				} 
			}
 
			/// <summary>
			/// Puts the stashed level editor back at position 2 and clears the stash; does nothing
			/// when nothing was hidden.
			/// </summary>
			public void ShowLevels()
			{
				if (_levelsEditor != null)
				{
					m_editors.Insert(2, _levelsEditor);
					_levelsEditor = null; 
				} 
			}
 
			/// <summary>
			/// Non-null only while the level column is hidden, so it also serves as the hidden
			/// flag.
			/// </summary>
			private SDBListView.SDBListViewEditor _levelsEditor = null;
		}
		// ******************************************************************
		// SDBListViewLabelVariableChooserName
		//    
		// ******************************************************************
		protected class SDBListViewLabelVariableChooserName : SDBListView.SDBListViewEditor
		{
			public SDBListViewLabelVariableChooserName()
			{
			}

			// ******************************************************************
			// Get DisplayText
			// ******************************************************************
			public override String GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data) 
			{
				// Array variables show their size after the name: a variable named age with
				// dimension 3 displays as age[3]. Dimension 1 or less shows the bare name, and a
				// null wrapper yields an empty string.
				if (data != null)
				{
					SDBVariable variable = (SDBVariable)((SDBListViewVariableChooserWrapper)data).data; 

					if (variable.dimension > 1)
					{
						return variable.name + "[" + variable.dimension.ToString() + "]"; 
					}
					else
					{
						return variable.name; 
					}
				}
				return ""; 
			}

			// ******************************************************************
			// Draw
			// ******************************************************************
			public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListView.SDBListViewItemWrapper data) 
			{ 
				// The left part of the cell, a square as wide as the row is high, is kept for the
				// expand glyph, and the text is drawn to its right. For a 100 by 16 cell, the
				// glyph box is 16 by 16 at the left edge and the text gets a rectangle shifted 16
				// pixels right and 84 wide.
				if (isVisible(line, column, data)) 
				{
					if (data != null)
					{
						SDBVariable variable = (SDBVariable)data.data; 
						// A variable with a topic is drawn in the topic's font style, family, size
						// and color. Without a topic, the caller's font and brush are used as
						// passed.
						SDBTopicData topic = variable?.Topic; 

						if (topic != null)
						{
							SDBFontData fontData = topic.fontData; 

							// Set Font
							FontStyle fontStyle = fontData.bold ? FontStyle.Bold : FontStyle.Regular; 

							if (fontData.italic)
							{
								fontStyle |= FontStyle.Italic;
							}
							if (fontData.underline)
							{
								fontStyle |= FontStyle.Underline;
							}
							if (fontData.strikeOut)
							{
								fontStyle |= FontStyle.Strikeout; 
							}
							// The font and brush built from the topic are disposed after drawing.
							font = new Font(fontData.family, fontData.size, fontStyle);

							// Set Brush
							brush = new SolidBrush(fontData.color.color); 
						}

						// Dessin d'un rectangle pour le squelette du Datamap
						Rectangle checkBox = itemRect; 
						checkBox.Width = itemRect.Height;

						itemRect.Width -= itemRect.Height; 

						// Only array variables get a glyph: minus when their occurrence rows are
						// shown, plus when collapsed. Other rows leave the square empty.
						if (data.HasChildren())
						{
							if (data.IsExpanded())
							{
								DrawMinus(g, font, brush, checkBox);
							}
							else
							{
								DrawPlus(g, font, brush, checkBox); 
							}
						}
						itemRect.X += itemRect.Height; 

						base.Draw(g, font, brush, itemRect, line, column, data); 

						// Only the font and brush made here are disposed; the caller's objects are
						// left alone when no topic applied.
						if (topic != null)
						{
							font.Dispose();
							brush.Dispose();
						}
					} 
				} 
			}

			// ******************************************************************
			// Click
			// ******************************************************************
			public override DialogResult Click(Int32 colX, Int32 colWidth, Int32 mx, Int32 my, Int32 line, Int32 column, SDBListView.SDBListViewItemWrapper data) 
			{
				// Line and column are recorded even when the cell is not visible.
				m_line = line;
				m_column = column;
				DialogResult result = DialogResult.OK;
				if (isVisible(line, column, data)) 
				{
					Rectangle rect = data.listView.GetItemRect(line); 

					// A click within the glyph square expands or collapses the variable's
					// occurrence rows. The square is measured from the column's left edge and is
					// as wide as the row is high. Clicks elsewhere in the cell do nothing here,
					// and the result is OK in every case.
					if (mx - colX < rect.Height)
					{
						data.listView.Toggle(line);
					} 
				}
			
				return result; 
			} 
		}
		// ******************************************************************
		// SDBListViewVariableChooserOccurenceTemplate
		//    
		// ******************************************************************
		protected class SDBListViewVariableChooserOccurenceTemplate : SDBListView.SDBListViewItemTemplate
		{
			/// <summary>
			/// One shared instance, which Get hands to every occurrence child row the chooser
			/// wrapper creates.
			/// </summary>
			private static SDBListViewVariableChooserOccurenceTemplate m_template = new SDBListViewVariableChooserOccurenceTemplate();

			/// <summary>
			/// Same five-column layout as the variable template, with an empty header and the
			/// occurrence key in place of the header and name editors.
			/// </summary>
			public SDBListViewVariableChooserOccurenceTemplate()
			{
				m_editors.Add(new SDBListViewEmptyHeaderOccurence());

				// Variable ID
				m_editors.Add(new SDBListViewLabelOccurenceKey());

				// Variable Level
				m_editors.Add(new SDBListView.SDBListViewEditor());

				// Variable Type
				m_editors.Add(new SDBListView.SDBListViewEditor());

				// Variable Label
				m_editors.Add(new SDBListView.SDBListViewEditor());
			}

			public static SDBListViewVariableChooserOccurenceTemplate Get()
			{
				return m_template; 
			}

			/// <summary>
			/// Removes the level editor at position 2 without stashing it, so this class gives no
			/// way to put it back.
			/// </summary>
			public void HideLevels()
			{
				m_editors.RemoveAt(2); 
			}
		}
		// ******************************************************************
		// SDBListViewVariableChooserWrapper
		//    
		// ******************************************************************
		protected class SDBListViewVariableChooserWrapper : SDBListView.SDBListViewItemWrapper
		{
			public SDBListViewVariableChooserWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template) : base (listView, data, template)
			{
			}

			// ******************************************************************
			// GetValue
			// ******************************************************************
			public override object GetValue(int index) 
			{
				// Maps a view column to a variable field: 0 number, 1 name, 2 level, 3 type text,
				// 4 title. Without levels the level column is gone, so view index 2 becomes 3 and
				// reads the type, and 3 reads the title. Any other index, or a null variable,
				// yields null.
				SDBVariable variable = (SDBVariable)m_data; 

				if (variable != null) 
				{
					if (!variable.study.hasLevels && index >= 2) 
					{
						index++; 
					}
					switch (index) 
					{ 
						case 0: 
							return variable.number;

						case 1: 
							return variable.name;

						case 2: 
							return variable.level;

						case 3: 
							return variable.typeAsString;

						case 4: 
							return variable.title; 
					} 
				}
				return null; 
			}

			public override bool HasChildren()
			{
				// A row has child rows only when its variable is an array (dimension above 1). Any
				// exception while checking is logged, and the row is treated as having none.
				try 
				{
					SDBVariable variable = (SDBVariable)m_data; 

					if (variable != null) 
					{
						return variable.dimension > 1; 
					} 
				}
				catch (Exception e)
				{
					Logger.Error(e.ToString()); 
				}
				return false; 
			}

			public override int ChildrenCount()
			{
				// Child rows are counted from the occurrence list, not from the dimension.
				return ((SDBVariable)m_data).occurences.Count; 
			}

			public override SDBListView.SDBListViewItemWrapper WrappedChildAt(int index) 
			{
				// Builds a fresh wrapper for the occurrence at index on each call, using the
				// shared occurrence template. It also marks whether this is the first or last
				// child: with 3 occurrences, index 0 is first and index 2 is last.
				SDBVariable variable = (SDBVariable)m_data; 
				SDBOccurence o = (SDBOccurence)variable.occurences[index]; 
				SDBListViewVariableChooserOccurenceWrapper child = new SDBListViewVariableChooserOccurenceWrapper(m_listView, o, SDBListViewVariableChooserOccurenceTemplate.Get()); 

				child.first = (index == 0); 
				child.last = (index == variable.occurences.Count - 1); 
				return child; 
			}
		}
		// ******************************************************************
		// SDBListViewVariableChooserOccurenceWrapper
		//    
		// ******************************************************************
		protected class SDBListViewVariableChooserOccurenceWrapper : SDBListView.SDBListViewItemWrapper
		{
			public SDBListViewVariableChooserOccurenceWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template) : base (listView, data, template) 
			{
			}

			// ******************************************************************
			// GetValue
			// ******************************************************************
			public override object GetValue(int index) 
			{
				// Uses the same column shift as the variable wrapper when the study has no levels.
				// Columns 0 and 1 go to the base wrapper, level (as text) and type come from the
				// parent variable, and column 4 shows the occurrence's own title.
				SDBOccurence occurence = (SDBOccurence)m_data; 

				if (!occurence.variable.study.hasLevels && index >= 2) 
				{
					index++; 
				}
				switch (index) 
				{ 
					case 0: 
						return base.GetValue(0); 

					case 1: 
						return base.GetValue(1); 

					case 2: 
						return occurence.variable.level.ToString(); 

					case 3: 
						return occurence.variable.typeAsString; 

					case 4: 
						return occurence.title; 

					default: 
						return null; 
				} 
			}
		}
		/// <summary>
		/// Template shared by all rows built in Reload; SetStudy replaces it.
		/// </summary>
		protected SDBListViewVariableChooserTemplate m_template;
		/// <summary>
		/// Variables listed by Reload. They are set through SetStudy and must be present before
		/// Reload runs.
		/// </summary>
		protected System.Collections.IList m_variables;
		protected bool m_hasLevels;
		/// <summary>
		/// Holds the level ColumnHeader while it is out of Columns and is null while the column is
		/// shown, mirroring the template's stash.
		/// </summary>
		protected ColumnHeader m_levelColumnHeader;

		public SDBListViewVariableChooser()
		{
			// Filters are registered for columns 1 and 2 here; SetStudy registers one more for
			// column 3 when the study has levels.
			AddFilter(1, false);
			AddFilter(2, true);
		}

		// ******************************************************************
		// SetStudy
		// ******************************************************************
		public void SetStudy(bool hasLevels, System.Collections.IList variables)
		{
			// With a null list, only the fields are stored and the columns and template stay as
			// they were. Otherwise a new template is built, and the level column is hidden or
			// shown at position 2 in both Columns and the template, so every header stays aligned
			// with its editor. The stash check makes repeated calls with the same flag leave
			// Columns unchanged.
			m_variables = variables;
			m_hasLevels = hasLevels; 
			if (m_variables != null)
			{
				m_template = new SDBListViewVariableChooserTemplate();
				if (!m_hasLevels) 
				{
					if (m_levelColumnHeader == null)
					{
						m_levelColumnHeader = Columns[2];
						Columns.RemoveAt(2);
					}
					m_template.HideLevels();
				}
				else
				{
					if (m_levelColumnHeader != null) 
					{
						Columns.Insert(2, m_levelColumnHeader); 
						m_levelColumnHeader = null; 
					}
					AddFilter(3, true);
 
					m_template.ShowLevels();
				} 
			}
		}

		// ******************************************************************
		// Reload
		// ******************************************************************
		public override void Reload()
		{
			// Rebuilds every row from m_variables with one wrapper each and empty item text; the
			// wrapper supplies what is drawn.
			this.Items.Clear();

			foreach (SDBVariable variable in m_variables) 
			{
				ListViewItem item = Items.Add("");
				item.Tag = new SDBListViewVariableChooserWrapper(this, variable, m_template); 
			}
		}

		// ******************************************************************
		// Reload From Variable
		// ******************************************************************
		public virtual void Reload(SDBVariable v)
		{
			// Lists only the variables before v in m_variables, and IndexOf is evaluated on each
			// pass. If v is not in the list, IndexOf gives -1 and no rows are added; if v is
			// first, the list also stays empty.
			this.Items.Clear();

			if (m_variables.Count > 0)
			{
				for (int i = 0; i < m_variables.IndexOf(v); i++)
				{
					ListViewItem item = Items.Add("");
					item.Tag = new SDBListViewVariableChooserWrapper(this, (SDBVariable)m_variables[i], m_template); 
				} 
			}
		}

	}
#endregion
#region Datamap
	// ******************************************************************
	// SDBListViewVariables
	//    
	// ******************************************************************
	public class SDBListViewVariables : SDBListView.SDBListView
	{
		private SDBStudy m_study;
		public SDBStudy study
		{
			get { return m_study;}
			set { m_study = value;}
		}

		/// <summary>
		/// Three templates: one for editable variables, one built with the read-only flag, and one
		/// for occurrence rows. HideLevels strips the level editor from all three.
		/// </summary>
		private SDBVariableDisplayTemplate m_variableTemplate = new SDBVariableDisplayTemplate(); 
		private SDBVariableDisplayTemplate m_readOnlyVariableTemplate = new SDBVariableDisplayTemplate(true); 
		private SDBOccurenceDisplayTemplate m_occurenceTemplate = new SDBOccurenceDisplayTemplate();

		public SDBListViewVariables()
		{
			// Starts with the first column selected; Reload sets it back to 0 as well.
			selectedColumn = 0;
		}

		// ******************************************************************
		// Delete Tag
		// ******************************************************************
		protected override bool DeleteTag(object tag)
		{ 
			// An occurrence derives from SDBVariable, so this cast accepts both kinds of tag.
			// Deletion stops at the first of three checks: the variable is read-only, other
			// variables still reference it (an error is shown), or the user answers No. After
			// that, the exact runtime type name picks the action. A plain variable is removed from
			// its study by name; anything else is treated as an occurrence and removed from its
			// parent by key.
			SDBVariable variable = (SDBVariable)tag; 

			if (variable.IsReadOnly)
			{
				return false;
			}
			if (variable.ReferencedBy().Count > 0)
			{
				// error: can't delete referenced variable
				SDBMessages.DisplayError(variable.name, "Error.DeleteReferencedVariable");
				return false;
			}
			if (MessageBox.Show(SDBMessages.GetMessage("Warning.DeleteVariableConfirmation", variable.name), m_study.title, MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return false;
			}
			if (tag != null)
			{
				if (tag.GetType().Name.Equals("SDBVariable"))
				{
					return variable.study.RemoveVariable(variable.name); 
				}
				else
				{
					SDBOccurence occurence = (SDBOccurence)tag; 
					return occurence.variable.RemoveOccurence(occurence.key); 
				}
			}
			return false; 
		}
		// ******************************************************************
		// New Tag
		// ******************************************************************
		protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from)
		{ 
			// There are two ways in. Copying from a variable row wrapper inserts a new variable at
			// index through the study; with no source, a blank variable is added to the study of
			// the form's workbook. Any other source type, or a failed insert, yields null.
			SDBVariableDisplayWrapper wrapper = null; 
			SDBVariable insertedVariable = null; 

			if (from != null)
			{
				if (from.GetType().Name.Equals("SDBVariableDisplayWrapper")) 
				{
					wrapper = (SDBVariableDisplayWrapper)from;
					if (wrapper != null) 
					{
						SDBVariable v = (SDBVariable)wrapper.data;

						// next line test is to avoid inserting a variable above the last one (nobody likes this...)
						if (v.IsReadOnly && v != m_study.LastVariable) 
						{
							return null; 
						}
						insertedVariable = m_study.InsertVariable(index);
						if (insertedVariable != null) 
						{
							return new SDBVariableDisplayWrapper(this, insertedVariable, m_variableTemplate, m_occurenceTemplate); 
						} 
						return null; 
					} 
				}
			}
			else 
			{
				insertedVariable = new SDBVariable(m_study); 
				FStudyWorkbook.GetWorkbook(this).study.AddVariable(insertedVariable); 
				return new SDBVariableDisplayWrapper(this, insertedVariable, m_variableTemplate, m_occurenceTemplate); 
			}
			return null; 
		}

		// ******************************************************************
		// Reset Item
		// ******************************************************************
		protected override void ResetItem(int line, int column, object tag)
		{
			// Resets the given column on a plain variable or an occurrence, chosen by exact type
			// name; other tag types are ignored.
			if (tag != null)
			{
				Type type = tag.GetType(); 

				if (type.Name.Equals("SDBVariable"))
				{
					((SDBVariable)tag).Reset(column); 
				}
				else if (type.Name.Equals("SDBOccurence"))
				{
					((SDBOccurence)tag).Reset(column); 
				}
			} 
		}
		// ******************************************************************
		// Swap
		// ******************************************************************
		protected override int Swap(int i, int j)
		{         
			// Moves the row at i to j and returns the index where the moved row ends up.
			// Out-of-range indexes return i, so nothing moves.
			if (i < 0 || i >= Items.Count || j < 0 || j >= Items.Count)
			{ 
				return i;
			} 
			object tag1 = Items[i].Tag;
			object tag2 = Items[j].Tag;

			// Both rows hold variables, so they are handled top-first as firstI and secondJ
			// whatever the direction of the move.
			if (tag1.GetType().Name.Equals("SDBVariableDisplayWrapper")) 
			{
				if (tag2.GetType().Name.Equals("SDBVariableDisplayWrapper"))
				{
					int firstI = (i < j) ?  i : j;
					int secondJ = (i < j) ? j : i; 
					SDBVariableDisplayWrapper v1 = (SDBVariableDisplayWrapper)Items[firstI].Tag; 
					SDBVariableDisplayWrapper v2 = (SDBVariableDisplayWrapper)Items[secondJ].Tag; 

					SDBVariable var1 = (SDBVariable)v1.data; 
					SDBVariable var2 = (SDBVariable)v2.data; 
					// Read-only variables never move. The lower variable also stays in place if it
					// is computed and its run's first parameter table holds the upper variable's
					// name.
					if (var1.IsReadOnly || var2.IsReadOnly) 
					{
						return i; 
					}
					// Check variable dependencies if one of the two variables is computed
					Hashtable ht1 = new Hashtable(); 
					Hashtable ht2 = new Hashtable(); 
					if (var2.run != null) 
					{
						var2.run.Parameters(ht1, ht2); 
						if (ht1.ContainsKey(var1.name)) 
						{
							return i; 
						} 
					}
					// The variables don't have dependencies, or one of the variables is not computed
					var1.study.SwapVariables(var1.number - 1, var2.number - 1); 
					// Expanded rows are collapsed before the tags trade places, so each tag lands
					// on its variable's row. The lower one is collapsed first so firstI keeps its
					// index; collapsing the upper one then shifts secondJ up by its child count.
					bool firstIe = v1.IsExpanded(); 
					bool secondJe = v2.IsExpanded(); 

					if (secondJe)      
					{
						this.Toggle(secondJ); 
					}
					if (firstIe)   
					{ 
						this.Toggle(firstI); 
						secondJ -= v1.ChildrenCount(); 
					}
					// After the swap v1 sits lower and is re-expanded first, again so firstI does
					// not move, then v2 above it.
					Items[firstI].Tag = v2; 
					Items[secondJ].Tag = v1; 


					if (firstIe)      
					{
						this.Toggle(secondJ); 
					}
					if (secondJe)   
					{ 
						this.Toggle(firstI); 
					}
					// Moving down returns j corrected for child rows. Example: v1 at row 0,
					// expanded with 3 children, and v2 collapsed at row 4. Collapsing makes v2 row
					// 1, the tags swap, v1 re-expands at row 1, and the result is 4 - 3 = 1, v1's
					// new row. Moving up returns j, which is firstI, where the moved variable now
					// sits.
					if (i == firstI) 
					{
						if (firstIe)
						{
							j -= v1.ChildrenCount(); 
						}
						if (secondJe)
						{
							j += v2.ChildrenCount();
						}  
						return j;
					}
					return j; 
				}
				else
				{
					// The target row is an occurrence, so the target index is shifted by an
					// occurrence count and the swap is retried. Moving down adds the moving
					// variable's count; moving up subtracts the count of the target occurrence's
					// parent.
					if (j > i) 
					{
						SDBVariable v = (SDBVariable)((SDBListView.SDBListViewItemWrapper)tag1).data; 

						return Swap(i, j + v.occurences.Count); 
					}
					else
					{ 
						SDBOccurence o = (SDBOccurence)((SDBListView.SDBListViewItemWrapper)tag2).data; 

						j = j - o.variable.occurences.Count; 
						return Swap(i, j); 
					} 
				} 
			} 
			else
			{
				// The row being moved is an occurrence, so nothing is swapped. The result is j
				// when the target is also an occurrence row, and i otherwise.
				if (tag2.GetType().Name.Equals("SDBOccurenceDisplayWrapper"))
				{
					return j; 
				} 
				else
				{
					return i; 
				} 
			}
		}
		// ******************************************************************
		// Hide Levels
		// ******************************************************************
		public void HideLevels()
		{
			// Removes column 2 and the editor at position 2 of all three templates, keeping header
			// and editor indexes aligned; nothing is kept to restore them.
			Columns.RemoveAt(2);
			m_variableTemplate.HideLevels(); 
			m_readOnlyVariableTemplate.HideLevels(); 
			m_occurenceTemplate.HideLevels(); 
		}

		// ******************************************************************
		// Add ListView Item
		// ******************************************************************
		public void AddListViewItem(SDBVariable v)
		{
			ListViewItem item = Items.Add("");

			// Read-only variables get the template built with the read-only flag; occurrence rows
			// use the same occurrence template either way.
			if (v.IsReadOnly) 
			{
				item.Tag = new SDBVariableDisplayWrapper(this, v, m_readOnlyVariableTemplate, m_occurenceTemplate);
 
			}
			else
			{
				item.Tag = new SDBVariableDisplayWrapper(this, v, m_variableTemplate, m_occurenceTemplate); 
			} 
		}
		// ******************************************************************
		// Clone Tag
		// ******************************************************************
		protected override SDBListView.SDBListViewItemWrapper CloneTag(int index, object from)
		{ 
			// Only an editable variable row can be cloned. The study duplicates the variable at
			// its zero-based position (number - 1), and the copy gets a new wrapper with the
			// editable template. Read-only variables, other source types or a failed duplicate
			// yield null.
			SDBVariableDisplayWrapper wrapper = null;
			if (from != null && from.GetType().Name.Equals("SDBVariableDisplayWrapper")) 
			{
				wrapper = (SDBVariableDisplayWrapper)from;
				if (wrapper != null)
				{
					SDBVariable v = (SDBVariable)wrapper.data; 
					if (v.IsReadOnly)
					{
						return null; 
					}
					SDBVariable clonedVariable = v.study.DuplicateVariable(v.number - 1);
					if (clonedVariable != null) 
					{ 
						return new SDBVariableDisplayWrapper(this, clonedVariable, m_variableTemplate, m_occurenceTemplate);
					} 
					return null; 
				} 
			} 
			return null;
		}
		// ******************************************************************
		// GetDefaultTemplate
		// ******************************************************************
		public override SDBListView.SDBListViewItemTemplate GetDefaultTemplate()
		{
			return m_variableTemplate; 
		}
		// ******************************************************************
		// PasteObject
		// ******************************************************************
		/// <summary>
		/// Called by Paste method.
		/// You should overload this method in order to manage your paste just the way you want.
		/// Use CloneObject if you wants to do a full copy of entire collection items at paste...
		/// <param name="copy">object to copy to</param>
		/// <param name="org">object to copy from</param>
		/// </summary> 
		public override bool PasteObject(IList copy, IList org) { 
			// A copied function is not pasted as a row. It becomes the run of each selected
			// variable row whose type and dimension equal those of the function's variable, its
			// state is reset, and its variable is pointed at that row's variable. Unmatched rows
			// are skipped, and the result is true even when nothing matched.
			if (org is Functions.SDBFunction) 
			{
				Functions.SDBFunction orgF = (Functions.SDBFunction)org;
				foreach (object selectedItem in SelectedItems) 
				{
					SDBListView.SDBListViewItemWrapper item = (SDBListView.SDBListViewItemWrapper)((ListViewItem)selectedItem).Tag; 

					// we can paste the function only if variable is of the same type as
					// the function result and they have the same number of occurences
					if(item is SDBVariableDisplayWrapper)
					{
						SDBVariable v2 = (SDBVariable)item.data; 
						if (v2.type == orgF.variable.type && v2.dimension == orgF.variable.dimension) 
						{ 
							v2.run = orgF; 
							v2.ResetRun();
							v2.run.variable = v2; 
						}
					}
				}
				return true;
			}
			else
			{
				// Pasting a variable fails when its name is already used in this study. Otherwise
				// copy takes the source's fields and is moved into this study. If its label set
				// name is missing here, a clone of the source study's label set is added under the
				// same name.
				string ccopyName;
				SDBVariable v1 = (SDBVariable)copy;   // The copied object

				ccopyName = ((SDBVariable)org).name;
				if (m_study.variablesHT.ContainsKey(ccopyName))
					return false;

				v1.InitFrom((SDBVariable)org);    // the original object
				v1.study = m_study;

				if(v1.labels != null && v1.labels.Length > 0 && !m_study.labels.ContainsKey(v1.labels) ) 
				{
					SDBLabels originalLabels = (SDBLabels)(((SDBVariable)org).study.labels[v1.labels]);
					m_study.labels.Add(v1.labels, originalLabels.Clone(v1.labels));
				}

				return true;
			}
		}      
		// ******************************************************************
		// Import
		// ******************************************************************
		public override void Import()
		{ 
			FImportOrLinkVariablesDlg dlg = new FImportOrLinkVariablesDlg(m_study, "Import");
			// After OK in the dialog, the whole list is rebuilt and scrolled so the last row is
			// visible. EnsureVisible only scrolls and does not change the selection; Cancel leaves
			// the list as it is.
			if (dlg.Display() == DialogResult.OK)
			{
				// Complete refresh
				Reload();
 
				// Put selection on last item
				if (Items.Count > 0)
				{
					EnsureVisible(Items.Count - 1);
				} 
			} 
		}

        // ******************************************************************
        // Link
        // ******************************************************************
		public void Link()
		{
			FImportOrLinkVariablesDlg dlg = new FImportOrLinkVariablesDlg(m_study, "Link");
			// Same flow as Import, with the dialog opened in Link mode.
			if (dlg.Display() == DialogResult.OK)
			{
				// Complete refresh
				Reload();

				// Put selection on last item
				if (Items.Count > 0)
				{
					EnsureVisible(Items.Count - 1);
				} 
			} 
		}
		// ******************************************************************
		// Frequency Table
		// ******************************************************************
		public void FrequencyTable()
		{
			// We only need to display variables themselve when doing a frequency
			ArrayList variables = new System.Collections.ArrayList(); 
			// Each selected row, variable or occurrence, becomes one frequency table entry.
			foreach (System.Windows.Forms.ListViewItem item in SelectedItems)
			{
				SDBListView.SDBListViewItemWrapper wrapper = item.Tag as SDBListView.SDBListViewItemWrapper; 

				 variables.Add(new Sytaria.FrequencyTable.SDBVariableFrequencyTable(wrapper.data as Sytaria.Study.SDBVariable)); 
			}
			if (variables.Count > 0)
			{ 
				// When the study has no data files, the user is asked for one or more. If that
				// dialog is cancelled, the list stays empty and the builder still runs with it.
				if (m_study.dataFiles.Count == 0) 
				{
					// Let's ask at least one file
					System.Windows.Forms.OpenFileDialog od = new System.Windows.Forms.OpenFileDialog(); 
					od.Multiselect = true;
					if (od.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{ 
						// Every chosen file becomes a data file of the study.
						m_study.dataFiles.Clear(); 
						m_study.dataFiles.InsertRange(0, od.FileNames); 
					} 
				}
				// Builds the tables from the study's data files, then shows them in a modal
				// viewer.
				Sytaria.FrequencyTable.SDBFrequencyTableBuilder builder = new Sytaria.FrequencyTable.SDBFrequencyTableBuilder(m_study, variables); 
				builder.Execute(m_study.dataFiles);

				Sytaria.FrequencyTable.FFrequencyTableViewer viewer = new Sytaria.FrequencyTable.FFrequencyTableViewer(variables);
				viewer.ShowDialog(); 
			} 
		}
		// ******************************************************************
		// Reload
		//    
		// ******************************************************************
		public override void Reload()
		{
			// Remembers the first selected index so the same position can be selected after the
			// rebuild. The list is refilled from the study's variables between BeginUpdate and
			// EndUpdate.
			int errorIndex = -1;

			if (SelectedIndices.Count > 0) 
			{
				errorIndex = SelectedIndices[0];
			}
			BeginUpdate();
			Items.Clear();

			foreach (SDBVariable variable in m_study.variables) 
			{
				AddListViewItem(variable);
			}

			// Select item clicked if it exists
			if (errorIndex != -1) 
			{
				// If the remembered index no longer exists, or nothing was selected, the first row
				// is selected. For example, with row 7 selected and 5 rows after the reload, row 0
				// is selected; an empty list selects nothing.
				if (errorIndex < Items.Count)
				{
					Items[errorIndex].Selected = true;
				}
				else
				{
					if (Items.Count > 0)
					{
						Items[0].Selected = true;
					} 
				}
			}
			else 
			{
				if (Items.Count > 0)
				{
					Items[0].Selected = true;
				} 
			}
			selectedColumn = 0; 
			EndUpdate();
		}

		// ******************************************************************
		// Apply Topic
		// ******************************************************************
		public void ApplyTopic(SDBTopicData topic)
		{
			// Assigns the topic to the data behind each selected row. Occurrences derive from
			// SDBVariable, so occurrence rows take it too.
			BeginUpdate();

			foreach (System.Windows.Forms.ListViewItem item in SelectedItems)
			{
				SDBListView.SDBListViewItemWrapper wrapper = item.Tag as SDBListView.SDBListViewItemWrapper; 
				SDBVariable variable = (SDBVariable)wrapper.data; 

				variable.Topic = topic;
			}
			EndUpdate();
		}

		private void InitializeComponent()
		{
			this.Tag = "";
		} 

		// ******************************************************************
		// Get Selection
		// ******************************************************************
		public SDBVariable GetSelection()
		{
			// Возвращаем переменную из списка, если она выбрана 
			foreach (ListViewItem selected in SelectedItems) 
			{
				// Returns the data of the first selected row, or null when nothing is selected or
				// that data is not a variable.
				return (selected.Tag as SDBListView.SDBListViewItemWrapper).data as SDBVariable; 
			}
			return null; 
		}
	    
		public IList<SDBVariable> GetAllSelectedVariables()
		{
			// Entries follow selection order; a row whose data is not an SDBVariable adds a null
			// entry.
			List<SDBVariable> variables = new List<SDBVariable>(); 
			foreach (ListViewItem selected in SelectedItems) 
			{
				SDBVariable v = (selected.Tag as SDBListView.SDBListViewItemWrapper).data as SDBVariable;
				variables.Add(v); 
			}
			return variables; 
		}
	}
#endregion
#region TextBox
	// ******************************************************************
	// SDBListViewTextBoxVariableName
	//    
	// ******************************************************************
	public class SDBListViewTextBoxVariableName : SDBListView.SDBListViewTextBox
	{
		public SDBListViewTextBoxVariableName()
		{
		}

		// ******************************************************************
		// Get DisplayText
		// ******************************************************************
		public override String GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data) 
		{
			// Any failure, such as a null wrapper or data that is not a variable, shows an empty
			// name.
			try
			{
				return ((SDBVariable)data.data).name; 
			}
			catch (Exception)
			{
				return ""; 
			}
		}
		// ******************************************************************
		// Draw
		// ******************************************************************
		public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListView.SDBListViewItemWrapper data) 
		{       
			// With a topic, the name is drawn in the topic's font, color and alignment on a single
			// line, trimmed with an ellipsis and indented by topic.indent space widths. Without a
			// topic, the base editor draws it.
			SDBVariable variable = (SDBVariable)data.data; 
			SDBTopicData topic = variable.Topic; 

			if (topic != null) 
			{
				SDBFontData fontData = topic.fontData; 

				// Set Font
				FontStyle fontStyle = fontData.bold ? FontStyle.Bold : FontStyle.Regular; 

				if (fontData.italic)
				{
					fontStyle |= FontStyle.Italic;
				}
				if (fontData.underline)
				{
					fontStyle |= FontStyle.Underline;
				}
				if (fontData.strikeOut)
				{
					fontStyle |= FontStyle.Strikeout; 
				}
				Font f = new Font(fontData.family, fontData.size, fontStyle);

				// Set Format
				StringFormat df = new StringFormat();
				df.FormatFlags = StringFormatFlags.NoWrap; 
				df.Trimming = StringTrimming.EllipsisCharacter; 
				df.Alignment = fontData.stringFormat.Alignment; 

				// Example: a space 4.2 pixels wide in this font and an indent of 3 give
				// Round(12.6) = 13 pixels. If the indent uses up the whole cell, no text is drawn.
				int indent = (int)Math.Round(g.MeasureString(" ", f).Width * topic.indent); 

				itemRect.X += indent; 
				itemRect.Width -= indent; 
				if (itemRect.Width > 0) 
				{
					// Set Brush
					Brush b = new SolidBrush(fontData.color.color); 

					// Display text with assigned font
					g.DrawString (variable.name, f, b, itemRect, df);
					b.Dispose(); 
				} 
				f.Dispose();
				df.Dispose();
			}
			else
			{
				base.Draw(g, font, brush, itemRect, line, column, data); 
			} 
		}
		// ******************************************************************
		// SetFocus
		// ******************************************************************
		public override void SetFocus(Int32 colX, Int32 colWidth, Int32 mx, Int32 my, Int32 line, Int32 column, SDBListView.SDBListViewItemWrapper data) 
		{
			// Focusing the cell is handled exactly like a double click on it.
			DoubleClick(colX, colWidth, mx, my, line, column, data); 
		}
	
		// ******************************************************************
		// Set Value
		// ******************************************************************
		public override void SetValue(int line, int column, SDBListView.SDBListViewItemWrapper data, object value) 
		{
			// Works on the wrapper held in m_data, not on the data argument. Nothing changes when
			// there is no wrapper, no value, or the value equals the current name. If the name
			// setter throws, the invalid-name message is shown with the rejected value as caption.
			if (m_data != null && value != null)
			{
				SDBVariable variable = (SDBVariable)m_data.data;

				if (!variable.name.Equals(value)) 
				{ 
					try 
					{
						variable.name = (String)value; 
					}
					catch (Exception) 
					{
						MessageBox.Show(FMain.message("Study.Variable.Error.InvalidVariableName"), (String)value); 
					}     
				} 
			} 
		}
		// ******************************************************************
		// Current cell can be copied
		// ******************************************************************
		public override bool AllowCopy()
		{
			// Copy, paste and reset are all refused for the name cell.
			return false; 
		}
		// ******************************************************************
		// Current cell can be paste
		// ******************************************************************
		public override bool AllowPaste()
		{
			return false; 
		}
		// ******************************************************************
		// Reset
		// ******************************************************************
		public override bool AllowReset()
		{
			return false; 
		}
		// ******************************************************************
		// True if the column is editable otherwise return false;
		// ******************************************************************
		public override bool isEnabled(int line, int column, SDBListView.SDBListViewItemWrapper data) 
		{ 
			// Editable only while bound to a wrapper whose variable is not read-only; this reads
			// m_data, not the data argument.
			return m_data != null && !((SDBVariable)m_data.data).IsReadOnly; 
		}
	}
#endregion
#region SDBOccurence
	// ******************************************************************
	// SDBOccurence
	//    
	// ******************************************************************
	public class SDBOccurence : SDBVariable 
	{
		/// <summary>
		/// Parent array variable this occurrence belongs to; most inherited settings are read from
		/// it.
		/// </summary>
		protected SDBVariable m_variable;
		/// <summary>
		/// Snapshot taken by StartTransaction and cleared by Commit or Rollback.
		/// </summary>
		protected SDBOccurence m_copy;
    
		// ******************************************************************
		// Source Variable Name
		// ******************************************************************
		public override string variableName { get { return m_variable.name; } }
		// ******************************************************************
		// Source Variable Name
		// ******************************************************************
		public override string name { 
			get { 
				// Shown as the parent's name followed by the key in angle brackets, e.g. age<2>
				// for the second occurrence of age. ParseArraySyntax splits this form back apart.
				return m_variable.name + "<" + key + ">"; 
			} 
		}

		/// <summary>
		/// The value argument becomes the occurrence's title, while type, labels and study come
		/// from the parent. The dimension is fixed at 1, so an occurrence is never itself an array.
		/// The constructor does not add the occurrence to the parent's occurrence list.
		/// </summary>
		public SDBOccurence(string value, SDBVariable variable) : base(variable.study)
		{
			m_title = value;
			m_variable = variable; 
			m_study = variable.study; 
			m_labels = variable.labels; 
			m_type = variable.type; 
			m_dimension = 1; 
			ResetNAHandler(); 
			InitCurrentValueArray(); 
		}
		// ******************************************************************
		// Occurence Key
		// ******************************************************************
		public int key
		{
			// One-based position in the parent's occurrence list, found by searching on each read;
			// an occurrence not in that list gets 0.
			get { return m_variable.occurences.IndexOf(this) + 1; } 
		}
		// ******************************************************************
		// Variable
		// ******************************************************************
		public SDBVariable variable
		{
			get { return m_variable; } 
		}
		// ******************************************************************
		// Start Transaction
		// ******************************************************************
		public override void StartTransaction()
		{
			// A shallow copy of every field is kept, but Rollback restores only the title from it.
			m_copy = (SDBOccurence)MemberwiseClone(); 
		}
    
		// ******************************************************************
		// Commit
		// ******************************************************************
		public override void Commit()
		{
			m_copy = null; 
		}

		// ******************************************************************
		// Rollback
		// ******************************************************************
		public override void Rollback()
		{
			if (m_copy != null)
			{
				m_title = m_copy.m_title;  
				m_copy = null; 
			} 
		}
		// ******************************************************************
		// ToXML
		// ******************************************************************
		public override bool ToXML(System.Xml.XmlWriter xmlWriter)
		{					
			// Writes one empty occurence element with the title in its label attribute; any writer
			// error is logged and reported as false.
			try
			{
				// Sauvegarde le libellé de l'occurrence 
				xmlWriter.WriteStartElement("occurence");
				xmlWriter.WriteAttributeString("label", m_title);
				xmlWriter.WriteEndElement();
				return true;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
				return false;
			}
		}
		// ******************************************************************
		// Load
		// ******************************************************************
		public override bool Load(System.Xml.XmlNode xmlOccurence)
		{			
			try
			{
				// Only the title is read back; the rest comes from the parent through the
				// constructor and Build.
				m_title = SDBXmlReader.GetString(xmlOccurence, "label");
				return true;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
				return false;
			}
		}
		// ******************************************************************
		// IsValueValidForVariableName
		// ******************************************************************
		public override bool IsValueValidForVariableName(String value) 
		{
			// An occurrence's name is derived from its parent and key, so any value is accepted
			// here.
			return true;
		}          
		// ******************************************************************
		// Build
		// ******************************************************************
		public override bool Build()
		{
			// Once the base build succeeds, level, labels, value labels and the counter flag are
			// copied from the parent. If the parent's base variable is itself an array, the base
			// becomes that array's occurrence at this occurrence's zero-based index, so the second
			// occurrence maps to the base's second occurrence.
			if (base.Build()) 
			{
				m_level = m_variable.level;
				m_labels = m_variable.labels;
				m_vLabels = m_variable.vLabels;				

				m_baseVariable = m_variable.baseVariable;
				if ((m_baseVariable != null) && (m_baseVariable.dimension > 1))
					m_baseVariable = m_baseVariable.GetOccurence(GetOccurenceIndex());

				m_isCounterVariable = m_variable.IsCounterVariable;
				return true;
			}             
			return false;
		} 
		// ******************************************************************
		// Reset
		// ******************************************************************
		public override void Reset(int index)
		{
			// Clears the title whatever column index is given.
			m_title = "";
		}
	    
		// ******************************************************************
		// ParseArraySyntax
		// ******************************************************************
		// Extract occurence and name from a syntax "name<ID>"
		public static void ParseArraySyntax(String s, ref int occurence, ref String variable)
		{ 
			// Example: age<12> gives variable age and occurrence 12. The text between the first <
			// and the last character is parsed, so a closing > is taken to be last, and a
			// non-number makes Convert.ToInt32 throw. Input with no <, or null, gives occurrence
			// -1 and the whole input as the name.
			if (s != null)
			{
				int start = s.IndexOf("<"); 
				if (start >= 0)
				{
					variable = s.Substring(0, start);

					int end = s.Length - 1; 
					String number = s.Substring(start+1, end - start - 1);
					occurence = Convert.ToInt32(number); 
					return;
				} 
			}
			occurence = -1; 
			variable = s; 
		}

		// ******************************************************************
		// GetOccurenceIndex
		// ******************************************************************
		public override int GetOccurenceIndex()
		{
			// Zero-based, unlike key; -1 when the occurrence is not in the parent's list.
			return m_variable.occurences.IndexOf(this);
		}
		// ******************************************************************
		// ToString
		// ******************************************************************
		public override String ToString()
		{
			// Formats the one-based index and the title, e.g. <2> - Left.
			return String.Format("<{0}> - {1}", GetOccurenceIndex() + 1, m_title);
		}
	}  
#endregion
#region DM DisplayTemplate OccurenceTemplate
	// ******************************************************************
	// SDBOccurenceDisplayTemplate
	//    
	// ******************************************************************
	public class SDBOccurenceDisplayTemplate : SDBListView.SDBListViewItemTemplate
	{
		/// <summary>
		/// Shared instance handed out by Get; list views may also build their own instances.
		/// </summary>
		static SDBOccurenceDisplayTemplate m_template = new SDBOccurenceDisplayTemplate();

		public SDBOccurenceDisplayTemplate()
		{ 
			// Ten editor slots, where the null slots are columns an occurrence row leaves blank.
			// The label text box sits at position 6 and a preview label at 9; HideLevels shifts
			// them to 5 and 8.
			m_editors.Add(new SDBListViewEmptyHeaderOccurence());
			m_editors.Add(new SDBListViewLabelOccurenceKey());

			m_editors.Add(null);
			m_editors.Add(null); 
			m_editors.Add(null);
			m_editors.Add(null);
			m_editors.Add(new SDBListViewTextBoxOccurenceLabel());
			m_editors.Add(null);
			m_editors.Add(null);
			m_editors.Add(new SDBListViewLabelOccurencePreview());
		}

		public static SDBListView.SDBListViewItemTemplate Get()
		{
			return m_template; 
		}

		public void HideLevels()
		{
			m_editors.RemoveAt(2); 
		}
	}
	// ******************************************************************
	// SDBOccurenceDisplayWrapper
	//    
	// ******************************************************************
	public class SDBOccurenceDisplayWrapper : SDBListView.SDBListViewItemWrapper
	{
		public SDBOccurenceDisplayWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template) : base (listView, data, template)
		{
		}

		public override object GetValue(int index) 
		{
			// Only the label column yields a value: index 6 with levels, 5 without, matching the
			// label editor's slot in the occurrence template. That index is passed to the
			// occurrence's IList indexer, and every other column gives null.
			SDBOccurence occurence = (SDBOccurence)m_data; 

			if ((occurence.study.hasLevels && index == 6) || (!occurence.study.hasLevels && index == 5)) 
			{
				return m_data[index]; 
			} 
			return null; 
		}
		
		public override void SetValue(int index, object value)
		{
			// Writes any column index straight into the occurrence through its IList indexer, with
			// no column check.
			m_data[index] = value; 
		}
	}
#endregion
}
