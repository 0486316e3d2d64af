using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;
using Logger = Sytaria.Utils.Logger;

namespace Sytaria.Export
{
	/// <summary>résume la classe SDBExportKeyVariableWriter. </summary>
	public class SDBExportKeyVariableWriter : SDBExportVariableWriter
	{
		SDBStudy	m_study;				// l'étude.
		int			m_fsIndex;				// index de la clef dans l'étude.

		/// <summary>
		/// Fixed-width key column; the NA value is blanks of the full width.
		/// </summary>
		public SDBExportKeyVariableWriter( SDBStudy study, int fsIndex, int len) : base(len)
		{
			m_study = study;
			m_fsIndex = fsIndex;
			m_fixedLength = true;
			m_NA = "".PadRight( m_length, ' ');
		}

		/// <summary> Pad une valeur. </summary>
		public override string PadValue( string value)
		{
			return value.PadRight( m_length, ' ');
		}

		/// <summary> Ajoute la clef. </summary>
		public override void push( SDBExportWriter writer)
		{
			// Keys past the study's key count write blanks so the record keeps its column
			// alignment.
			if( m_fsIndex < m_study.keys.Count)
				writer.WriteValue( (string)m_study.keys[ m_fsIndex]);
			else
				writer.WriteValue( m_NA);
		}
	}
}
