/*
 * Stores today's local date as yyyyMMdd (for example 20021225) in the first slot of the owning
 * variable's current value, and clears NA.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionCurDateText.
	/// </summary>
	public class SDBFunctionCurDateText : SDBFunctionCurDate
	{
		#region Constructor
		public SDBFunctionCurDateText(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}
		#endregion

		#region Execution
		protected override void _Run()
		{
			DateTime time = DateTime.Today;
			m_variable.currentValue[0] = time.ToString("yyyyMMdd");
			m_variable.NA = false;
		}
		#endregion
	}
}
