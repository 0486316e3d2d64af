/*
 * A list view for editing recoded value ranges: rows are created blank, each holding a new
 * SDBRecodValues wrapped with the view's one SDBRecodValuesDisplayTemplate, and resetting a row is
 * handed to that row's tag.
 */
using System.Windows.Forms;
using Sytaria.Misc;
using SDBListView;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBListViewRecodValues.
	/// </summary>
	public class SDBListViewRecodValues:SDBListView.SDBListView
	{
		//-------------------------
		SDBVariable m_variable = null;
	
		private void InitializeComponent()
		{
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
		public SDBListViewRecodValues() : base()
		{
			selectedColumn = 0;
		}
		private SDBRecodValuesDisplayTemplate m_recodValuesTemplate =  new SDBRecodValuesDisplayTemplate();
		/// <summary>
		/// index and from are ignored, so every tag made here starts with two empty strings and
		/// shares m_recodValuesTemplate.
		/// </summary>
		protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from) 
		{
			SDBRecodValues values = null;
			values = new SDBRecodValues("","");
			return new SDBRecodDisplayWrapper(this,values, m_recodValuesTemplate); 
		}

		protected override void ResetItem(int line, int column, object tag)
		{
			// A null tag resets nothing; any non-null tag is cast to SDBRecodValues, so a tag of
			// another type throws InvalidCastException.
			if (tag != null)
			{
				((SDBRecodValues) tag).ResetItem();
			}
		}

	}
}
