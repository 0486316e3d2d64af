/*
 * Holds the values of one response variable, read from a binary stream as doubles: the unformatted
 * form keeps a single value, the formatted form keeps one value per code it is given.
 */
using System;
using System.Collections;
using System.IO;

using Sytaria.Study;

namespace Sytaria.Rescut
{
	public class SDBRescutUnformattedVariable: SDBRescutResponseVariable
	{
		public override int nbCodes { get { return 1; } }

		public override int maxCodes { get { throw new Exception("The method or operation is not implemented."); } }

        public override bool isFormatted { get { return false; } }
        
		public SDBRescutUnformattedVariable(SDBVariable variable): base(variable)
		{
			m_values = new double[1];
		}

		public override void Read(BinaryReader reader) 
		{
			m_values[0] = reader.ReadDouble();
			// m_read counts usable values: NaN gives 0, any other double gives 1.
			m_read = double.IsNaN(m_values[0]) ? 0 : 1;
		}
	}

	public class SDBRescutFormattedVariable: SDBRescutResponseVariable
	{
		private int m_maxCodes;

        public override int maxCodes { get { return m_maxCodes; } }

		public override int nbCodes { get { return m_codes.Count; } }

        public override bool isFormatted { get { return true; } }

		public SDBRescutFormattedVariable(SDBVariable variable, ArrayList codes): base(variable)
		{
			m_codesList = codes;

			m_maxCodes = 0;
			// Only MULTIPLE variables take the largest code as maxCodes, so codes 2, 5, 3 give 5;
			// other types keep 0.
			if (variable.type == EVariableType.MULTIPLE) 
				foreach (int code in codes)
					if (code > m_maxCodes) m_maxCodes = code;

			m_codes = new Hashtable();
			// Maps each code to its position; a duplicate code makes Hashtable.Add throw.
			for (int j = 0; j < codes.Count; j++) m_codes.Add(codes[j], j);

			// compute the number of values to be read
			m_read = m_codes.Count;
			m_values = new double[m_read];
		}

		public override void Read(BinaryReader reader) 
		{
			// Reads one double per code, so three codes consume 24 bytes.
			for (int j = 0; j < m_read; j++) m_values[j] = reader.ReadDouble();
		}
	}
}
