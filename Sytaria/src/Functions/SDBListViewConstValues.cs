/*
 * List view for editing a variable's constant values. Each new row gets a blank SDBConstLine typed
 * by the assigned variable, wrapped with this view's own header-plus-text-box template. Clearing a
 * cell resets the text of the line in the tag.
 */
namespace Sytaria.Functions
{
    using System.Windows.Forms;
     
    using SDBListView;
	using Sytaria.Study;

    public class SDBListViewConstValues : global::SDBListView.SDBListView
	{
        /// <summary>
        /// Must be set before any row is created, because NewTag reads its type.
        /// </summary>
        private SDBVariable m_variable;
         
        private SDBConstDisplayTemplate m_constValuesTemplate = new SDBConstDisplayTemplate();

		
	
		///////////////////////////////////////////////////////////////////////////////

		private void InitializeComponent()
		{
		}

		public SDBVariable Variable
		{
			get
			{
				return m_variable;
			}
			set
			{
				m_variable=value;
			}
		}
		
 
		// Constructor /////////////////////////////////////////////////////////////
		public SDBListViewConstValues():base()
		{

			selectedColumn = 0;
		}

  
		///////////////////////////////////////////////////////////////////////////

		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			SDBConstLine line = null;
            line = new SDBConstLine("", m_variable.type);
            // The index and source arguments are ignored, so every new row starts empty.
            return new SDBConstDisplayWrapper(this, line, m_constValuesTemplate);
		}

		protected override void ResetItem(int line, int column, object tag)
		{
			// The tag is cast to SDBConstLine, so it has to be the line itself and not its
			// wrapper; the line and column arguments are not used.
			if (tag != null)
			{
				((SDBConstLine)tag).ResetItem();
			}
		}

	}
}
