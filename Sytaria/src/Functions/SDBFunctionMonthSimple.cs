/*
 * Writes the month number, from 1 to 12, of the date read from the variable named in Var, and
 * clears NA. A null or unparsable value stores DateTime.MinValue with NA set.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionMonthSimple.
	/// </summary>
	public class SDBFunctionMonthSimple : SDBFunctionMonth
	{
		public SDBFunctionMonthSimple(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}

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
				// The first eight characters become yyyy/MM/dd before parsing, so 20021225 gives
				// month 12.
				value = value.Insert(4, "/");
				value = value.Insert(7, "/");
				DateTime time = DateTime.Parse(value);
				m_variable.currentValue[0] = time.Month;
				m_variable.NA = false;
			}
			catch (Exception xcp)
			{
				m_variable.currentValue[0] = DateTime.MinValue;
				m_variable.NA = true;
			}
		}
	}
}
