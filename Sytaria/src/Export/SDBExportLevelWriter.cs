using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;
using Logger = Sytaria.Utils.Logger;

namespace Sytaria.Export
{
	/// <summary>résume la classe SDBExportLevelWriter.
	/// </summary>
	public class SDBExportLevelWriter : SDBExportVariableWriter
	{
		SDBStudy	m_study;
		int[]		m_levels;

		/// <summary>
		/// levels is indexed by the current level, so it must have an entry for every NQ reached.
		/// </summary>
		public SDBExportLevelWriter( SDBStudy study, int[] levels, int length) : base(length)
		{
			m_study = study;
			m_levels = levels;
			m_fixedLength = true;
		}

		/// <summary> Pad une valeur. </summary>
		public override string PadValue( string value)
		{
			return value.PadRight( m_length, ' ');
		}

		/// <summary> Ecrit un niveau. </summary> 
		public override void push(SDBExportWriter writer)
		{
			// The level number comes from the array, not NQ itself.
			writer.WriteValue( m_levels[ m_study.NQ].ToString());
		}
	}
}
