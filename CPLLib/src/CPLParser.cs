using Sytaria.Utils;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLParser.
	/// </summary>
	public class CPLParser
	{
		public CPLParser()
		{
		}

		/// <summary>
		/// Parses the whole stream into a new script. Syntax errors surface as CPLParsingException
		/// thrown from LogError.
		/// </summary>
		public CPLScript Parse(CPLStreamReader stream)
		{
			CPLScript script = new CPLScript("toto");
			script.Parse(stream);		

			return script;
		}
	}
}
