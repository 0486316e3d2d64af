/*
 * Fills one occurrence of a multi-code variable from a fixed-width imported record. It looks up
 * the record's offset through the occurrence's composite key and fetches the whole record. It then
 * collects codes either as numeric sub-fields (by value) or as the ranks of set flag characters
 * (by rank). NA is set when nothing is found or the record cannot be read.
 */
using System;

using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class SDBFunctionImportMultipleDim : SDBFunctionImport
	{
		public SDBFunctionImportMultipleDim(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLEDIM;
		}

		protected override void _Run(int index)
		{
			SDBImportLink importLink = variable.importLink;
			SDBVariable occur = m_variable.GetOccurence(index);
			occur.currentValue.Clear();
			long offset;
			string data = "";

			string key = importLink.GetCompositeKey(index);
			if (key == null)
			{
				occur.NA = true;
				return;
			}

			offset = (long)importLink.IndexHT[key];
			int to = importLink.RecordLength;
			try
			{
				// The whole record, from column 1 to RecordLength, is fetched once so every
				// sub-field below can be cut out with Substring; a fetch that throws marks the
				// occurrence NA.
				data = importLink.Fetch(offset, 1, to);
			}
			catch (Exception)
			{
				occur.NA = true;
				return;
			}
			int nbByValue = m_to - m_from + 1;//Number of results
			// m_from is 1-based, so it becomes a 0-based Substring index. E.g. m_from 5, m_to 6,
			// index 2 and m_occurStep 10 give a width of 2 and a start of 24.
			int startingOffset = m_from - 1 + index * m_occurStep;
			if (ByValue)
			{
				for (int vIndex = 0; vIndex < m_variable.size; vIndex++)
				{
					try
					{
						// With the start of 24 and m_valueStep 2, the value at vIndex 1 is read
						// from index 26. Sub-fields running past the data are skipped, and values
						// of 0 or below are not kept.
						int realOffset = startingOffset + vIndex * m_valueStep;
						if (realOffset + nbByValue <= data.Length)
						{
							int value = GetInt(data.Substring(realOffset, nbByValue));
							if (value > 0)
								occur.currentValue.Add(value);
						}
					}
					catch (Exception ex)
					{
						Logger.Error(ex.ToString());
					}

				}
			}
			else
			{
				for (int vIndex = 0; vIndex < nbByValue; vIndex++)
				{
					try
					{
						// In by-rank mode each character in the window is one code: position
						// vIndex becomes code vIndex + 1 unless it is '0' or a space.
						int atOffset = startingOffset + vIndex;
						if (atOffset < data.Length)
						{
							string aValue = data.Substring(atOffset, 1);
							if ("0" != aValue && " " != aValue)
								occur.currentValue.Add(vIndex + 1);
						}
					}
					catch (Exception ex)
					{
						Logger.Error(ex.ToString());
					}
				}
			}
			ArrayToSet(occur.currentValue);
			occur.NA = (occur.currentValue.Count == 0);
		}
	}
}
