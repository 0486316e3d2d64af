/*
 * Holds one immutable record of a page, line, column and numeric value, and renders it as a single
 * CSV row.
 */
namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBGammaTestLine.
	/// </summary>
	public class SDBGammaTestLine
	{
		public string page
		{
			get { return this.m_page; }
		}
	
		public string column
		{
			get { return this.m_column; }
		}

		public string line
		{
			get { return this.m_line; }
		}

		public double value
		{
			get { return this.m_value; }
		}

		public SDBGammaTestLine(string page, string line, string column, double value)
		{
			this.m_page = page;
			this.m_column = column;
			this.m_line = line;
			this.m_value = value;
		}

		/// <summary>
		/// Writes page, line, column, value in that order, each in double quotes and joined by
		/// semicolons; the value always has four decimals, so 1.5 becomes "1.5000".
		/// </summary>
		public string ToCSV()
		{
			return string.Format("\"{0}\";\"{1}\";\"{2}\";\"{3}\"", page, line, column, value.ToString("0.0000"));
		}

		private string m_page;
		private string m_column;
		private string m_line;
		private double m_value;
	}
}
