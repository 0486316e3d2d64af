/*
 * Per-occurrence numeric constant. The line at the given index is parsed as a double with the
 * configured culture into that occurrence's first value; a NaN result or a parse failure marks it
 * NA.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
	using SDBListView;
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstNumericDim :SDBFunctionConst
	{


		public SDBFunctionConstNumericDim(SDBVariable variable, String line):base(variable, line)
		{
			m_code = EFunctionCode.NUMERICDIM;
		}

		
		protected override void _Run(int index)
		{

			// Fetched outside the try, so a bad occurrence index reaches the caller instead of
			// setting NA.
			SDBOccurence occurence = (SDBOccurence) m_variable.occurences[index];
			try
			{
				double val = Double.Parse(((SDBConstLine)ConstLines[index]).Const, SDBConfiguration.ci);

				occurence.currentValue[0] = val;
					
				occurence.NA = (Double.IsNaN(val));
				 
			}
			catch (Exception)
			{
                occurence.currentValue[0] = Double.NaN;
                occurence.NA = true;
			}
		}


    }
} 
