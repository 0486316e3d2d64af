/*
 * Configures mean cells with five items whose labels come from SDBMessages, item 2 left blank, and
 * three test names, the last one localized; the base layout places the items at (0,0), (1,0),
 * (2,0), (0,1) and (1,1).
 */
using Sytaria.Utils;

using Sytaria.SDBGraphics;
using Sytaria.Presentation;
using Sytaria.Misc;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Description of the mean cell content appearance in the pivot table.
	/// </summary>
	public class SDBCellContentCfgDataMean: SDBCellContentCfgData
	{
		public SDBCellContentCfgDataMean(SDBTableSettingsData table) : base(5, table)
		{
			m_tag = "MeanCellConfig";

			m_strings[0] = SDBMessages.GetMessage("Presentation.Mean.V1");
			m_strings[1] = SDBMessages.GetMessage("Presentation.Mean.V2");
			m_strings[2] = "";
			m_strings[3] = SDBMessages.GetMessage("Presentation.Mean.V4");
			m_strings[4] = SDBMessages.GetMessage("Presentation.Mean.V5");
			
			m_tests = new string[] {"", "Mean", "CI"};
			m_tests[2] = SDBMessages.GetMessage("Presentation.Mean.V3.CI");
		}
	}
}
