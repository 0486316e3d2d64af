/*
 * Defines a list-view item template whose editors are a header line followed by a constant text
 * box. Get hands out one shared instance that is created once.
 */
namespace Sytaria.Functions
{
	using System.Windows.Forms;
	using SDBListView;
    using Sytaria.Study;

	public class SDBConstDisplayTemplate : SDBListViewItemTemplate
	{
        private static SDBConstDisplayTemplate m_template = new SDBConstDisplayTemplate();


        public SDBConstDisplayTemplate() : base()
		{
            m_editors.Add(new SDBListViewHeaderLine());
            m_editors.Add(new SDBListViewTextBoxConst());
		}
        public static SDBConstDisplayTemplate Get()
        {
            return m_template;
        }
    }
}
