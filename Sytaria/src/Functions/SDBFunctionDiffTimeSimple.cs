/*
 * Works out how far the recent date lies after the old one, in the unit DiffUnit names, and stores
 * the whole number in the first slot of the owning variable's current value with NA cleared. Each
 * date comes from its variable when one is named, else from its text setting, and otherwise stays
 * the default DateTime. A null read from either variable returns with the owning variable
 * untouched.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionDiffTimeSimple.
	/// </summary>
	public class SDBFunctionDiffTimeSimple : SDBFunctionDiffTime
	{
		#region Constructor
		public SDBFunctionDiffTimeSimple(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}
		#endregion

		#region Execution
		protected override void _Run()
		{
			DateTime recent=new DateTime();
			DateTime old=new DateTime();
			string value;

			if(""!=VarRecent && null!=VarRecent)
			{
				string varName = VarNameWithoutTitle(VarRecent);
				SDBVariable varRecent = m_variable.study.GetVariable(varName);
				value =	OccOrVarString(VarRecent, varRecent);

				if(null==value)
				{
					return;
				}

				// Digit strings of 8 or 14 characters get date and time separators inserted. Any
				// other length goes to DateTime.Parse unchanged, under the current culture.
				if(8==value.Length)
				{
					value = value.Insert(4, "/");
					value = value.Insert(7, "/");
				}
				else if(14==value.Length)
				{
					value = value.Insert(4, "/");
					value = value.Insert(7, "/");
					value = value.Insert(10, " ");
					value = value.Insert(13, ":");
					value = value.Insert(16, ":");
				}
				
				recent = DateTime.Parse(value);
			}
			else if(""!=CstRecent && null!=CstRecent)
			{
				recent = DateTime.Parse(CstRecent);
			}
			
			if(""!=VarOld && null!=VarOld)
			{
				string varName = VarNameWithoutTitle(VarOld);
				SDBVariable varOld = m_variable.study.GetVariable(varName);
				value =	OccOrVarString(VarOld, varOld);
				if(null==value)
				{
					return;
				}
				if(8==value.Length)
				{
					value = value.Insert(4, "/");
					value = value.Insert(7, "/");
				}
				else if(14==value.Length)
				{
					value = value.Insert(4, "/");
					value = value.Insert(7, "/");
					value = value.Insert(10, " ");
					value = value.Insert(13, ":");
					value = value.Insert(16, ":");
				}
				old = DateTime.Parse(value);
			}
			else if(""!=CstOld && null!=CstOld)
			{
				old = DateTime.Parse(CstOld);
			}
			
			TimeSpan span = recent.Subtract(old);
			switch(DiffUnit)
			{
				case "Year":
					// Year and Month compare calendar fields only. For example, 31 December 2002
					// to 1 January 2003 counts as 1 year and 1 month, though the dates are one day
					// apart.
					m_variable.currentValue[0] = recent.Year - old.Year;
					break;
				case "Quarter":
					// Divides by a quarter of 365.25 days, so 240 days give 2.
					m_variable.currentValue[0] = (int)(span.TotalDays/(365.25/4));
					break;
				case "Month":
					m_variable.currentValue[0] = recent.Month - old.Month + 12*(recent.Year - old.Year);
					break;
				case "Week":
					// The casts and the division round toward zero, so 13 days make 1 week and -13
					// days make -1.
					m_variable.currentValue[0] = ((int)span.TotalDays)/7;
					break;
				case "Day":
					m_variable.currentValue[0] = (int)span.TotalDays;
					break;
				case "Hour":
					m_variable.currentValue[0] = (int)span.TotalHours;
					break;
				case "Minute":
					m_variable.currentValue[0] = (int)span.TotalMinutes;
					break;
				case "Second":
					m_variable.currentValue[0] = (int)span.TotalSeconds;
					break;
			}
			m_variable.NA = false;
		}
		#endregion
	}
}
