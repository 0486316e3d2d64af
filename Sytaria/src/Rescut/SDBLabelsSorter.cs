/*
 * Sorts a list of SDBLabel objects in place by their values field. SIMPLE and MULTIPLE variables
 * sort on the values converted to integers, and any other type sorts on a plain comparison of
 * values.
 */
using System;
using System.Collections;
using Sytaria.Study;

namespace Sytaria.Rescut
{
	public class SDBSimpleLabelsSorter : IComparer
	{ 
		public int Compare( Object x, Object y )  
		{
			SDBLabel label1 = x as SDBLabel;
			SDBLabel label2 = y as SDBLabel;
			
			return Convert.ToInt32(label1.values).CompareTo(Convert.ToInt32(label2.values));
		}
	}

	public class SDBTextLabelsSorter : IComparer
	{ 
		public int Compare( Object x, Object y )  
		{
			SDBLabel label1 = x as SDBLabel;
			SDBLabel label2 = y as SDBLabel;
			
			return label1.values.CompareTo(label2.values);
		}
	}

	public class SDBLabelsSorter
	{
		public static ArrayList Sort(EVariableType type, ArrayList list)
		{
			if (type == EVariableType.SIMPLE || type == EVariableType.MULTIPLE)
			{
				list.Sort(new SDBSimpleLabelsSorter());
			}
			else
			{
				list.Sort(new SDBTextLabelsSorter());
			}
			// The same list object is sorted in place and returned, so the caller sees the new
			// order through either reference.
			return list;
		}
	}
}
