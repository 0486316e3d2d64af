/*
 * Runs a constant made of several integer codes. The first line's text is split on commas, each
 * part is parsed and added to the variable's current values, and the result then goes through
 * ArrayToSet.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
 
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstMultiple :SDBFunctionConst
	{ 

		public SDBFunctionConstMultiple(SDBVariable variable, String line):base(variable, line)
		{ 
			m_code = EFunctionCode.MULTIPLE;
		}

		
		protected override void _Run()
		{
			try
			{
				string[] values = ((SDBConstLine)ConstLines[0]).Const.Split(new char[]{','});
				
				foreach (string value in values)
				{
					m_variable.currentValue.Add(Int32.Parse(value));
				}

				
				ArrayToSet(m_variable.currentValue);
				m_variable.NA = (m_variable.currentValue.Count == 0);
			}
			catch (Exception)
			{
				// Any parse failure marks NA, including empty text, which splits into one empty
				// part. Values added before the failure stay in the list.
				m_variable.NA = true;
			}
		}

	}
} 
