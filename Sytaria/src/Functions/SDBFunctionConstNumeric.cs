/*
 * Runs a numeric constant: the first line's text is parsed as a double with the configured culture
 * SDBConfiguration.ci and stored as the variable's first current value.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
	using SDBListView;
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstNumeric :SDBFunctionConst
	{


		public SDBFunctionConstNumeric(SDBVariable variable, String line):base(variable, line)
		{
			m_code = EFunctionCode.NUMERIC;
		}

		
		protected override void _Run()
		{
			try
			{
				double val = Double.Parse(((SDBConstLine)ConstLines[0]).Const, SDBConfiguration.ci);

				m_variable.currentValue[0] = val;
					
				m_variable.NA = (Double.IsNaN(val));
				 
			}
			catch (Exception)
			{
				// Unparsable or missing text stores NaN and marks NA, so no earlier number is left
				// in the slot.
				m_variable.currentValue[0] = Double.NaN;
				m_variable.NA = true;
			}

		}

    }
} 
