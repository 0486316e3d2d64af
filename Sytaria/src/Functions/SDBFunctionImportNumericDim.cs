/*
 * Numeric import for one occurrence of a dimensioned variable. The column window From..To is
 * shifted right by index times m_occurStep, and the parsed value or NaN goes into that occurrence.
 */
using System;

using Sytaria.Study;


namespace Sytaria.Functions
{
	public class SDBFunctionImportNumericDim: SDBFunctionImport
	{
		public SDBFunctionImportNumericDim(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.NUMERICDIM;
		}

		protected override void _Run(int index)
		{
			SDBImportLink importLink = variable.importLink;
			SDBVariable occur = m_variable.GetOccurence(index);
			try
			{
				string key = importLink.GetCompositeKey(index);
				if (key == null)
				{
					occur.currentValue[0] = double.NaN;
					occur.NA = true;
					return;
				}
				long offset = (long)importLink.IndexHT[key];
				int to = importLink.RecordLength;
				// E.g. From 10, To 12, m_occurStep 5 and index 2 read columns 20 to 22, which
				// needs a RecordLength of at least 22.
				if (To + index * m_occurStep > to)
				{
					occur.currentValue[0] = double.NaN;
					occur.NA = true;
					return;
				}
				try
				{
					string _data = importLink.Fetch(offset, From + index * m_occurStep, To + index * m_occurStep);
					double value = GetNumeric(_data);
					occur.currentValue[0] = value;
					occur.NA = double.IsNaN(value);
				}
				catch (Exception)
				{
					occur.currentValue[0] = double.NaN;
					occur.NA = true;
				};
			}
			catch (Exception)
			{
				occur.currentValue[0] = double.NaN;
				occur.NA = true;
			}
		}
	}
}
