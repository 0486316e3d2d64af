/*
 * Holds a saved copy of a study variable's value and writes it back, and defines the list-view
 * templates and wrapper that lay out variable rows and expand multi-occurrence variables into
 * child rows. SDBVariableData keeps an NA flag and a value list for a one-dimensional variable.
 * When the dimension exceeds 1 it keeps one SDBVariableData or null per occurrence instead, and
 * Restore pushes that state back into the bound variable. SDBVariableDisplayWrapper reads the
 * variable's dimension and occurrences to decide whether a row has children, and builds one
 * occurrence wrapper per child with the occurrence template it was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sytaria.Misc;
using System.Windows.Forms;



using System.Xml.Serialization;

namespace Sytaria.Study
{
	/// <summary>
	/// Summary description for SDBVariableData.
	/// </summary>
	public class SDBVariableData
	{
		protected int m_key;
		/// <summary>
		/// Starts true, so a new snapshot counts as having no value until NA is cleared.
		/// </summary>
		protected bool m_NA = true;
        /// <summary>
        /// For a one-dimensional variable these are the value items; for dimension above 1 Restore
        /// reads them as one SDBVariableData or null per occurrence, in occurrence order.
        /// </summary>
        protected System.Collections.ArrayList m_currentValue = new System.Collections.ArrayList();
		protected SDBVariable m_variable;

		public int Key
		{
			get
			{
				return m_key;
			}
			set
			{
				m_key = value;
			}
		}

		public bool NA
		{
			get
			{
				return m_NA;
			}
			set
			{
				m_NA = value;
			}
		}

        public System.Collections.ArrayList currentValue
		{
			get
			{
				return m_currentValue;
			}
		}

		public SDBVariable variable
		{
			get
			{
				return m_variable;
			}
			set
			{
				m_variable = value;
			}
		}

		
		public SDBVariableData(SDBVariable variable)
		{
			m_variable = variable;
		}

		/// <summary>
		/// Copies the saved state back into the bound variable; m_variable must be set, since it is
		/// dereferenced first.
		/// </summary>
		public void Restore()
		{
			if(m_variable.dimension > 1)
			{
				int i = 0;
				// i follows the position of sgvd so a null entry marks the occurrence at the same
				// index as NA; e.g. entries [data, null] restore occurrence 0 and set occurrence 1
				// to NA.
				foreach(SDBVariableData sgvd in m_currentValue)
				{
					if(sgvd != null)
					{
						sgvd.Restore();
					}
					else
					{
						((SDBVariable)m_variable.occurences[i]).NA = true;
					}
					i++;
				}
			}
			else
			{
				m_variable.NA = m_NA;
				// The variable's value list is replaced, not merged, and only when the snapshot
				// has a value; when NA the variable keeps its old items but is flagged NA.
				if(!m_NA)
				{
					m_variable.currentValue.Clear();
					m_variable.currentValue.InsertRange(0,m_currentValue);
				}
			}		
		}

		/// <summary>
		/// Gives the first saved item as text, or an empty string when NA.
		/// </summary>
		public override string ToString()
		{
			if(!m_NA)
			{
				return currentValue[0].ToString();
			}
			else
			{
				return "";
			}
		}



	}

	#region Updated v.3.3.1.6 - SDBVariableDisplay is not a View object
	public class SDBVariableDisplayTemplate : SDBListView.SDBListViewItemTemplate
	{
		/// <summary>
		/// Shared instance handed out by Get; changes to it, such as HideLevels, reach every caller
		/// of Get.
		/// </summary>
		private static SDBVariableDisplayTemplate m_template = new SDBVariableDisplayTemplate();

		/// <summary>
		/// Column editors are added in display order: header, name, level, dimension, type, format,
		/// title, function, base and preview.
		/// </summary>
		public SDBVariableDisplayTemplate()
		{

			m_editors.Add(new SDBListView.SDBListViewHeader());

			m_editors.Add(new SDBListViewTextBoxVariableName());
			m_editors.Add(new SDBListViewTextBoxVariableLevel());
			m_editors.Add(new SDBListViewOpenCloseButtonVariableDimension());
			m_editors.Add(new SDBListViewComboBoxVariableTypes());
			m_editors.Add(new SDBListViewButtonEditorVariableFormat(new FFormatsDlg()));
			m_editors.Add(new SDBListViewButtonEditorVariableTitle(new FVariableTitleDlg()));	
			m_editors.Add(new SDBListViewButtonEditorVariableFunction(new FChooseVariableFunction()));
			m_editors.Add(new SDBListViewComboBoxVariableBase());
			m_editors.Add(new SDBListViewLabelVariablePreview());
		}

		public SDBVariableDisplayTemplate(bool readOnlyVariable)
		{
			// Read-only variables get an index header in the first slot instead of the plain
			// header; the other editors match the parameterless constructor.
			if (readOnlyVariable)
			{
				m_editors.Add(new SDBListViewHeaderVariableIndex());
			} // end if
			else
			{
				m_editors.Add(new SDBListView.SDBListViewHeader());
			} // end else

			m_editors.Add(new SDBListViewTextBoxVariableName());
			m_editors.Add(new SDBListViewTextBoxVariableLevel());
			m_editors.Add(new SDBListViewOpenCloseButtonVariableDimension());
			m_editors.Add(new SDBListViewComboBoxVariableTypes());
			m_editors.Add(new SDBListViewButtonEditorVariableFormat(new FFormatsDlg()));
			m_editors.Add(new SDBListViewButtonEditorVariableTitle(new FVariableTitleDlg()));
			m_editors.Add(new SDBListViewButtonEditorVariableFunction(new FChooseVariableFunction()));
			m_editors.Add(new SDBListViewComboBoxVariableBase());
			m_editors.Add(new SDBListViewLabelVariablePreview());
		}

		public void HideLevels()
		{
			// Index 2 holds the level editor as the constructors build the list; each call removes
			// whatever sits at index 2, so a second call would remove the dimension editor.
			m_editors.RemoveAt(2);
		}

		/// <summary>
		/// The original design pattern does not really make SDBVariableDisplayTemplate a Singleton
		/// Nonetheless it makes sense in this case as it is a static object. Also it is most likely
		/// better to call SDBVariableDisplayTemplate.Get than new SDBVariableDisplayTemplate
		/// </summary>
		/// <returns>An instance of SDBVariableDisplayTemplate</returns>
		public static SDBVariableDisplayTemplate Get()
		{
			return m_template;
		}
	}

	public class SDBVariableDisplayWrapper  : SDBListView.SDBListViewItemWrapper
	{
		private SDBOccurenceDisplayTemplate m_occurenceTemplate;

		public SDBVariableDisplayWrapper(SDBListView.SDBListView listView, System.Collections.IList data, SDBListView.SDBListViewItemTemplate variableTemplate, SDBListView.SDBListViewItemTemplate occurenceTemplate) : base(listView, data, variableTemplate)
		{
			// The cast throws if the template is not an SDBOccurenceDisplayTemplate.
			m_occurenceTemplate = (SDBOccurenceDisplayTemplate)occurenceTemplate;
		}

		public override bool HasChildren()
		{
			// A failed cast or a null data object both read as no children.
			try
			{
				SDBVariable sdbvariable = (SDBVariable)m_data;
				if(sdbvariable != null)
				{
					return (sdbvariable.dimension > 1);
				}
			}
			catch(Exception)
			{
			}
			return false;
		}

		public override int ChildrenCount()
		{
			return ((SDBVariable)m_data).occurences.Count;
		}

		public override SDBListView.SDBListViewItemWrapper WrappedChildAt(int index)
		{
			SDBVariable variable = (SDBVariable)m_data;
			SDBOccurence occurence = (SDBOccurence)variable.occurences[index];
			// first and last flag the ends of the occurrence run; with 3 occurrences index 0 gets
			// first and index 2 gets last, and a single occurrence gets both.
			return new SDBOccurenceDisplayWrapper(m_listView, occurence, m_occurenceTemplate){first=(index == 0), last = (index == variable.occurences.Count - 1)};
		}
	}


	public class SDBVariableOccurencesDisplayTemplate : SDBListView.SDBListViewItemTemplate
	{
		public SDBVariableOccurencesDisplayTemplate()
		{
			// A null entry leaves the first column without an editor, so the occurrence label
			// lands in the second slot.
			m_editors.Add(null);
			m_editors.Add(new SDBListViewTextBoxOccurenceLabel());
		}
	}
	#endregion // Updated v.3.3.1.6 - Not a view related

}
