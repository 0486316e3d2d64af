/*
 * Defines the column editors for model item rows and the wrapper that binds an item to them. The
 * shared template lists eight editors, one for each value index of SDBModelItem: header, option
 * combo, base combo, weight checkbox, heading text box, decimals integer box, position combo and
 * edition checkbox.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Utils;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBModelItemTemplate.
	/// </summary>
	public class SDBModelItemTemplate : SDBListViewItemTemplate
	{
		/// <summary>
		/// A single static instance is reused by every wrapper through Get.
		/// </summary>
		private static SDBModelItemTemplate m_template = new SDBModelItemTemplate();

		public SDBModelItemTemplate() 
		{
			m_editors.Add(new SDBListViewHeader());
			m_editors.Add(new SDBListViewComboBoxModelItemsOption());
			m_editors.Add(new SDBListViewComboBoxModelItemBase());
			m_editors.Add(new SDBListViewCheckbox());
			m_editors.Add(new SDBListViewTextBoxModelItemHeading());
			m_editors.Add(new SDBListViewTextBoxInt());
			m_editors.Add(new SDBListViewComboBoxModelItemsPlace());
			m_editors.Add(new SDBListViewCheckbox());
		}

		public static SDBModelItemTemplate Get()
		{
			return m_template;
		}	
	}

	public class SDBModelItemWrapper : SDBListViewItemWrapper
	{
		public SDBModelItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template) : base(listView, data, template)
		{
		}
	}

	
}
