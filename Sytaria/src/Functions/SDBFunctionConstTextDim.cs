/*
 * Per-occurrence text constant. The line at the given index becomes that occurrence's first value,
 * unless it is empty or is "@" plus the localized Study.NA message, which marks NA.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
	 
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstTextDim :SDBFunctionConst
	{ 

		public SDBFunctionConstTextDim(SDBVariable variable, String line):base(variable, line)
		{ 
			m_code = EFunctionCode.TEXTDIM;
		}

		
		protected override void _Run(int index)
		{
            // Fetched outside the try, so an invalid occurrence index propagates to the caller. A
            // missing line at that index is caught, appends null and marks NA.
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
			  
			try
			{
				string cst = ((SDBConstLine)ConstLines[index]).Const;
                if (cst.Length == 0 || cst == "@" + SDBMessages.GetMessage("Study.NA"))
				{
                    occurence.NA = true;
				}
				else
				{
                    occurence.NA = false;
                    occurence.currentValue[0] = cst;
				}
				 
			}
			catch (Exception)
			{
                occurence.currentValue.Add(null);
                occurence.NA = true;
			}
		}

	}
} 
