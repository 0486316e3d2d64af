/*
 * Page-item list that refuses both insert and both delete stages but still lets values be set.
 */
using Sytaria.Requests;

namespace Sytaria.Requests
{
	public class SDBListViewRequestPages : SDBListViewRequestItems
	{
		public SDBListViewRequestPages()
		{
		}

		public override bool AllowInsert1()
		{
			return false;
		}

		public override bool AllowInsert2()
		{
			return false;
		}

		public override bool AllowDelete1()
		{
			return false;
		}

		public override bool AllowDelete2()
		{
			return false;
		}

		public override bool AllowSet()
		{
			return true;
		}
	}
}
