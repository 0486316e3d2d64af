/*
 * Reads trimmed text from columns From to To of the imported record located by the composite key.
 * Blank text is stored as an empty string with NA set.
 */
using System;

using Sytaria.Utils;
using Sytaria.Study;


namespace Sytaria.Functions
{
	public class SDBFunctionImportText: SDBFunctionImport
	{
		public SDBFunctionImportText(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.TEXT;
		}

		protected override void _Run()
		{
			try
			{
				SDBImportLink importLink = variable.importLink;
				string key = importLink.GetCompositeKey();
				if (key == null)
				{
					variable.NA = true;
					return;
				}
				else
				{
					// The key is checked in IndexHT before its offset is read, so an unknown key
					// gives NA without going through the exception path.
					if (importLink.IndexHT.Contains(key))
					{
						long offset = (long)importLink.IndexHT[key];
						int to = importLink.RecordLength;
						// Only NA is set when the field overruns the record; currentValue is left
						// as it was.
						if (To > to)
						{
							m_variable.NA = true;
							return;
						}
						try
						{
							string _data = importLink.Fetch(offset, From, To);
							// Text of only spaces counts as missing, so NA here means no visible
							// characters.
							if (_data == null || _data.Trim().Length == 0)
							{
								m_variable.currentValue[0] = "";
								m_variable.NA = true;
							}
							else
							{
								m_variable.currentValue[0] = _data.Trim();
								m_variable.NA = false;
							}
						}
						catch (Exception)
						{
							m_variable.NA = true;
						}
					}
					else
					{
						m_variable.NA = true;
					}
				}
			}
			catch (Exception)
			{
				m_variable.NA = true;
			}
		}
	}
}
