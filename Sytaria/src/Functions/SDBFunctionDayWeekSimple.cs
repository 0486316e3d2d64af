/*
 * Computes the weekday of a date read from the variable named in Var, numbering Monday 1 through
 * Sunday 7, and writes it with NA cleared. A null value, or one that cannot be cut to eight
 * characters and parsed, stores DateTime.MinValue and sets NA instead.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionDayWeekSimple.
	/// </summary>
	public class SDBFunctionDayWeekSimple : SDBFunctionDayWeek
	{
		#region Constructor
		public SDBFunctionDayWeekSimple(SDBVariable variable, string line)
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
				value = value.Insert(4, "/");
				value = value.Insert(7, "/");
				DateTime time = DateTime.Parse(value);
				int dayWeek = (int)time.DayOfWeek;
				// DayOfWeek numbers Sunday as 0, so Sunday is remapped to 7. For example, 25
				// December 2002, a Wednesday, stays 3.
				dayWeek = dayWeek == 0 ? 7 : dayWeek;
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
