/*
 * Text import for one occurrence of a dimensioned variable. The columns From..To are shifted by
 * index times m_occurStep, and the trimmed text or an empty string with NA is stored in that
 * occurrence.
 */
using System;

using Sytaria.Utils;
using Sytaria.Study;


namespace Sytaria.Functions
{
	public class SDBFunctionImportTextDim: SDBFunctionImport
	{
		public SDBFunctionImportTextDim(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.TEXTDIM;
		}

		protected override void _Run(int index)
		{
			SDBImportLink importLink = m_variable.importLink;
			// Every NA or value set below goes to this occurrence, not to the parent variable.
			SDBVariable occur =  m_variable.GetOccurence(index);
			try
			{
				string key = importLink.GetCompositeKey(index);
				if (key == null)
				{
					occur.NA = true;
					return;
				}
				else
				{
					// An absent key is handled as missing before the offset is read.
					if (importLink.IndexHT.Contains(key))
					{
						long offset = (long)importLink.IndexHT[key];
						int to = importLink.RecordLength;
						// The shifted end column is compared with the record length here.
						if (To + index * m_occurStep > to)
						{
							occur.NA = true;
							return;
						}
						try
						{
							// E.g. From 1, To 8 and m_occurStep 8 give columns 17 to 24 for index
							// 2.
							string data = importLink.Fetch(offset, From + index * m_occurStep, To + index * m_occurStep);
							// Blank text is stored as "" so the occurrence never keeps untrimmed
							// spaces.
							if (data == null || data.Trim().Length == 0)
							{
								occur.currentValue[0] = "";
								occur.NA = true;
							}
							else
							{
								occur.currentValue[0] = data.Trim();
								occur.NA = false;
							}
						}
						catch (Exception)
						{
							occur.NA = true;
						}
					}
					else
					{
						occur.NA = true;
					}
				}
			}
			catch (Exception)
			{
				occur.NA = true;
			}
		}
	}
}
