/*
 * Stores the current local time as HHmmss on a 24-hour clock in the first slot of the owning
 * variable's current value, and clears NA. For example, 14:05:09 gives 140509.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionCurTimeText.
	/// </summary>
	public class SDBFunctionCurTimeText : SDBFunctionCurTime
	{
		#region Constructor
		public SDBFunctionCurTimeText(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}
		#endregion

		#region Execution
		protected override void _Run()
		{
			DateTime time = DateTime.Now;
			m_variable.currentValue[0] = time.ToString("HHmmss");
			m_variable.NA = false;
		}
		#endregion
	}
}
