/*
 * Maps the date read from the variable named in Var to its calendar quarter, from 1 to 4, and
 * stores it with NA cleared. A null or unparsable value stores DateTime.MinValue and sets NA.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionQuarterSimple.
	/// </summary>
	public class SDBFunctionQuarterSimple : SDBFunctionQuarter
	{
		public SDBFunctionQuarterSimple(SDBVariable variable, string line)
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
				value = value.Insert(4, "/");
				value = value.Insert(7, "/");
				DateTime time = DateTime.Parse(value);
				int quarter = time.Month;
				// Months 1 to 3 give 1, months 4 to 6 give 2, months 7 to 9 give 3, and months 10
				// to 12 give 4. For example, month 12 falls through to 4.
				if(quarter<4)
					quarter = 1;
				else if(quarter<7)
					quarter = 2;
				else if(quarter<10)
					quarter = 3;
				else 
					quarter = 4;
			
				m_variable.currentValue[0] = quarter;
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
