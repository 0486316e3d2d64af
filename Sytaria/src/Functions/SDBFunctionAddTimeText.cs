/*
 * Runs AddTime and returns the result as text. It builds a base DateTime from the variable named
 * in VarTime, or else from CstTime. It shifts that date by CstAdd, or by the integer read from the
 * variable named in VarAdd, in the unit AddUnit names. The result is stored as a digit string in
 * the first slot of the owning variable's current value, and NA is cleared. If a read value is
 * null, has a length other than 8 or 14, or the amount comes back as int.MinValue, the method
 * returns without touching the variable.
 */
using System;
using System.Globalization;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionAddTimeText.
	/// </summary>
	public class SDBFunctionAddTimeText : SDBFunctionAddTime
	{
		#region Constructor
		public SDBFunctionAddTimeText(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}
		#endregion

		#region Execution
		protected override void _Run()
		{
			// With neither VarTime nor CstTime set, the base stays at the default DateTime,
			// midnight on 1 January of year 1.
			DateTime time=new DateTime();
			string varName = VarNameWithoutTitle(VarTime);
			SDBVariable varTime = m_variable.study.GetVariable(varName);
			int add = CstAdd;
			string value = null;

			if(""!=VarTime  && null!=VarTime)
			{
				value =	OccOrVarString(VarTime, varTime);

				if(null==value)
				{
					return;
				}

				// Each Insert index counts the characters already added. For example, 20021225
				// becomes 2002/1225 and then 2002/12/25, and a 14-digit value gains a space and
				// two colons as well, giving yyyy/MM/dd HH:mm:ss.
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
				else
				{
					return;
				}

				time = DateTime.Parse(value,CultureInfo.InvariantCulture.DateTimeFormat);
			}
			else if(""!=CstTime && null!=CstTime)
			{
				time = DateTime.Parse(CstTime,CultureInfo.InvariantCulture.DateTimeFormat);
			}
			
			if(""!=VarAdd && null!=VarAdd)
			{
				varName = VarNameWithoutTitle(VarAdd);
				SDBVariable varAdd = m_variable.study.GetVariable(varName);
				add = OccOrVarInt(VarAdd, varAdd);
				if(int.MinValue==add)
					return;
			}
			

			string result = "";
			const string layout = "dd/MM/yyyy HH:mm:ss";
			// An AddUnit that matches none of these cases leaves result empty.
			switch(AddUnit)
			{
				case "Year":
					result = time.AddYears(add).ToString(layout, CultureInfo.InvariantCulture);
					break;
				case "Quarter":
					result = time.AddMonths(add*3).ToString(layout, CultureInfo.InvariantCulture);
					break;
				case "Month":
					result = time.AddMonths(add).ToString(layout, CultureInfo.InvariantCulture);
					break;
				case "Week":
					result = time.AddDays(add*7).ToString(layout, CultureInfo.InvariantCulture);
					break;
				case "Day":
					result = time.AddDays(add).ToString(layout, CultureInfo.InvariantCulture);
					break;
				case "Hour":
					result = time.AddHours(add).ToString(layout, CultureInfo.InvariantCulture);
					break;
				case "Minute":
					result = time.AddMinutes(add).ToString(layout, CultureInfo.InvariantCulture);
					break;
				case "Second":
					result = time.AddSeconds(add).ToString(layout, CultureInfo.InvariantCulture);
					break;
			}

			// The slicing below relies on the layout dd/MM/yyyy HH:mm:ss that every case prints,
			// in the invariant culture whatever the current one.
			if (null!=varTime)
			{
				// A date-only input now has 10 characters, so only the date is kept as yyyyMMdd.
				// For example, 25/12/2002 00:00:00 becomes 25122002 and then 20021225.
				if(10==value.Length)
				{
					result = result.Substring(0, 10);
					result = result.Replace("/","");
					result = result.Substring(4, 4) + result.Substring(2, 2) + result.Substring(0, 2);
				}
				else
				{
					// Removing the separators leaves ddMMyyyy HHmmss. The slices rebuild yyyyMMdd
					// and then take the six time digits after the space at index 8, giving 14
					// digits.
					result = result.Replace("/","");
					result = result.Replace(":","");
					result = result.Substring(4, 4) + result.Substring(2, 2) + result.Substring(0, 2) + result.Substring(9, 6);
				}
			}
			else 
			{
				result = result.Replace("/","");
				result = result.Replace(":","");
				result = result.Substring(4, 4) + result.Substring(2, 2) + result.Substring(0, 2) + result.Substring(9, 6);
			}
			m_variable.currentValue[0] = result;
			m_variable.NA = false;
		}
		#endregion
	}
}
