/*
 * Integer import for one occurrence of a dimensioned variable. The window From..To moves by index
 * times m_occurStep per occurrence, and int.MinValue marks a missing value.
 */
using System;

using Sytaria.Utils;
using Sytaria.Study;


namespace Sytaria.Functions
{
	public class SDBFunctionImportSimpleDim: SDBFunctionImport
	{
		public SDBFunctionImportSimpleDim(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.SIMPLEDIM;
		}

		protected override void _Run(int index)
		{
			SDBImportLink importLink = m_variable.importLink;
			SDBVariable occur = m_variable.GetOccurence(index);
			try
			{
				string key = importLink.GetCompositeKey(index);
				if (key == null)
				{
					occur.currentValue[0] = int.MinValue;
					occur.NA = true;
					return;
				}
				long offset = (long)importLink.IndexHT[key];
				int to = importLink.RecordLength;
				// E.g. From 3, To 4, m_occurStep 2 and index 3 read columns 9 to 10; the record
				// must be at least 10 long.
				if (To + index * m_occurStep > to)
				{
					occur.currentValue[0] = int.MinValue;
					occur.NA = true;
					return;
				}
				try
				{
					string _data = importLink.Fetch(offset, From + index * m_occurStep, To + index * m_occurStep);
					int value = GetInt(_data);
					occur.currentValue[0] = value;
					// The sentinel, not a separate flag, decides NA.
					occur.NA = value == int.MinValue;
				}
				catch (Exception)
				{
					occur.currentValue[0] = int.MinValue;
					occur.NA = true;
				};
			}
			catch (Exception)
			{
				occur.currentValue[0] = int.MinValue;
				occur.NA = true;
			}
		}
	}
}
