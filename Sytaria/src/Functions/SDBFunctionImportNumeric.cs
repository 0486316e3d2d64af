/*
 * Reads one numeric value from a fixed-width imported record. The composite key selects the
 * record's offset, columns From to To are fetched and parsed, and a NaN result marks the variable
 * NA.
 */
using System;

using Sytaria.Study;


namespace Sytaria.Functions
{
	public class SDBFunctionImportNumeric: SDBFunctionImport
	{
		public SDBFunctionImportNumeric(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.NUMERIC;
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
				// A field that ends past the record length cannot be fetched, so the value is set
				// to NaN and NA without reading.
				if (To > to)
				{
					m_variable.currentValue[0] = double.NaN;
					m_variable.NA = true;
					return;
				}
				try
				{
					string _data = importLink.Fetch(offset, From, To);
					double value = GetNumeric(_data);
					m_variable.currentValue[0] = value;
					m_variable.NA = double.IsNaN(value);
				}
				catch (Exception)
				{
					// Any failure in fetching or parsing leaves the same NaN/NA pair as a missing
					// record.
					m_variable.currentValue[0] = double.NaN;
					m_variable.NA = true;
				}
			}
			catch (Exception)
			{
				m_variable.currentValue[0] = double.NaN;
				m_variable.NA = true;
			}
		}
	}
}
