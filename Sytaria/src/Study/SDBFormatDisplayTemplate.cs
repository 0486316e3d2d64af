/*
 * Provides one shared list-view row template for formats, with editors for a header, a value
 * button that opens the format value dialog, a label, sort and edition checkboxes, and a
 * coefficient.
 */
using Sytaria.Utils;
using Sytaria.Misc;
using SDBListView;
using Sytaria.SDBGraphics;

namespace Sytaria.Study
{
	public class SDBFormatDisplayTemplate : SDBListViewItemTemplate
	{
		protected static SDBFormatDisplayTemplate m_template = new SDBFormatDisplayTemplate();
		/// <summary>
		/// Protected, so outside subclasses the static instance returned by Get is the only one.
		/// </summary>
		protected SDBFormatDisplayTemplate() : base()
		{
			m_editors.Add(new SDBListViewHeader());
			m_editors.Add(new SDBListViewButtonEditorFormatValue(new FFormatValueEditorDlg()));
			m_editors.Add(new SDBListViewTextBoxFormatLabel());
			m_editors.Add(new SDBListViewCheckboxFormatSort());
			m_editors.Add(new SDBListViewCheckboxFormatEdition());
			m_editors.Add(new SDBListViewTextBoxFormatCoefficient());
		}
		public static SDBFormatDisplayTemplate Get()
		{
			return m_template;
		}
	}
}
