/*
 * Reads one integer from columns From to To of the imported record found through the composite
 * key. int.MinValue is used as the missing-value marker that sets NA.
 */
using System;

using Sytaria.Utils;
using Sytaria.Study;


namespace Sytaria.Functions
{
	public class SDBFunctionImportSimple: SDBFunctionImport
	{
		public SDBFunctionImportSimple(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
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
				long offset = (long)importLink.IndexHT[key];
				int to = importLink.RecordLength;
				// A window past the record end stores the sentinel instead of fetching.
				if (To > to)
				{
					m_variable.currentValue[0] = int.MinValue;
					m_variable.NA = true;
					return;
				}
				try
				{
					string _data = importLink.Fetch(offset, From, To);
					int value = GetInt(_data);
					m_variable.currentValue[0] = value;
					// NA is derived from the sentinel itself, so a parsed value equal to
					// int.MinValue counts as missing.
					m_variable.NA = value == int.MinValue;
				}
				catch (Exception)
				{
					m_variable.currentValue[0] = int.MinValue;
					m_variable.NA = true;
				}
			}
			catch (Exception)
			{
				m_variable.currentValue[0] = int.MinValue;
				m_variable.NA = true;
			}
		}
	}
}
