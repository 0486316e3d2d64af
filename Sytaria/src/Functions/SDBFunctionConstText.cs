/*
 * Runs a text constant, taken from the first line, into the variable's first current value.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
	 
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstText:SDBFunctionConst
	{ 

		public SDBFunctionConstText(SDBVariable variable, String line):base(variable, line)
		{ 
			m_code = EFunctionCode.TEXT;
		}

		
		protected override void _Run()
		{
			try
			{
                string cst = ((SDBConstLine)ConstLines[0]).Const;
				// Empty text, or "@" followed by the localized Study.NA message, marks NA and
				// leaves the current value untouched.
				if (cst.Length == 0 || cst == "@"+ SDBMessages.GetMessage("Study.NA"))
				{
					m_variable.NA = true;
				}
				else
				{
					m_variable.NA = false;
					m_variable.currentValue[0] = cst;
				}
				 
			}
			catch (Exception)
			{
				// On failure, null is appended to the values instead of being written to the first
				// slot.
				m_variable.currentValue.Add(null);
				m_variable.NA = true;
			}

		}


 

	}
} 
