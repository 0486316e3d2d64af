/*
 * Runs a single integer constant, taken from the first line, into the variable's first current
 * value.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
	using SDBListView;
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstSimple:SDBFunctionConst
	{ 

		public SDBFunctionConstSimple(SDBVariable variable, String line):base(variable, line)
		{ 
			m_code = EFunctionCode.SIMPLE;
		}

		
		protected override void _Run()
		{
			try
			{
				string val = ((SDBConstLine)ConstLines[0]).Const;
				// Blank or whitespace-only text marks NA but leaves the previous current value in
				// place.
				if (val.Trim().Length == 0 )
				{
					m_variable.NA = true;
				}
				else
				{
					m_variable.currentValue[0] = Int32.Parse(val);
					m_variable.NA = false;
				}
				 
			}
			catch (Exception)
			{
				// Non-integer or overflowing text, such as "12a" or "3000000000", stores
				// Int32.MinValue and marks NA.
				m_variable.currentValue[0] = Int32.MinValue;
				m_variable.NA = true;
			}

		}

	}
} 
