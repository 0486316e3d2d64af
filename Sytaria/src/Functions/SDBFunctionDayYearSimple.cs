/*
 * Reads a date from the variable named in Var and writes its day of the year, from 1 to 366,
 * clearing NA. A null or unparsable value stores DateTime.MinValue and sets NA instead.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionDayYearSimple.
	/// </summary>
	public class SDBFunctionDayYearSimple : SDBFunctionDayYear
	{
		#region Constructor
		public SDBFunctionDayYearSimple(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}
		#endregion

		#region Execution
		protected override void _Run()
		{
			string varName = VarNameWithoutTitle(Var);

			SDBVariable var = m_variable.study.GetVariable(varName);
			string value = OccOrVarString(Var, var);
			if (null == value)
			{
				m_variable.currentValue[0] = DateTime.MinValue;
				m_variable.NA = true;
				return;
			}

			try 
			{
				// format with 8 digits
				value = value.Substring(0, 8);
				// Only the first eight characters count, so any time part is dropped. For example,
				// 20021225 becomes 2002/12/25, which gives day 359.
				value = value.Insert(4, "/");
				value = value.Insert(7, "/");
				DateTime time = DateTime.Parse(value);
				int dayWeek = time.DayOfYear;
				m_variable.currentValue[0] = dayWeek;
				m_variable.NA = false;
			}
			catch (Exception xcp) 
			{
				m_variable.currentValue[0] = DateTime.MinValue;
				m_variable.NA = true;
			}
		}
		#endregion
	}
}
