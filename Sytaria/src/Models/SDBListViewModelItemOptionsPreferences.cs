/*
 * Supplies the list view parts for a table of model item options and their headings. The template
 * has two column editors: a read-only text box showing the option's enum name, and the heading
 * editor used in the model item table. The wrapper binds one row of data to a template.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBListViewModelItemOptionsPreferences.
	/// </summary>
	public class SDBListViewModelItemOptionsPreferences : SDBListView.SDBListView
	{
		public SDBListViewModelItemOptionsPreferences()
		{
		}

	}


	/// <summary>
	/// Summary description for SDBListViewModelItemOptionsPrefencesOptionTextEditor.
	/// </summary>
	public class SDBListViewModelItemOptionsPrefencesOptionTextEditor : SDBListViewTextBox
	{
		public SDBListViewModelItemOptionsPrefencesOptionTextEditor()
		{
		}

		public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
		{
			// Shows the option's enum name rather than its heading, so this column names the
			// option itself.
			return ((SDBModelItem)data.data).option.ToString();
		}

		public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
		{
			// The editor is disabled for every row, so the option name cannot be edited; only the
			// heading column can change.
			return false;
		}

	}

	public class SDBListViewModelItemOptionsPreferencesTemplate : SDBListViewItemTemplate
	{
		/// <summary>
		/// A single instance is created when the type is first used, and Get always returns it, so
		/// every row shares the same editor objects.
		/// </summary>
		private static SDBListViewModelItemOptionsPreferencesTemplate m_template = new SDBListViewModelItemOptionsPreferencesTemplate();

		public SDBListViewModelItemOptionsPreferencesTemplate()
		{
			// Editors are added in the order of the columns they serve: the option name first,
			// then the heading.
			m_editors.Add(new SDBListViewModelItemOptionsPrefencesOptionTextEditor());
			m_editors.Add(new SDBListViewTextBoxModelItemHeading());
		}

		public static SDBListViewModelItemOptionsPreferencesTemplate Get()
		{
			return m_template;
		}
	}



	/// <summary>
	/// Summary description for SDBListViewModelItemOptionsPreferencesWrapper.
	/// </summary>
	public class SDBListViewModelItemOptionsPreferencesWrapper : SDBListViewItemWrapper
	{
		public SDBListViewModelItemOptionsPreferencesWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template) : base(listView, data, template)
		{
		}
	}

}
