/*
 * Per-occurrence integer constant: the line at the given index is parsed into that occurrence's
 * first value.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
	using SDBListView;
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstSimpleDim:SDBFunctionConst
	{


		public SDBFunctionConstSimpleDim(SDBVariable variable, String line):base(variable, line)
		{ 
			m_code = EFunctionCode.SIMPLEDIM;
		}

		
		protected override void _Run(int index)
		{

            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
			try
			{
                int val = Int32.Parse(((SDBConstLine)ConstLines[index]).Const);
                occurence.currentValue[0] = val;
                // Blank text has no special case here: it fails to parse and lands in the catch. A
                // parsed value equal to Int32.MinValue also counts as NA.
                occurence.NA = (Int32.MinValue == val);
			}
			catch (Exception)
			{
                occurence.currentValue[0] = Int32.MinValue;
                occurence.NA = true;
			}
		}

	}
} 
