/*
 * Checkbox editor for a request item's page-break cell; its SetValue passes the new value straight
 * to the base checkbox behaviour.
 */
using System.Windows.Forms;
using SDBListView;
using Sytaria.Study;
using Sytaria.Topics;
using Sytaria.SDBGraphics;
using Sytaria.Misc;
using Sytaria.Models;

namespace Sytaria.Requests
{
	public class SDBListViewCheckBoxRequestItemPageBreak : SDBListViewCheckbox
	{
		public SDBListViewCheckBoxRequestItemPageBreak()
			: base(  )
		{
		}

		public override void SetValue( int line, int column, SDBListViewItemWrapper data, object value )
		{
			base.SetValue ( line, column, data, value );
		}
	}
}
