/*
 * Maps an occurrence to row cell values. The level column exists only when the study has levels;
 * without levels, type and title move one column left.
 */
using System.Collections;
using SDBListView;
using Sytaria.Study;



namespace Sytaria.Requests
{
	public class SDBRequestItemVariableOccurenceWrapper : SDBListView.SDBListViewItemWrapper
	{
		public SDBRequestItemVariableOccurenceWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template)
			: base(listView, data, template)
		{

		}
		public override object GetValue(int index)
		{
			SDBOccurence occurence = (SDBOccurence)m_data;
			SDBStudy study = occurence.variable.study;
			switch (index)
			{
				case 0: return base.GetValue(0);
				case 1: return base.GetValue(1);
				// With levels, column 2 is the level and column 3 the type. Without levels, column
				// 2 is the type and column 3 the title.
				case 2: if (study.hasLevels)	return occurence.variable.level.ToString(); else return occurence.variable.typeAsString;
				case 3: if (study.hasLevels)	return occurence.variable.typeAsString; else return occurence.title;
				case 4: return occurence.title;
			}
			// Any index outside 0 to 4 yields null.
			return null;
		}
	}
}
