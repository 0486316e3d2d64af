using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Export
{
	/// <summary> Writer pour écrire les données au format COSI. </summary>
	public class SDBExportCosiWriter : SDBExportWriter
	{
		/// <summary>
		/// Writer for fixed-width records plus a companion study file describing each variable's
		/// columns and labels.
		/// </summary>
		SDBExportCosiData	m_targetData;
		TextWriter			m_streamWriter;
		int					m_maxLevel;
		ArrayList			m_writers = new ArrayList();

		public SDBExportCosiWriter( SDBExportRequest request) : base(request)
		{
			m_targetData = (SDBExportCosiData)m_request.targetData;
		}

		string GetDataFileName()
		{
			return m_targetData.DataFileName;
		}

		#region ImplémentéSDBExportWriter

		/// <summary> Ouvre le fichier dans lequel seront exportées les données. </summary>
		public override bool Open( TextWriter outputWriter = null)
		{
			// construit les writers à partir des variables à exporter.
			if( ! Build())
				return false;

			try
			{
				// A supplied writer takes priority; otherwise the data file is created or
				// overwritten in the system default encoding.
				m_streamWriter = outputWriter ?? new StreamWriter(GetDataFileName(), false, System.Text.Encoding.Default);
			}
			catch( Exception ex)
			{
				// The file name is passed as the message text and the exception as the caption.
				MessageBox.Show( GetDataFileName(), ex.ToString());
				return false;
			}
			return true;
		}
		
		public override void Close()
		{
			if( m_streamWriter != null)
			{
				m_streamWriter.Close();
				m_streamWriter = null;
			}
		}

		public override void WriteValue( string value)
		{
			m_streamWriter.Write( value);
		}

		/// <summary>Ecrit un enregistrement.</summary> 
		public override void Write()
		{
			bool	needLine = true;

			// Only records at the deepest level in use produce a line; higher-level records are
			// skipped entirely.
			if( m_study.NQ == m_maxLevel)
			{
				foreach( SDBExportVariableWriter writer in m_writers)
				{
					writer.push( this);
					// A line break is written only if at least one writer pushed a value, so an
					// empty writer list writes no blank line.
					needLine = false;
				}
			}

			if( ! needLine)
				m_streamWriter.WriteLine();
		}

		#endregion

		/// <summary> Construit les writers à partir de l'export request. </summary>
		protected bool Build()
		{
			// The study file is written only after the writers are built, since writer Build calls
			// can set the lengths the study file declares.
			bool	success = true;

			m_maxLevel = 0;

			success = BuildWriters();
			if( success)
				success |= BuildStudy();

			return success;
		}

		protected void ProcessWriter( SDBExportRequestVariable exportVariable)
		{
			SDBVariable	variable = exportVariable.variable;

			if( variable != null)
			{
				// Level 0 variables never raise the deepest level, so a study made only of them
				// keeps m_maxLevel at 0 unless it has no levels.
				if( variable.level > 0 && variable.level > m_maxLevel)
				{
					m_maxLevel =  variable.level;
				}

				// One writer per occurrence, so a variable of dimension 3 adds three writers, each
				// its own fixed-width field.
				for( int i = 0; i < variable.dimension; i++)
				{
					SDBExportVariableWriter writer = SDBExportTorriraWritersFactory.newWriter( exportVariable, i);
					if( writer != null && writer.Build())
					{
						m_writers.Add( writer);

						// The NA text is cut or left-padded to the field width, e.g. "99" with
						// length 4 becomes "  99" and "12345" becomes "1234".
						if( exportVariable.NA.Length > exportVariable.length)
							writer.NA = exportVariable.NA.Substring( 0, exportVariable.length);
						else
							writer.NA = exportVariable.NA.PadLeft( exportVariable.length, ' ');
						writer.codeToLabel = false;
						writer.fixedLength = true;
					}
				}
			}
		}

		/// <summary> Construit les writers à partir de l'export request. </summary>
		protected bool BuildWriters()
		{
			m_writers.Clear();

			foreach( SDBExportRequestVariable exportVariable in m_request.variables)
			{
				ProcessWriter( exportVariable);
			}

			// Without levels every record counts as the deepest level 1, matching the NQ test in
			// Write.
			if( ! m_study.hasLevels)
				m_maxLevel = 1;

			return true;
		}

		/// <summary> Ecrit la déclaration d'une variable dans le fichier d'études. </summary>
		protected void ProcessVariable( TextWriter studyWriter, SDBExportRequestVariable exportVariable)
		{
			SDBVariable			variable = exportVariable.variable;
			
			if( variable != null)
			{
				// The name is followed by the dimension in brackets when repeated, then a type
				// letter: S, M, Q, or L(width) for text.
				studyWriter.Write( "V = {0}", variable.name);
				if( variable.dimension > 1)
					studyWriter.Write( "[{0}] ", variable.dimension);
				else
					studyWriter.Write( " ");

				// la déclaration varie selon le type de la variable.
				switch( variable.type)
				{
					case EVariableType.BASE:
						studyWriter.Write( "S");
						break;
					case EVariableType.SIMPLE:
						studyWriter.Write( "S");
						break;
					case EVariableType.MULTIPLE:
						studyWriter.Write( "M");
						break;
					case EVariableType.NUMERIC:
						studyWriter.Write( "Q");
						break;
					case EVariableType.TEXT:
						studyWriter.Write( "L({0})", exportVariable.length);
						break;
				}

				SDBLabels	labels = variable.vLabels;
				bool		writeLabels = (labels != null && ( variable.type == EVariableType.SIMPLE || variable.type == EVariableType.MULTIPLE));
				// Codes are reduced to their min and max so labels can be listed as one contiguous
				// range, gaps included.
				int			minCode = Int32.MaxValue, maxCode = Int32.MinValue;

				// calcul du min et du max.
				if( writeLabels)
				{
					labels.BuildSimpleLabelsList();
					if( labels.simpleEditableLabels.Count == 0)
						writeLabels = false;
					else
					{
						foreach( int key in labels.simpleEditableLabels.Keys)
						{
							minCode = Math.Min( key, minCode);
							maxCode = Math.Max( key, maxCode);
						}
						studyWriter.Write("({0}-{1})", minCode, maxCode);
					}
				}
				studyWriter.Write(" ");

				// on ajoute la description.
				if( variable.title != null)
					studyWriter.WriteLine( "\"{0}\"", variable.title.Replace("\"", "\\\"").Replace("\n", " "));
				else
					studyWriter.WriteLine();

				// déclaration de la formule de Cotab.
				string	format = "";
				int		fromPos = exportVariable.positionFrom;
				int		toPos = fromPos;

				// on calcul la position de fin de la variable pour la prochaine.
				exportVariable.positionTo = exportVariable.positionFrom;
				// positionTo becomes the next variable's start column; multiples take dimension
				// times length times nbValues columns, others dimension times length.
				if( variable.type == EVariableType.MULTIPLE)
				{
					if( exportVariable.ByValues)
					{
						// By-value multiples describe one value slot of the given length, e.g.
						// from 10 with length 2 gives 10-11.
						toPos += exportVariable.length - 1;
						exportVariable.positionTo += exportVariable.variable.dimension
							 * exportVariable.length * exportVariable.nbValues;
					}
					else
					{
						// By-rank multiples describe one column per possible code, e.g. from 10
						// with nbValues 5 gives 10-14.
						toPos += exportVariable.nbValues - 1;
						exportVariable.positionTo += exportVariable.variable.dimension
							 * exportVariable.length * exportVariable.nbValues;
					}
				}
				else
				{
					toPos += exportVariable.length - 1;
					exportVariable.positionTo += exportVariable.variable.dimension * exportVariable.length;
				}

				// pour savoir si la variable est sur plus d'un caractère.
				int		diff = toPos - fromPos;

				// construction de la formule pour écrire la variable.
				if( diff > 0)
					format = string.Format("{0}-{1}", fromPos, toPos);
				else
					format = string.Format("{0}", fromPos);

				if( variable.type == EVariableType.MULTIPLE)
				{
					if( exportVariable.ByValues)
						format += " * " + exportVariable.nbValues.ToString();
					else
						format += " / parRang";
				}

				// The step between occurrences equals one occurrence's width, so the analysis tool
				// can find each repeated field.
				if( variable.dimension > 1)
				{
					if( variable.type == EVariableType.MULTIPLE)
					{
						if( exportVariable.ByValues)
							format += string.Format(" / pas={0}", exportVariable.length * exportVariable.nbValues);
						else
							format += string.Format(" / pas={0}", exportVariable.nbValues);
					}
					else
						format += string.Format(" / pas={0}", exportVariable.length);
				}
					
				studyWriter.WriteLine("F = Saisie({0})", format);
				
				// écrit les libellés s'il y en a.
				if( writeLabels)
				{
					studyWriter.WriteLine("L = {0} - {1}", minCode, maxCode);
					// Codes missing from the labels still get an empty line so the range stays
					// contiguous.
					for( int i = minCode; i <= maxCode; i++)
					{
						if( labels.simpleEditableLabels.ContainsKey(i))
						{
							SDBLabel	label = labels.simpleEditableLabels[ i] as SDBLabel;
							studyWriter.WriteLine( "\t{0} / {1}", i, label.label);
						}
						else
							studyWriter.WriteLine( "\t{0} / ", i);
					}
				}

				// on déclare les occurences.
				if( variable.dimension > 1)
				{
					studyWriter.WriteLine( "O =");

					for( int i = 0; i < variable.dimension; i++)
					{
						// Occurrence numbers are written 1-based although fetched with a 0-based
						// index.
						SDBVariable	occurence = exportVariable.variable.GetOccurence(i);

						studyWriter.WriteLine( "\t{0} / {1}", i + 1, occurence.title);
					}
				}

				studyWriter.WriteLine();
			}
		}
		
		/// <summary> Construit et écrit sur le flux l'entête du fichier des études cosi. </summary>
		protected void WriteStudyTitle( TextWriter studyWriter)
		{
			studyWriter.WriteLine( "[Etude]");
			studyWriter.WriteLine( "Titre = {0}", m_request.title);
			studyWriter.WriteLine( "Client = {0}", "");
			studyWriter.WriteLine( "Rebut = {0}", m_request.study.NA);
			studyWriter.WriteLine( "Total = {0}", m_request.study.total);
			studyWriter.WriteLine();
		}

		/// <summary> Construit et écrit sur le flux la source du fichier des études cosi. </summary>
		protected void WriteStudySource( TextWriter studyWriter)
		{
			studyWriter.WriteLine( "[Source]");
			studyWriter.WriteLine( "Type = {0}", "ASCII");
			studyWriter.WriteLine( "Fichier = {0}", m_targetData.DataFileName);
			studyWriter.WriteLine();
		}

		/// <summary> Construit et écrit sur le flux une section contenant la
		/// déclaration des variables à exporter. </summary>
		protected void WriteVariablesSection( TextWriter studyWriter)
		{
			studyWriter.WriteLine( "[Variable]");

			// Columns start at 1; each variable starts where the previous one's computed end left
			// off.
			int		index = 1;
			foreach( SDBExportRequestVariable exportVariable in m_request.variables)
			{
				exportVariable.positionFrom = index;
				ProcessVariable( studyWriter, exportVariable);
				index = exportVariable.positionTo;
			}
			studyWriter.WriteLine();
		}

		/// <summary> Construit le fichier des études. </summary>
		protected bool BuildStudy()
		{
			// The study file is rewritten on every build and closed before the data file is
			// opened.
			using( TextWriter studyWriter = new StreamWriter(m_targetData.SCTFileName))
			{
				WriteStudyTitle( studyWriter);
				WriteStudySource( studyWriter);
				WriteVariablesSection( studyWriter);
			}

			return true;
		}
	}
}
