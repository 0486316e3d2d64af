using System;
using System.Globalization;
using Sytaria.Study;

namespace Sytaria.Functions
{
	///Returns the year and week (concatenated) in which the date given by the reference variable var resides. 
	///This information is recorded numerically in the YYYYWW format, where YYYY is the year and WW the week number. 
	///Hence, for Christmas day 2002 the Week function will return the value "200252".
	public class SDBFunctionWeekSimple : SDBFunctionWeek
	{
		#region Constructor
		public SDBFunctionWeekSimple(SDBVariable variable, string line)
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
			// A null value gives NA rather than an exception.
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
				DateTime date = DateTime.Parse(value);
				
				//get weekly useful information
				var calendar = CultureInfo.InvariantCulture.Calendar;
				//shift forward day by 3 if its Mon, Tue, Wed
				var weekDay = calendar.GetDayOfWeek(date);
				// Moving Monday to Wednesday onto Thursday makes GetWeekOfYear agree with ISO-8601
				// weeks, which .NET's FirstFourDayWeek rule does not do on its own at year ends.
				if (weekDay >= DayOfWeek.Monday && weekDay <= DayOfWeek.Wednesday)
				{
					date = date.AddDays(3);
				} 

				// Year and day are read after the shift, so they describe the moved date.
				var year = calendar.GetYear(date);
				var dayOfYear = calendar.GetDayOfYear(date);
				var weekOfYear = calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

				//shift back year in the two corner cases
				if (weekOfYear == 1 && dayOfYear > 357)
				{
					year++;
				}
				else if (weekOfYear >= 52 && dayOfYear < 7)
				{
					year--;
				}

				// For example, year 2002 and week 52 give 2002*100 + 52 = 200252.
				m_variable.currentValue[0] = year * 100 + weekOfYear;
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
