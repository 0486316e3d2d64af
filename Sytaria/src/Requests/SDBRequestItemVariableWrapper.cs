/*
 * Maps a variable to row cells and exposes its occurrences as child rows wrapped with the shared
 * occurrence template. Without study levels, columns from 2 on are shifted past the level value.
 */
using System;

using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;
using SDBListView;

namespace Sytaria.Requests
{
	
	public class SDBRequestItemVariableWrapper : SDBListView.SDBListViewItemWrapper
	{
		public SDBRequestItemVariableWrapper(SDBListView.SDBListView listView, System.Collections.IList data, SDBListView.SDBListViewItemTemplate template)
			: base(listView, data, template)
		{

		}

		public override object GetValue(int index)
		{
			SDBVariable variable = (SDBVariable)m_data;
			if (variable != null)
			{
				// Without levels, column 2 becomes case 3 (type), column 3 becomes case 4 (title),
				// and column 4 becomes 5, which returns null.
				if (!variable.study.hasLevels && index >= 2)
					index = index + 1;

				switch (index)
				{
					case 0: return variable.number;
					case 1: return variable.name;
					case 2: return variable.level;
					case 3: return variable.typeAsString;
					case 4: return variable.title;
				}
			}
			return null;
		}

		/// <summary>
		/// A variable has children only when its dimension exceeds 1. Any exception is logged and
		/// treated as no children.
		/// </summary>
		public override bool HasChildren()
		{
			try
			{
				SDBVariable variable = (SDBVariable)m_data;
				if (variable != null)
					return variable.dimension > 1;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
			}
			return false;
		}

		public override int ChildrenCount()
		{
			// The count comes from the occurrence list, not from dimension.
			return ((SDBVariable)m_data).occurences.Count;
		}

		public override SDBListView.SDBListViewItemWrapper WrappedChildAt(int index)
		{			
			SDBVariable variable = (SDBVariable)m_data;
			SDBOccurence occurence = (SDBOccurence)variable.occurences[index];
			// With three occurrences, index 0 is marked first and index 2 last; a single
			// occurrence is both.
			return new SDBRequestItemVariableOccurenceWrapper(m_listView, occurence, SDBRequestItemVariableOccurenceTemplate.Get()) { first = (index == 0), last = (index == variable.occurences.Count - 1) };
		}
	}
}
