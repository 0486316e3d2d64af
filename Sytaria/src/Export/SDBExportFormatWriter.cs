using System.Collections.Generic;
using System.IO;

using Sytaria.Utils;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Export
{
	/// <summary>résume la classe SDBExportFormatWriter. </summary>
	public class SDBExportFormatWriter : SDBExportWriter
	{
		/// <summary>
		/// Pass that writes no data; pushing each record only widens each export variable's length
		/// to its longest value.
		/// </summary>
		SDBExportTargetData				m_targetData;
		List<SDBExportVariableWriter>	m_writers = new List<SDBExportVariableWriter>();

		public SDBExportFormatWriter( SDBExportRequest request) : base(request)
		{
			m_targetData = m_request.targetData;
		}

		protected void ProcessWriter( SDBExportRequestVariable exportVariable)
		{
			SDBVariable variable = exportVariable.variable;
			for( int i = 0; i < variable.dimension; i++)
			{
				SDBExportVariableWriter	writer = SDBExportFormatWritersFactory.newWriter( exportVariable, i);
				if( writer != null && writer.Build())
				{
					// la valeur NA peut venir de la variable exportée.
					writer.NA = exportVariable.NA;
					// The NA value is taken as is, not padded, so it can widen the length too.
					m_writers.Add( writer);
					writer.codeToLabel = m_targetData.codeToLabel;
					writer.fixedLength = true;
				}
			}
		}

		/// <summary> Construit les writers à partir de l'export request. </summary>
		protected bool Build()
		{
			m_writers.Clear();

			foreach( SDBExportRequestVariable exportVariable in m_request.variables)
			{
				ProcessWriter( exportVariable);
			}

			return true;
		}

		#region ImplémentéSDBExportWriter

		public override bool Open( TextWriter outputWriter = null)
		{
			// construit les writers à partir des variables à exporter.
			return Build();
		}
		
		public override void Close()
		{
		}

		public override void Write()
		{
			foreach( SDBExportVariableWriter writer in m_writers)
			{
				// on ne traite pas les variables qui appartiennent à un niveau plus bas.
				if( writer.level == 0 || writer.level == m_request.study.NQ)
					writer.push( this);
			}
		}

		public override void WriteMap( string file, bool field, int[] levels)
		{
		}

		/// <summary> Ecrit une valeur. </summary>
		public override void WriteValue( string value)
		{
		}

		#endregion
	}
}
